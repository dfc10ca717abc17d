/*
 * Slow-motion bullet camera for a sniper shot. Start hides the FPS and gun cameras and cuts the
 * time scale. Update speeds time up while the bullet flies, then near the hit point detaches the
 * camera and eases time back toward 1. Once the path length reaches the hit distance, it registers
 * the hit on the target's AnimalBehavior. When no targets remain outside free-kills mode, setBack
 * ends slow motion and chooses level clear or game over through shared GamePlayScript statics.
 */
using UnityEngine;

public class SniperBulletACam : MonoBehaviour {

    public GameObject myCam;
    public GameObject bloodEffect;
    public AudioClip hitFX;
    public ParticleSystem bulletEffect;

    /// <summary>
    /// Both cameras are looked up in Awake, which runs before Start disables them.
    /// </summary>
    Camera FPSMain;
    Camera gunView;

    Vector3 rotationAngle;
    Vector3 camLerpPos;
    Vector3 previousPos;
    Vector3 currentPos;
    public float initialMaxDeltaTime;
    public  float distanceCovered;

    RaycastHit target;
    bool stopCam;
    bool targetHit;
    bool stopTimeLerp;

	// Use this for initialization
	void Start () {
        previousPos = transform.position;
        currentPos = transform.position;
        FPSMain.enabled = false;
        gunView.enabled = false;
        stopTimeLerp = false;
        camLerpPos = Vector3.zero;
        stopCam = false;
        targetHit = false;
        rotationAngle = new Vector3(0, 0, 360f);

        // Divides time by 50, so a scale of 1 becomes 0.02. fixedDeltaTime is scaled with it, to
        // 0.02 × 0.02 = 0.0004, so physics keeps the same steps per real second. maximumDeltaTime
        // is cut by 70, and its original value is kept so it can be rebuilt later.
        Time.timeScale /= 50;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
        initialMaxDeltaTime = Time.maximumDeltaTime;
        Time.maximumDeltaTime /= 70;

        bulletEffect.Emit(1);

	}

    void Awake()
    {
        FPSMain = GameObject.Find("FPSCamera").GetComponent<Camera>();
        gunView = GameObject.Find("GunView").GetComponent<Camera>();
    }
	
	// Update is called once per frame
	void Update () {
        currentPos = transform.position;
        // Adds up the per-frame steps into a path length, which is compared below with the
        // raycast's hit distance.
        distanceCovered += Vector3.Distance(currentPos, previousPos);
        if (!stopCam && !stopTimeLerp)
        {
            // Speeds time from slow motion toward 3.5 during flight. This stops once the camera
            // detaches or setBack has run.
            Time.timeScale = Mathf.Lerp(Time.timeScale, 3.5f, Time.deltaTime * 0.8f);
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
        }

        transform.Rotate(rotationAngle * Time.deltaTime * 0.75f);
        // Within 7.5 units of the hit point, the camera is unparented so it stops riding the
        // bullet. Its goal is then set 4 units up and 5 along world z.
        if (Vector3.Distance(transform.position, target.point) <= 7.5f && !stopCam)
        {
            stopCam = true;
            myCam.transform.parent = null;
            camLerpPos = myCam.transform.position + new Vector3(0, 4, 5);
        }
        if (stopCam)
        {
            if (!stopTimeLerp)
            {
                Time.timeScale = Mathf.Lerp(Time.timeScale, 1f, Time.deltaTime * 5f);
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
                Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;

                // Only once time is back at 1 or more: in level mode with targets left, object
                // animation and the 2.5 bullet timer resume, while free kills turns animation off.
                // Both modes restart the timer.
                if (Time.timeScale >= 1)
                {
                    if (GamePlayScript.targetNumber > 0 && !DataSaving.isFreeKills)
                    {
                        GamePlayScript.animateObj = true;
                        GamePlayScript.bulletLeftTime = 2.5f;
                    }
                    else if (DataSaving.isFreeKills)
                    {
                        GamePlayScript.animateObj = false;
                    } 
                    GamePlayScript.timerStart = true;
                    GamePlayScript.timePause = false;
                    
                }

                myCam.transform.rotation = Quaternion.Slerp(myCam.transform.rotation, Quaternion.LookRotation(target.transform.position - myCam.transform.position), Time.deltaTime);
                myCam.transform.position = Vector3.Slerp(myCam.transform.position, camLerpPos, Time.deltaTime);
            }


            // targetHit keeps this block to a single run, even though stopCam stays true on every
            // later frame.
            if (distanceCovered >= target.distance && !targetHit)
            {
                GetComponent<AudioSource>().PlayOneShot(hitFX);
                targetHit = true;
                GameObject blood = (GameObject)Instantiate(bloodEffect, transform.root.position, transform.root.rotation);
                // The blood is parented to the hit object so it moves with the animal.
                blood.transform.parent = target.transform;
                string shotType;
                // A collider tagged "Head" counts as a head shot, and any other tag counts as a
                // body shot.
                if (target.collider.tag == "Head")
                    shotType = "Head Shot";
                else
                    shotType = "Body Shot";
                if (shotType == "Head Shot")
                {
                    target.transform.root.GetComponent<AnimalBehavior>().GotHit(shotType,"Head");
                }
                else
                {
                    target.transform.root.GetComponent<AnimalBehavior>().GotHit(shotType, "Body");
                }

                FPSMain.enabled = true;
                gunView.enabled = true;
                Destroy(myCam, 2f);
                // After the hit, every object tagged Animal is marked stopped.
                GameObject[] animals = GameObject.FindGameObjectsWithTag("Animal");
                for (int i = 0; i < animals.Length; i++)
                {
                    animals[i].GetComponent<AnimalBehavior>().stopped = true;
                }
                
                // The bullet hierarchy, camera and blood are destroyed after 2 seconds of game
                // time, so setBack, invoked at 1.5 seconds, runs before them.
                Destroy(gameObject.transform.root.gameObject, 2f);
                Destroy(blood,2f);
                if (GamePlayScript.targetNumber <= 0 && !DataSaving.isFreeKills)
                {
                    Invoke("setBack", 1.5f);
                }
                
            }
            

        }
        previousPos = transform.position;
        
	}

    /// <summary>
    /// Ends slow motion for good: stopTimeLerp blocks the easing in Update, and shooting is turned
    /// off. Outside free kills, the level clears when the hit tag matches the shot flag
    /// AnimalBehavior set (headShot with Head, or bodyShot with Body); any other result is game
    /// over.
    /// </summary>
    void setBack()
    {
        stopTimeLerp = true;
        Time.timeScale = 1;
        GamePlayScript.timerStart = false;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
        Gun.allowShoot = false;

        if (target.transform.root.GetComponent<AnimalBehavior>().headShot && target.collider.tag == "Head" && !DataSaving.isFreeKills)
            GamePlayScript.levelClear = true;
        else if (target.transform.root.GetComponent<AnimalBehavior>().bodyShot && target.collider.tag == "Body" && !DataSaving.isFreeKills)
            GamePlayScript.levelClear = true;
        else if (!DataSaving.isFreeKills)
            GamePlayScript.gameOver = true;
       
    }

    /// <summary>
    /// Update reads target from its very first frame, so the hit must be stored before the bullet's
    /// first Update.
    /// </summary>
    public void SetTarget(RaycastHit hit)
    {
        target = hit;
    }

}
