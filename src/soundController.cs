using UnityEngine;

public class soundController : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// The sound preference defaults to on (1) when it has never been saved.
		if(PlayerPrefs.GetInt("sound",1) == 1)
		{
			GetComponent<AudioSource>().Play();
		}
		else
		{
			GetComponent<AudioSource>().Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
