using UnityEngine;

/// <summary>
/// Shows the gun saved by the store and passes the player's shoot and zoom buttons to it; zoom
/// narrows the FPS camera's field of view.
/// </summary>
public class GunHanddle : MonoBehaviour {

    public GameObject[] guns;
    public float zoomFOV = 20f;

    private GameObject currentGun;
    private Camera fpsCamera;
    private float normalFOV;

    void Start () {
        // An index past the models (a store gun with no model here) falls back to the last one.
        int index = Mathf.Clamp(DataSaving.getGunData, 0, guns.Length - 1);
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].SetActive(i == index);
        }
        currentGun = guns[index];

        fpsCamera = GameObject.Find("FPSCamera").GetComponent<Camera>();
        normalFOV = fpsCamera.fieldOfView;
    }

    public void Shoot()
    {
        currentGun.GetComponent<Gun>().Shoot();
    }

    /// <summary>
    /// Toggles the scope; the static flag also blocks side-stepping while zoomed.
    /// </summary>
    public void Zoom()
    {
        Gun.ZoomON = !Gun.ZoomON;
        fpsCamera.fieldOfView = Gun.ZoomON ? zoomFOV : normalFOV;
    }
}
