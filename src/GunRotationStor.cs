/*
 * Spins its object at a steady rate around all three axes, in degrees per second.
 */
using UnityEngine;

public class GunRotationStor : MonoBehaviour {

    public float XRotationValue=0.5f;
    public float  YRotationValue=0.5f;
    public float ZRotationValue=0.5f;

    void Update()
    {
        transform.Rotate(XRotationValue*Time.deltaTime, YRotationValue*Time.deltaTime, ZRotationValue*Time.deltaTime);
    }
}
