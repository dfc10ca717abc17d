/*
 * When this object collides with something whose tag is in Tag, or tagged Terrain while
 * terrainHitDestroy is set, it plays a random SoundOnHit clip at its position. If it also has a
 * DamageManager, it passes Damage and the hit object to ApplyDamage.
 */
using UnityEngine;

public class FlightOnHit : MonoBehaviour {

	public AudioClip[] SoundOnHit;
	public string[] Tag = new string[] {"Scene"};
	public int Damage = 100;
	
	[HideInInspector]
	public bool terrainHitDestroy;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void OnCollisionEnter(Collision collision)
	{
		bool destroy= false;
		for( int i = 0; i < Tag.Length; i++)
		{
			if(collision.gameObject.tag == Tag[i])
			{
				destroy= true;
			}
		}
		
		if(terrainHitDestroy)
		{
			if(collision.gameObject.tag == "Terrain")
			{
				destroy= true;
			}
		}
		
		
		
		//if collision has one of the defined tags
		if(destroy)
		{
			//play sound burst
			if(SoundOnHit.Length >0)
			{
				AudioSource.PlayClipAtPoint(SoundOnHit[Random.Range(0,SoundOnHit.Length)],transform.position);

			}
			//apply damage
			if(GetComponent<DamageManager>())
			{
				GetComponent<DamageManager>().ApplyDamage(Damage, collision.gameObject);
			}
		}
	}   
}
