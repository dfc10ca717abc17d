using UnityEngine;

public class RotateCar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	// Fixed rotation per frame, so the spin speed depends on frame rate.
	transform.Rotate(0f,0.099999994f,0);
	}
}
