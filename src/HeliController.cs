/*
 * Flies a helicopter from touch buttons and device tilt, with all of the control work done in
 * Update. The start button releases the Rigidbody and spins the rotor clip up until flight is
 * allowed. Two held buttons change height, a held button sprays water, and tilt sets forward speed
 * and turning. Each button remembers the finger id that pressed it, so a press only counts while
 * that finger stays on the button. Collisions decide landings and damage from the current speeds,
 * and OnGUI draws the rects that Update swaps between normal and pressed sizes.
 */
using UnityEngine;

//Flight controls for the helicopter
//On screen buttons for climbing and descending, tilt to steer, and a water spray button
public class HeliController : MonoBehaviour
{
    private Vector3 rot;
    private Vector3 input;
    /// <summary>
    /// Spot the helicopter is pinned to while the engine is off; set in Start and again on every
    /// soft landing.
    /// </summary>
    private Vector3 fixedPosition;

    //button rects, N = normal, P = pressed
    private Rect RectForward;
    private Rect RectForwardN;
    private Rect RectForwardP;
    private Rect RectBack;
    private Rect RectBackN;
    private Rect RectBackP;
    private Rect RectStart;
    private Rect RectWater;
    private Rect RectWaterP;
    private Rect RectWaterN;

    public Transform myBody;

    //button textures
    public Texture Forward;
    public Texture Back;
    public Texture Blockage;
    public Texture startT;
    public Texture waterT;

    //height limits
    public float UpperY;
    public float LowerY;

    //water spray
    public ParticleEmitter waterP;

    /// <summary>
    /// True after touching an object tagged Barrier; while it is true, OnGUI draws the blockage
    /// texture.
    /// </summary>
    private bool bound;
    private bool start;
    /// <summary>
    /// Becomes true once the rotor clip reaches full speed; the height buttons and tilt steering
    /// only work after that.
    /// </summary>
    private bool fly;
    /// <summary>
    /// Worked out again every frame from the ground raycast; the water button and tilt steering
    /// both need it.
    /// </summary>
    private bool move;
    private Vector2 hitPoint;
    private FlightOnHit terrainDestroy;
    private float currentSpeed;
    private float currentHeightSpd;
    private float bodyRotationX;

    public float speedmax = 30f;
    public float heightSpeedMax = 20f;
    public float reverseSpeedMax = -5f;
    public float heightReverseSpdMax = -10f;
    public float blastSpeed = 20f;

    //finger ids holding the buttons, -1 when free
    private int forwardFID = -1;
    private int backFID = -1;
    private int waterFID = -1;

    //state of the rotor animation clip
    private AnimationState ClipState
    {
        get
        {
            // Returns the state of the object's default clip, looked up by the clip's name; the
            // rotor spin-up and spin-down change its speed.
            Animation anim = GetComponent<Animation>();
            return anim[anim.clip.name];
        }
    }

    void Start()
    {
        fixedPosition = transform.position;
        // Holds the rotor still until the start button is pressed.
        ClipState.speed = 0f;

        start = false;
        fly = false;
        move = false;
        currentSpeed = 0f;
        currentHeightSpd = 0f;
        bodyRotationX = 0f;
        rot = transform.localEulerAngles;

        // Rects are in GUI space with the origin at the top left, and sizes scale with screen
        // height so the buttons stay square. The pressed rect starts a little up and to the left
        // and is larger, so a held button looks like it grows.
        RectForwardN = new Rect(Screen.width * 0.025f, Screen.height * 0.73f, Screen.height * 0.225f, Screen.height * 0.225f);
        RectForwardP = new Rect(Screen.width * 0.013f, Screen.height * 0.718f, Screen.height * 0.25f, Screen.height * 0.25f);
        RectForward = RectForwardN;

        RectBackN = new Rect(Screen.width * 0.19f, Screen.height * 0.75f, Screen.height * 0.2f, Screen.height * 0.2f);
        RectBackP = new Rect(Screen.width * 0.178f, Screen.height * 0.738f, Screen.height * 0.225f, Screen.height * 0.225f);
        RectBack = RectBackN;

        RectStart = new Rect(Screen.width * 0.8f, Screen.height * 0.75f, Screen.height * 0.2f, Screen.height * 0.2f);

        RectWaterP = new Rect(Screen.width * 0.8f, Screen.height * 0.738f, Screen.height * 0.225f, Screen.height * 0.225f);
        RectWaterN = new Rect(Screen.width * 0.812f, Screen.height * 0.75f, Screen.height * 0.2f, Screen.height * 0.2f);
        RectWater = RectWaterN;
    }

