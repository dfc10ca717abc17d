using UnityEngine;

/// <summary>
/// Player motor: turns the FPSmain rig by aim deltas, side-steps the player and adds a breathing
/// sway that holding the breath removes.
/// </summary>
public class FPSController : MonoBehaviour {

    public float speed = 3f;

    private Transform fpsMain;
    private float yaw;
    private float pitch;
    private float breath;

    void Awake () {
        fpsMain = transform.Find("FPSmain");
        Vector3 angles = fpsMain.localEulerAngles;
        yaw = angles.y;
        // Euler angles come back as 0..360, so a slight upward look reads as about 350.
        pitch = angles.x > 180f ? angles.x - 360f : angles.x;
    }

    void Update () {
        // A slow wobble scaled by the breath amplitude; 0 keeps the aim dead steady.
        float swayPitch = Mathf.Sin(Time.time * 1.2f) * breath * 0.1f;
        float swayYaw = Mathf.Cos(Time.time * 0.7f) * breath * 0.1f;
        fpsMain.localRotation = Quaternion.Euler(pitch + swayPitch, yaw + swayYaw, 0f);
    }

    /// <summary>
    /// Adds degrees of yaw (x) and pitch (y, positive looks down); pitch stays within 60 degrees.
    /// </summary>
    public void Aim(Vector2 delta)
    {
        yaw += delta.x;
        pitch = Mathf.Clamp(pitch + delta.y, -60f, 60f);
    }

    /// <summary>
    /// Moves in the player's own space, speed units a second along dir.
    /// </summary>
    public void Move(Vector3 dir)
    {
        transform.Translate(dir * speed * Time.deltaTime);
    }

    public void Holdbreath(float sway)
    {
        breath = sway;
    }
}
