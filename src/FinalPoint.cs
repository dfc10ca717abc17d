using UnityEngine;

/// <summary>
/// Empty component, used only as a scene marker.
/// </summary>
public class FinalPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