    void Awake()
    {
        // Cached in Awake, before Start runs; Update reads and writes its terrainHitDestroy flag
        // every frame, so the component has to be on the same object.
        terrainDestroy = gameObject.GetComponent<FlightOnHit>();
    }

    void Update()
    {
        //lean the body with the speed
        bodyRotationX = Mathf.Lerp(bodyRotationX, -currentSpeed / speedmax * 15f, Time.deltaTime * 2f);
        // Eases the pitch toward -15 degrees at full speed. With speedmax 30 and currentSpeed 15
        // the target is -7.5, and reverse speeds give a positive pitch.
        myBody.localEulerAngles = new Vector3(bodyRotationX, myBody.localEulerAngles.y, myBody.localEulerAngles.z);

        //hitting the terrain is only deadly at speed
        if (currentSpeed >= 5f)
        {
            // Reverse speeds are negative, so the flag is always false while reversing.
            if (!terrainDestroy.terrainHitDestroy)
                terrainDestroy.terrainHitDestroy = true;
        }
        else if (terrainDestroy.terrainHitDestroy)
        {
            terrainDestroy.terrainHitDestroy = false;
        }

        Rigidbody body = GetComponent<Rigidbody>();
        if (start)
        {
            //engine running, spin the rotor up
            body.velocity = Vector3.zero;
            // Gravity and constraints are released only once, on the first frame after start.
            // Velocity is zeroed every frame, so only Translate moves the helicopter.
            if (body.constraints != RigidbodyConstraints.None)
            {
                body.useGravity = false;
                body.constraints = RigidbodyConstraints.None;
            }
            AnimationState state = ClipState;
            // The lerp aims at 1.2 rather than 1 so the speed actually crosses 1, where it is
            // clamped and flight is enabled. Aiming at exactly 1 would only ever approach it.
            if (state.speed != 1f)
                state.speed = Mathf.Lerp(state.speed, 1.2f, Time.deltaTime * 0.3f);
            if (state.speed >= 1f)
            {
                state.speed = 1f;
                fly = true;
            }
        }
        else
        {
            //engine off, keep in place and spin the rotor down
            transform.position = fixedPosition;
            body.velocity = Vector3.zero;
            if (body.constraints == RigidbodyConstraints.None)
                body.constraints = RigidbodyConstraints.FreezePosition;
            AnimationState state = ClipState;
            if (state.speed != 0f)
                state.speed = Mathf.Lerp(state.speed, -0.2f, Time.deltaTime * 0.5f);
            if (state.speed <= 0f)
                state.speed = 0f;
        }

        //keep within the height limits
        if (transform.position.y <= LowerY)
            transform.position = new Vector3(transform.position.x, LowerY + 0.1f, transform.position.z);
        else if (transform.position.y >= UpperY)
            transform.position = new Vector3(transform.position.x, UpperY - 0.1f, transform.position.z);

        //on screen buttons
        foreach (Touch touch in Input.touches)
        {
            // Touch positions have their origin at the bottom left, so y is flipped to match the
            // GUI rects.
            Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);

            if (touch.phase == TouchPhase.Began && !Pause.paused)
            {
                // Climb and descend exclude each other: taking one button clears the other's
                // finger and restores its normal rect.
                if (RectForward.Contains(touchPos) && forwardFID == -1 && fly)
                {
                    forwardFID = touch.fingerId;
                    RectForward = RectForwardP;
                    backFID = -1;
                    RectBack = RectBackN;
                }
                else if (RectBack.Contains(touchPos) && backFID == -1 && fly)
                {
                    backFID = touch.fingerId;
                    RectBack = RectBackP;
                    forwardFID = -1;
                    RectForward = RectForwardN;
                }
                // Only works while the engine is off; a soft landing sets start back to false.
                if (RectStart.Contains(touchPos) && !start)
                {
                    start = true;
                    GetComponent<Animation>().Play();
                }
                // Needs move, so spraying cannot begin while resting on the ground.
                if (RectWater.Contains(touchPos) && waterFID == -1 && move)
                {
                    waterFID = touch.fingerId;
                    RectWater = RectWaterP;
                    if (!waterP.emit)
                        waterP.emit = true;
                }
            }

            if ((touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) && !Pause.paused)
            {
                //climb while held
                if (RectForward.Contains(touchPos) && forwardFID == touch.fingerId)
                {
                    // Climb speed eases toward its limit three times faster than descent speed
                    // eases toward its own.
                    currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightSpeedMax, Time.deltaTime * 3f);
                    transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
                }
                else if (forwardFID == touch.fingerId)
                {
                    // Once the finger slides off, the button is released, and only a new touch can
                    // take it again.
                    forwardFID = -1;
                    RectForward = RectForwardN;
                }
                //descend while held
                if (RectBack.Contains(touchPos) && backFID == touch.fingerId)
                {
                    currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightReverseSpdMax, Time.deltaTime);
                    transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
                }
                else if (backFID == touch.fingerId)
                {
                    backFID = -1;
                    RectBack = RectBackN;
                }
                //spray while held
                if (RectWater.Contains(touchPos) && waterFID == touch.fingerId)
                {
                    if (!waterP.emit)
                        waterP.emit = true;
                }
                else if (waterFID == touch.fingerId)
                {
                    // Sliding off the water button stops the spray at once.
                    waterFID = -1;
                    RectWater = RectWaterN;
                    if (waterP.emit)
                        waterP.emit = false;
                }
            }

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // A finger that lifts frees its button wherever it is, also while paused.
                if (forwardFID == touch.fingerId)
                {
                    forwardFID = -1;
                    RectForward = RectForwardN;
                }
                if (backFID == touch.fingerId)
                {
                    backFID = -1;
                    RectBack = RectBackN;
                }
                if (waterFID == touch.fingerId)
                {
                    waterFID = -1;
                    RectWater = RectWaterN;
                    if (waterP.emit)
                        waterP.emit = false;
                }
            }
        }

        //no height button held, slow the vertical speed down
        if (forwardFID == -1 && backFID == -1)
        {
            bool slowDown = true;
            // Speeds within 0.1 of zero snap to 0, because the lerp alone only shrinks the value
            // and never reaches zero.
            if (currentHeightSpd >= -0.1f && currentHeightSpd <= 0.1f)
            {
                currentHeightSpd = 0f;
                slowDown = false;
            }
            if (slowDown)
                currentHeightSpd = Mathf.Lerp(currentHeightSpd, 0f, Time.deltaTime);
            // Leftover vertical speed keeps moving the helicopter while it fades out.
            transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
        }

        //standing on the ground stops the movement
        int groundLayerMask = 1 << 12;
        // Only layer 12 is tested. move is cleared, and speed zeroed, when that ground is within 5
        // units below and speed is between -1 and 1.
        move = true;
        if (Physics.Raycast(transform.position, Vector3.down, 5f, groundLayerMask) && currentSpeed < 1f && currentSpeed > -1f)
        {
            move = false;
            currentSpeed = 0f;
        }

        // Elsewhere the Horizontal and Vertical axes fill x and y, but the steering below only
        // runs on Android.
        input = Application.platform == RuntimePlatform.Android ? AccelerometerCalibrator.CalliberatedInput : new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0f);

        //tilt steering
        if (Application.platform == RuntimePlatform.Android && fly && move)
        {
            // Rolls up to 35 degrees against the sideways tilt.
            rot.z = Mathf.LerpAngle(rot.z, input.x * -35f, Time.deltaTime * 2f);
            float tilt = Mathf.Abs(input.y);
            // Below 0.75 the forward target scales from speedmax at 0 down to zero at 0.75. At
            // 0.75 and above, the reverse target grows to reverseSpeedMax at 1. A tilt of 0.375
            // gives 15, and 0.875 gives -2.5.
            if (tilt >= 0.75f)
            {
                currentSpeed = Mathf.Lerp(currentSpeed, reverseSpeedMax * ((tilt - 0.75f) / 0.25f), Time.deltaTime);
                transform.Translate(Vector3.forward * Time.deltaTime * currentSpeed);
            }
            else if (tilt < 0.75f)
            {
                currentSpeed = Mathf.Lerp(currentSpeed, speedmax * ((0.75f - tilt) / 0.75f), Time.deltaTime);
                transform.Translate(Vector3.forward * Time.deltaTime * currentSpeed);
            }
            // The yaw target is the current yaw plus 40 times the sideways input, so the
            // helicopter keeps turning for as long as it is tilted.
            if (input.x != 0f)
                rot.y = Mathf.LerpAngle(rot.y, input.x * 40f + rot.y, Time.deltaTime * 2f);
        }
        // Applied every frame, even when steering is skipped, so any other change to the rotation
        // is overwritten.
        transform.localEulerAngles = rot;
    }

    void OnCollisionEnter(Collision col)
    {
        // hitPoint ends up holding the screen point of the last contact.
        if (col.gameObject.tag == "Barrier")
        {
            bound = true;
            foreach (ContactPoint contact in col.contacts)
            {
                hitPoint = Camera.main.WorldToScreenPoint(contact.point);
            }
        }
        if (col.collider.tag == "Terrain")
        {
            //soft landing
            if (currentHeightSpd >= -3f && currentSpeed < 1f && currentSpeed > -1f)
            {
                // A soft landing means falling no faster than 3 and ground speed under 1 in size;
                // it stops the engine and pins the helicopter where it landed.
                start = false;
                fly = false;
                fixedPosition = transform.position;
            }
            else if (currentSpeed > 5f || currentSpeed < -5f || currentHeightSpd < -3f)
            {
                // A hard landing deals 300 damage. Cases in between, such as speed 3 with a slow
                // descent, do nothing.
                gameObject.GetComponent<DamageManager>().ApplyDamage(300, col.gameObject);
            }
        }
        else if (col.gameObject.tag != "Barrier")
        {
            // An object that is neither Terrain nor Barrier deals 200 damage below blastSpeed and
            // 1000 at or above it.
            if (currentSpeed < blastSpeed)
                gameObject.GetComponent<DamageManager>().ApplyDamage(200, col.gameObject);
            else
                gameObject.GetComponent<DamageManager>().ApplyDamage(1000, col.gameObject);
        }
    }

    void OnCollisionExit(Collision other)
    {
        // Cleared on any collision exit, not only one from a barrier.
        bound = false;
    }

    //Draws the buttons and the speed
    void OnGUI()
    {
        // Start and water share that corner: start shows until the engine runs, then water takes
        // its place.
        if (!start)
            GUI.DrawTexture(RectStart, startT);
        else
            GUI.DrawTexture(RectWater, waterT);

        // Speed is shown as raw float text in the centre of the screen.
        GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.375f, Screen.width * 0.3f, Screen.width * 0.3f), currentSpeed + string.Empty);

        if (!Pause.paused)
        {
            GUI.DrawTexture(RectForward, Forward);
            GUI.DrawTexture(RectBack, Back);
            // Uses the same centred rect as the speed label.
            if (bound)
                GUI.DrawTexture(new Rect(Screen.width * 0.35f, Screen.height * 0.375f, Screen.width * 0.3f, Screen.width * 0.3f), Blockage);
        }
    }
}
