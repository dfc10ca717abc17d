/*
 * Runs one hunted animal as a state machine that advances each frame, using its NavMeshAgent and
 * legacy Animation. The animal idles, walks between tagged walk points and, once alarmed, looks
 * around and flees toward a random run point, escaping if it gets close. Awake gathers the scene
 * points by tag, Start resets the fields and reads the trap-mode flag, and Update advances
 * whatever the state field holds. GotHit is called from outside; it switches the animal to a hurt
 * or death state and settles the score. The static stop and gunFire flags are shared by every
 * animal, so one call to Stop or one shot affects them all.
 */
using UnityEngine;
using UnityEngine.UI;


public class AnimalBehavior : MonoBehaviour {
	

	public AudioClip cryFX;
	public AudioClip dieFX;
	public AudioClip fallFX;
	public AudioClip headShotFX;
	public AudioClip bodyShotFX;
	public AudioClip NiceShotFX;
	
	/// <summary>
	/// Static, so a single shot alarms every animal that is still calm; Update reads it each frame.
	/// </summary>
	public static bool gunFire;
	private UnityEngine.AI.NavMeshAgent agent;
	
	public GameObject[] walkPoints;
	public GameObject[] runningPoints;
	public GameObject[] shotTextPoints;
	public GameObject canvas;
	public GameObject shotText;
	
	public string[] idlePose;
	public string[] walkPose;
	public string[] lookPose;
	public string[] runPose;
	public string[] deathPose;
	public string[] shotPose;
	public string[] turnLeftPose;
	public string[] turnRightPose;
	public string[] runDeathPose;
	public CapsuleCollider myBody;
	public SphereCollider myHead;
	
	public int runIndex;
	public bool animationStarted;
	public bool goRun;
	public bool run;
	/// <summary>
	/// Update reads it as follows: 0 idle, 1 walk, 2 look before fleeing, 3 run, 4 hurt clip, 5
	/// death from a standstill, 7 death while running; 6 does nothing.
	/// </summary>
	public int state;
	public int walkIndex;
	
	private string currentAnimation;
	public int health;
	public int runningSpeed;
	public bool headShot = true;
	public bool bodyShot = true;
	/// <summary>
	/// GotHit scores and counts targets differently from other animals.
	/// </summary>
	public bool thisIsTarget;
	
	
	/// <summary>
	/// This freeze flag is shared by all animals. stopped records that this animal has already
	/// reacted, so the freeze work runs once per animal.
	/// </summary>
	public static bool stop;
	public bool stopped;
	
	private bool firstRot;
	private Vector3 turningPoint;
	private Vector3 stopPosition;
	private bool fell;
	// for trap mode
	private bool directRun;
	
	// Use this for initialization
	
	void Start () {
		
		goRun = true;
		stopped = false;
		fell = false;
		stop = false;
		run = false;
		firstRot = false;
		turningPoint = Vector3.zero;
		stopPosition = Vector3.zero;
		gunFire = false;
        animationStarted = false;
		state = 0;
		// Awake has already filled walkPoints. With no tagged walk points, Random.Range(0,0) gives
		// 0 and state 1 would index an empty array.
		walkIndex = Random.Range(0,walkPoints.Length);
		runIndex = 0;
		health = 100;
		
		
		// Enumerating the Animation yields its clip states. Clips are matched by exact name, so
		// any clip with another name keeps its own speed.
		foreach( AnimationState clipState in GetComponent<Animation>()) 
		{
			if( clipState.name == "DeerWalk") {
				clipState.speed = 1.5f;
			}
			if( clipState.name == "DeerLook") {
				clipState.speed = 2f;
			}
			if( clipState.name == "DeerSprint") {
				clipState.speed = 2f;
			}
		}
		
		// directRun is set only by DirectRunState, so that call must come before Start runs. The
		// animal then skips idle and look and flees at once.
		if ( directRun )
		{
			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			animationStarted = false;
			state = 3;
			run = true;
			agent.speed = runningSpeed;
		}
		agent.enabled = true;
		
	}
	
	
	
	void Awake()
    {
        //Get the NavMeshAgent component.
        agent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
		canvas = GameObject.FindGameObjectWithTag("Canvas");
		shotTextPoints = GameObject.FindGameObjectsWithTag("ShotText");
		walkPoints = GameObject.FindGameObjectsWithTag("WalkPoints");
		runningPoints = GameObject.FindGameObjectsWithTag("RunPoints");
    }
	
