/*
 * Chase camera that stays behind and above the object tagged Player, with three distance and
 * height presets. The player cycles the presets by tapping an on-screen button or pressing C.
 * Update picks the preset and eases the current values toward it. LateUpdate places the camera
 * after the target has moved that frame, and OnGUI draws the button.
 */
using UnityEngine;

public class SmoothFollowBB : MonoBehaviour
{
	
	public float distance = 15.0f;
	public float height = 1.0f;

	Transform target;
	public Texture2D camButtonT;
	Rect camRect;
	Rect camRectP;
	Rect camRectN;

	float dist;
	float ht;
	float angle;

	float lerpDist ;
	float lerpHeight ;
	float lerpAngle;

	int camPos;
	
	void Awake () {
          target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Start()
	{
		// Normal and pressed button rects; the pressed one is slightly larger and shifted. Both
		// sides are sized from screen width, which keeps the button square.
		camRectN = new Rect(Screen.width*0.8f,Screen.height*0.1f,Screen.width*0.1f,Screen.width*0.1f);
		camRectP = new Rect(Screen.width*0.7875f,Screen.height*0.0875f,Screen.width*0.125f,Screen.width*0.125f);
		camRect = camRectN;

		dist = distance;
		ht = height;
		camPos = 0;
		angle = 6;
		lerpDist = dist;
		lerpHeight = ht;
		lerpAngle = angle;
	}
	
	void LateUpdate () {
		if (!target)
		{
			Destroy(gameObject);
			return;
		}

		// Places the camera lerpDist behind the target along its forward axis and lerpHeight above
		// it.
		transform.position = target.position - target.forward * lerpDist + Vector3.up * lerpHeight;
		
		// look at the target 
		transform.LookAt(target);
		
		// remove effects of rotation properties of target
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x - lerpAngle,target.localEulerAngles.y,transform.localEulerAngles.z);
	}
	
	void Update () 
	{
		foreach(Touch _touch in Input.touches)
		{
		// Touch y is measured from the bottom of the screen and GUI rects from the top, so y is
		// flipped before the hit test.
		Vector2 _pos = new Vector2(_touch.position.x, Screen.height-_touch.position.y);
		if (camRect.Contains(_pos))
		{
			camRect = camRectP;
			
			if(_touch.phase == TouchPhase.Ended)
			{
				camPos ++;
			}
		}
		else
		{
			camRect = camRectN;
		}
		}
		
		if(Input.touchCount == 0)
		{
			camRect = camRectN;
		}
		
		if(Input.GetKeyDown(KeyCode.C))
		{
			camPos ++;
		}
		
		if(camPos >= 3)
		{
			camPos = 0;
		}
		switch (camPos)
		{
		case 0:
			ht = height;
			dist = distance;
			angle = 0;
			break;
		case 1:
			ht = 4;
			dist = 10;
			angle = 0;
			break;
		case 2:
			ht = 10;
			dist = 0.5f;
			angle = 0;
			break;
		}
		
		// Each frame closes about deltaTime × 2 of the remaining gap, which is roughly 3% per
		// frame at 60 fps.
		lerpDist = Mathf.Lerp(lerpDist,dist,Time.deltaTime*2);
		lerpHeight = Mathf.Lerp(lerpHeight,ht,Time.deltaTime*2);
		lerpAngle = Mathf.Lerp(lerpAngle,angle,Time.deltaTime*2);

	}
	void OnGUI()
	{
		GUI.DrawTexture(camRect,camButtonT);
		GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.5f,Screen.width*0.3f,Screen.width*0.3f),transform.forward + string.Empty);
	}
}
