using UnityEngine;

/// <summary>
/// One gun model under the player's camera rig. It opens shooting once the level clock starts and
/// fires a raycast shot from the centre of the FPS camera, sending a slow-motion bullet on a hit.
/// </summary>
public class Gun : MonoBehaviour {

    /// <summary>
    /// Static, so the input, the animals and the level scripts all read the same switch; pause,
    /// resume and the level end set it after the gun first opens it.
    /// </summary>
    public static bool allowShoot;
    public static bool ZoomON;

    public int damage = 100;
    public GameObject bullet;
    public float bulletSpeed = 40f;
    public float range = 1000f;
    public AudioClip shotFX;

    private bool shootingOpened;

    void Start () {
        // A new level begins with shooting not yet allowed and the scope off.
        allowShoot = false;
        ZoomON = false;
        shootingOpened = false;
    }

    void Update () {
        // Runs once per level: the first frame the clock runs, the objective panel has closed.
        if (!shootingOpened && GamePlayScript.timerStart)
        {
            shootingOpened = true;
            allowShoot = true;
        }
    }

    /// <summary>
    /// Fires one shot. Nothing happens while shooting is closed or a bullet is still in flight
    /// (timePause is set from the hit until the bullet camera hands back).
    /// </summary>
    public void Shoot()
    {
        if (!allowShoot || GamePlayScript.timePause)
            return;

        AudioSource audio = GetComponent<AudioSource>();
        if (audio != null && shotFX != null)
            audio.PlayOneShot(shotFX);

        // Hit or miss, the shot alarms every animal.
        AnimalBehavior.gunFire = true;

        Transform cam = GameObject.Find("FPSCamera").transform;
        Vector3 camPos = cam.position;
        RaycastHit hit;
        if (!Physics.Raycast(camPos, cam.forward, out hit, range))
            return;
        if (hit.collider.tag != "Head" && hit.collider.tag != "Body")
            return;
        AnimalBehavior animal = hit.transform.root.GetComponent<AnimalBehavior>();
        if (animal == null)
            return;

        // Health is reduced now; the bullet calls GotHit when it lands, which reads it.
        animal.health -= damage;
        if (hit.collider.tag == "Head")
            PlayerPrefs.SetInt("HeadShots", PlayerPrefs.GetInt("HeadShots") + 1);

        GameObject[] animals = GameObject.FindGameObjectsWithTag("Animal");
        for (int i = 0; i < animals.Length; i++)
        {
            animals[i].GetComponent<AnimalBehavior>().Stop();
        }

        // The clock waits for the bullet; SniperBulletACam turns both flags back.
        GamePlayScript.timerStart = false;
        GamePlayScript.timePause = true;

        Vector3 direction = hit.point - camPos;
        GameObject shot = Instantiate(bullet, camPos, Quaternion.LookRotation(direction)) as GameObject;
        shot.GetComponent<Rigidbody>().velocity = direction.normalized * bulletSpeed;
        // Set before the bullet's first Update, which reads the target.
        shot.GetComponentInChildren<SniperBulletACam>().SetTarget(hit);
    }
}