	// Update is called once per frame
	void Update () {
		
		
		// On the first frozen frame the position is recorded and agent and clip speed are zeroed.
		// Every later frame pins the position back, so the animal cannot drift.
		if ( stop )
		{
			if ( !stopped )
			{
				stopPosition = transform.position;
				if ( agent.enabled )
					agent.Stop();
				agent.speed = 0f;
				GetComponent<Animation>()[currentAnimation].speed = 0f;
				stopped = true;
			}
			
			transform.position = stopPosition;
			
		}
		else if (stopped)
		{
			// Resuming needs the agent enabled. An animal whose agent is off keeps stopped true
			// and stays still.
			if ( agent.enabled )
			{
				agent.Resume();
				if ( !run )
					agent.speed = 2f;
				else 
					agent.speed = runningSpeed;
				
				GetComponent<Animation>()[currentAnimation].speed = 1f;
				stopped = false;
			}
		}
		
		// The health check keeps dead animals from being sent back into flight, and the run flag
		// makes this happen once.
		if( gunFire && !run && health > 0 )
		{
			animationStarted = false;
			state = 2;
			run = true;
			agent.speed = runningSpeed;
		}
			
		
		switch (state ) 
		{
			case 0:
				// A clip that has wrapped back to zero restarts the pick. The new clip starts at
				// 0.025 so this test does not fire on its own first frame.
				if (animationStarted && GetComponent<Animation>()[currentAnimation].normalizedTime == 0f)
					animationStarted = false;
				
				if ( !animationStarted )
				{
					currentAnimation = idlePose[Random.Range (0, idlePose.Length )];
					GetComponent<Animation>()[currentAnimation].normalizedTime = 0.025f;
					GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
					animationStarted = true;
				}
				
				
				// At 90 percent of the idle clip a fresh walk point is chosen and the walk state
				// begins.
				if( GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.9f )
				{		
					walkIndex = Random.Range(0,walkPoints.Length);
					animationStarted = false;
					state = 1;
				}
				break;
			case 1:
				if (!animationStarted)
				{
					agent.enabled = true;
					agent.Resume();
					currentAnimation = walkPose[Random.Range (0, walkPose.Length )];
					GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
					GetComponent<Animation>()[currentAnimation].speed = 1.5f;
					
				    agent.speed = 2f;
					agent.SetDestination(walkPoints[ walkIndex ].transform.position);
					animationStarted = true;
				}
				
				// Coming within 5 units counts as reaching the point, so the agent never has to
				// arrive exactly.
				if( Vector3.Distance( transform.position, walkPoints[ walkIndex ].transform.position) <=  5f)
				{
					animationStarted = false;
					agent.Stop();
					state = 0;
				}
				
				
				break;
			case 2:
				
				// Either ending of the look clip, wrapping to zero or passing 90 percent, leads to
				// the run state and tells GamePlayScript that a run has begun.
				if ( animationStarted && GetComponent<Animation>()[currentAnimation].normalizedTime == 0f)
				{
					animationStarted = false;
					state = 3;
					GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
				}
				
				if ( !animationStarted )
				{
					agent.enabled = true;
					agent.Stop();
					animationStarted = true;
					currentAnimation = lookPose[Random.Range (0, lookPose.Length )];
					GetComponent<Animation>()[currentAnimation].normalizedTime = 0.025f;
					GetComponent<Animation>().CrossFade(currentAnimation, 0.5f, PlayMode.StopAll);
					
				}
				else 
				if( GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.9f )
				{		
					animationStarted = false;
					state = 3;
					GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
				}
				break ;
				
			case 3:
				// runIndex starts at 0, so the first check measures against run point 0; within 2
				// units no run starts. If the picked clip is not runPose[0], animationStarted is
				// cleared on a later frame, and the clip and run point are picked again.
				if ( !animationStarted   && Vector3.Distance( transform.position, runningPoints[ runIndex ].transform.position) > 2f  )
				{
					
					agent.enabled = true;
					animationStarted = true;
					currentAnimation = runPose[Random.Range (0, runPose.Length )];
					runIndex = Random.Range(0,runningPoints.Length);
					
					GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
					agent.SetDestination(runningPoints[ runIndex ].transform.position);
					agent.Resume();
				} else if ( currentAnimation != runPose[0] )
				{
					animationStarted = false;
				}
				
				
				// Within 5 units of its run point, while play is live and shooting is allowed, the
				// animal escapes: it is removed and the remaining count drops. This happens in
				// both modes.
				if (  Vector3.Distance( transform.position, runningPoints[ runIndex ].transform.position) <=  5f 
				    && !GamePlayScript.levelClear && !GamePlayScript.gameOver
				    && !GamePlayScript.pause && Gun.allowShoot)
				{
					if ( !DataSaving.isFreeKills || DataSaving.isFreeKills )
					{
						Destroy( gameObject );
						GamePlayScript.targetLength--;
					}
				}
				
				break ;
			case 4:
				// Plays the hurt clip and then returns to running. It uses the same 0.025 start as
				// the idle state.
				if ( animationStarted && GetComponent<Animation>()[currentAnimation].normalizedTime == 0f)
				{
					animationStarted = false;
					state = 3;
				}
				
				if ( !animationStarted )
				{
					
					agent.Stop();
					animationStarted = true;
					currentAnimation = shotPose[Random.Range (0, shotPose.Length )];
					GetComponent<Animation>()[currentAnimation].normalizedTime = 0.025f;
					GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
				} else 
				if( GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.9f )
				{		
					animationStarted = false;
					state = 3;
				}
				break ;
			case 5:
				
				// The fall sound plays once, at 62 percent of the death clip; fell stops it
				// repeating.
				if ( !animationStarted )
				{
					animationStarted = true;
					currentAnimation = deathPose[Random.Range (0, deathPose.Length )];
					GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
					
				} else if ( GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.62f
				           && !fell)
				{
					//play sound
					GetComponent<AudioSource>().PlayOneShot( fallFX);
					fell = true;
				}
				break ;
			case 6:
				break ;
				
			case 7:
				
				// GotHit already started the death clip, so this state only waits for the fall
				// point.
				if ( GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.62f
				    && !fell)
				{
					//play sound
					GetComponent<AudioSource>().PlayOneShot( fallFX);
					fell = true;
				}
				break ;
				
			default:  
				break ; 
			
		}
		
		
	}
	
