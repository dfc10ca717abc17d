/*
 * Turns touch and keyboard input into aim, sideways movement, shooting and zoom for a first-person
 * controller, and runs a steady-aim (breath-holding) meter with a toggle button. Each frame Update
 * drains or refills the meter and toggles steady aim on touches inside its button. Only while the
 * game runs and shooting is allowed does it pass drags and moves to FPSController and taps to
 * GunHanddle. OnGUI draws the meter and buttons under the same check.
 */
using UnityEngine;
[RequireComponent(typeof(FPSController))]

public class FPSInputController : MonoBehaviour {

private GunHanddle gunHanddle;
private FPSController FPSmotor;

public float TouchSensMult=0.05f;
public TouchScreenVal touchMoveRight;
public TouchScreenVal touchMoveLeft;
public TouchScreenVal touchAim;
public TouchScreenVal touchShoot;
public TouchScreenVal touchZoom;

public Texture2D ImgButton;
public Transform initialTransform;
public Texture2D steadyAimOFF;
public Texture2D steadyAimON;
public Texture2D steadyAimBar;
public AudioClip holdBreathFX;

private Rect steadyAimRect= new Rect();
private bool steadyAim;
private bool rotSet;
private float steadyAimValue;
private AudioSource audio;
private Transform fpsMain;

void Start() {

	transform.position=initialTransform.position;
	transform.rotation=initialTransform.rotation;

// The meter runs from 0 to 100 and starts full.
steadyAimValue=100f;
Application.targetFrameRate=60;
Screen.lockCursor=true;
steadyAim=false;
rotSet=false;
audio=this.GetComponent<AudioSource>();
// Square button near the top right; both sides use the screen width.
steadyAimRect=new Rect(Screen.width*0.85f,Screen.height*0.025f, Screen.width*0.08f,  Screen.width*0.08f);	  	
}

void Awake() {

FPSmotor = GetComponent<FPSController>();
gunHanddle= GetComponent<GunHanddle>();
fpsMain=this.transform.Find("FPSmain");


}

void Update () {

		// Once, at the first mismatch, initialTransform takes FPSmain's rotation, so the side test
		// below uses that rotated right axis.
		if(!rotSet && initialTransform.rotation!=fpsMain.rotation) { rotSet=true;
		
			initialTransform.rotation=fpsMain.rotation;

		} 

if(steadyAim) {
	
	FPSmotor.Holdbreath(0f);
	// At 60 fps a full meter drains in 400 frames (about 6.7 s), while refilling at 0.025 per
	// frame takes 4000 frames.
	steadyAimValue-=0.25f;
	if(steadyAimValue<=0f) { 
			steadyAimValue=0f; steadyAim=false; 
			
			if(Gun.allowShoot) {
			GetComponent<AudioSource>().PlayOneShot(holdBreathFX);
			}
			}
	}
	else {
	    FPSmotor.Holdbreath(3.0f);
		steadyAimValue+=0.025f;
		if(steadyAimValue>=100f) steadyAimValue=100f;
	}
foreach (Touch touch in Input.touches) { 
	if (touch.phase == TouchPhase.Began) { 
		
	 // Touch y counts up from the bottom but GUI rectangles count down from the top, so y is
	 // flipped.
	 if(steadyAimRect.Contains(new Vector2(touch.position.x,Screen.height - touch.position.y))) {
	 if(!steadyAim) {
	 		steadyAim=true;
	 			} else {
	 						steadyAim=false;
	 		}
	 }
	}
 }

		if(!GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver && Gun.allowShoot) {
		
		Vector2 aim=touchAim.OnDragDirection(true);
		FPSmotor.Aim(new Vector2(aim.x,-aim.y)*TouchSensMult);
			
		// Moves only when exactly one of the two move buttons is held, or B or N is pressed.
		if( (touchMoveRight.OnTouchPress() &&  !touchMoveLeft.OnTouchPress())  || (!touchMoveRight.OnTouchPress() &&  touchMoveLeft.OnTouchPress()) ||  Input.GetKey(KeyCode.B) || Input.GetKey(KeyCode.N )) {
				if(!Gun.ZoomON) {
				
				bool leftBlocked=false; bool rightBlocked=false;
				
				
				// Past 10 units from the start, the side already reached is blocked. Vector3.Angle
				// returns 0 to 180, so an angle of 90 or less blocks right and anything larger
				// blocks left.
				if(Vector3.Distance(transform.position,initialTransform.position) >=10f) {


				float ang=Vector3.Angle(transform.position-initialTransform.position,initialTransform.right);
					if(ang>=0f && ang <=90f || ang>=270f && ang <=360f) rightBlocked=true; else leftBlocked=true;
				
				}	
				
				 if((touchMoveLeft.OnTouchPress() || Input.GetKey(KeyCode.B)) && !leftBlocked) { //left
						FPSmotor.Move(new Vector3(-1.0f,0,0.0f));
						if(!audio.isPlaying) audio.Play();
						
				 } else if((touchMoveRight.OnTouchPress() || Input.GetKey(KeyCode.N)) && !rightBlocked) { //right
						FPSmotor.Move(new Vector3(1.0f,0,0.0f));
						if(!audio.isPlaying) audio.Play();
				 } else {
				 	 FPSmotor.Move(Vector3.zero);
				 	if(audio.isPlaying) audio.Stop();
				 	}


				} else {
				 	 FPSmotor.Move(Vector3.zero);
				 	if(audio.isPlaying) audio.Stop();
				 	}
				
				} else {
				 	 FPSmotor.Move(Vector3.zero);
				 	if(audio.isPlaying) audio.Stop();
				 	}
		
			if(touchShoot.OnTouchRelease()) {
				gunHanddle.Shoot();
			}
			
			if(touchZoom.OnTouchRelease()) {
				gunHanddle.Zoom();			
			}
		}
			
}

void OnGUI() {
		GUI.depth=-10;
		
		if(!GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver && Gun.allowShoot)  {

		// The bar width scales with the meter: at 50 it spans 17.5% of the screen.
		GUI.DrawTexture(new Rect(Screen.width*0.35f,Screen.height*0.0575f,  Screen.width*0.35f*steadyAimValue/100f, Screen.height*0.025f),steadyAimBar);


		touchAim.Draw();
		touchShoot.Draw();
		touchZoom.Draw();
		
			if(!steadyAim) {
				GUI.DrawTexture(steadyAimRect,steadyAimOFF);
			} else {
				GUI.DrawTexture(steadyAimRect,steadyAimON);
			}

}
}

}