	/// <summary>
	/// health is read here, not lowered, so the caller must apply damage first. shot becomes the
	/// popup text. shotPoint ("Head" or "Body") decides whether a kill counts for a target that
	/// allows only one zone.
	/// </summary>
	public void GotHit(string shot, string shotPoint)
	{
		// Any hit lifts the shared freeze for every animal.
		stop = false;
		if ( health > 0) //still alive
		{
			
			
			Invoke("Cry", 1f );
			
			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			//need to render run state
			if( !run )
			{
				// A live animal that was not yet fleeing plays the hurt clip in state 4, then runs
				// at runningSpeed.
				animationStarted = false;
				run = true;
				agent.speed = runningSpeed;
				state = 4;
			}
		}
		else if ( health <= 0 ) // NO LONGER ALIVE!!!
		{
			
			GetComponent<AudioSource>().PlayOneShot( dieFX);
			// if he was not running
			if ( !run )
			{
				animationStarted = false;
				run = true;
				agent.enabled = false;
				state = 5;
			}
			else // he was running and now he dies right there in his tracks
			{
				
				
				// The agent keeps moving for one second while the death clip fades in, then
				// StopAgent halts it. deathPose must have at least two entries.
				Invoke("StopAgent", 1f);
				animationStarted = false;
				currentAnimation = deathPose[1];
				GetComponent<Animation>().CrossFade(currentAnimation, 0.5f, PlayMode.StopAll);
				run = true;
				state = 7;
			}
			
			
			// Normal mode lowers targetNumber for a counted target kill; trap mode raises it and
			// also adds to currentScore. With headShot and bodyShot both true, any hit counts.
			// With one of them false, only a hit on the other zone counts, but the 50 points are
			// added either way. With both false, no branch runs.
			if ( thisIsTarget && !DataSaving.isFreeKills)
			{
				//if shot
				if ( headShot && bodyShot )
				{
					GamePlayScript.targetNumber--;
					
					PlayerPrefs.SetInt("GrandScore", PlayerPrefs.GetInt("GrandScore") + 50);
				}
				else if ( !headShot && bodyShot )
				{
					if ( shotPoint == "Body" )
						GamePlayScript.targetNumber--;
					
					PlayerPrefs.SetInt("GrandScore", PlayerPrefs.GetInt("GrandScore") + 50);
				}
				else if ( headShot && !bodyShot )
				{
					
					if ( shotPoint == "Head" )
						GamePlayScript.targetNumber--;
					
					PlayerPrefs.SetInt("GrandScore", PlayerPrefs.GetInt("GrandScore") + 50);
				}
				
				
			}
			else if( thisIsTarget && DataSaving.isFreeKills ) //trap mode
			{
				if ( headShot && bodyShot )
				{
					GamePlayScript.targetNumber++;
					DataSaving.currentScore += 50;
					PlayerPrefs.SetInt("GrandScore", PlayerPrefs.GetInt("GrandScore") + 50);
				}
				else if ( !headShot && bodyShot )
				{
					if ( shotPoint == "Body" )
						GamePlayScript.targetNumber++;
					
					GetComponent<AudioSource>().PlayOneShot( bodyShotFX);
					PlayerPrefs.SetInt("GrandScore", PlayerPrefs.GetInt("GrandScore") + 50);
					DataSaving.currentScore += 50;
				}
				else if ( headShot && !bodyShot )
				{
					
					if ( shotPoint == "Head" )
						GamePlayScript.targetNumber++;
					
					GetComponent<AudioSource>().PlayOneShot( headShotFX);
					PlayerPrefs.SetInt("GrandScore", PlayerPrefs.GetInt("GrandScore") + 50);
					DataSaving.currentScore += 50;
				}
				
				
			}
			else if ( !thisIsTarget && DataSaving.isFreeKills )
			{
				//if shot
				PlayerPrefs.SetInt("GrandScore", PlayerPrefs.GetInt("GrandScore") + 10);
				DataSaving.currentScore += 10;
				GamePlayScript.targetNumber++;
				
				GetComponent<AudioSource>().PlayOneShot( NiceShotFX);
				
			}
			
			else if ( !thisIsTarget && !DataSaving.isFreeKills )
			{
				//if shot
				PlayerPrefs.SetInt("GrandScore", PlayerPrefs.GetInt("GrandScore") + 10);
				// Non-target kills are worth 10 points in both modes.
				GamePlayScript.targetNumber--;
				GetComponent<AudioSource>().PlayOneShot( NiceShotFX);
				
			}
			// Example: currentScore 120 against a stored 80 sets HighScore to 0, then to 0 + 120 =
			// 120.
			if (DataSaving.currentScore > PlayerPrefs.GetInt("HighScore")) {
				PlayerPrefs.SetInt("HighScore" ,0);
				PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore")+DataSaving.currentScore);
			}
			
			
			
			// Disabling both colliders stops later shots from hitting the body. The integer
			// Random.Range excludes its upper bound, so the object is removed after 7 to 10 whole
			// seconds.
			myHead.enabled = false;
			myBody.enabled = false;
			Destroy( gameObject, Random.Range(7,11));
			
		}
		
		
		// Every hit, fatal or not, shows shot as text at a random tagged point on the canvas,
		// removed after 1.5 seconds.
		GameObject shotTextHold = shotTextPoints[ Random.Range(0, shotTextPoints.Length )];
		GameObject newText = Instantiate( shotText,shotTextHold.transform.position,  shotTextHold.transform.rotation) as GameObject;
		newText.GetComponent<Text>().text = shot;
		newText.transform.SetParent(canvas.transform);
		
		// Only the fatal hit lowers the remaining count; a hurt animal counts when it dies or escapes.
		if ( health <= 0 )
			GamePlayScript.targetLength--;
		Destroy(newText, 1.5f);
		
	}
	
	void Cry()
	{
		GetComponent<AudioSource>().PlayOneShot( cryFX);
	}
	
	//for trap mode
	
	public void DirectRunState()
	{
		directRun = true;
	}
	
	
	/// <summary>
	/// Sets the static flag, so every animal freezes on its next Update. The isOnNavMesh check
	/// guards agent.Stop when the agent is off the mesh.
	/// </summary>
	public void Stop()
	{
		stopPosition = transform.position;
		if ( agent.isOnNavMesh )
			agent.Stop();
		agent.speed = 0f;
		stop = true;
		GetComponent<Animation>()[currentAnimation].speed = 0f;
	}
	
	/// <summary>
	/// Invoked one second after a death while running, so the body stops and the agent no longer
	/// moves it.
	/// </summary>
	void StopAgent()
	{
		agent.Stop();
		agent.enabled = false;
	}
}
