/*
 * Title screen that applies the saved sound setting, loads scene 1 on any key press, and pulses
 * the alpha of the prompt text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapToContinue : MonoBehaviour {
	public Texture2D tapBG;
	public Text TapContinue;
	public AudioClip click;
	float alpha;
	bool positive;
	// Use this for initialization
	void Start () {
		// Only the string FALSE mutes; any other saved value, or none, sets full volume.
		if (PlayerPrefs.GetString("Sound") == "FALSE")
		AudioListener.volume = 0;
		else
		AudioListener.volume = 1;
		alpha = 1;
		positive = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown) {
			GetComponent<AudioSource> ().PlayOneShot (click);
			Application.LoadLevel (1);
		}
		// Each frame, alpha moves 2% of the way toward a target just outside 0 to 1, so it can
		// reach 1 or 0 and flip direction. For example, from 1 the first step toward -0.2 gives
		// 0.976.
		if (positive) {
			alpha = Mathf.Lerp (alpha, 1.2f, 0.02f);
			if (alpha >= 1)
				positive = false;
		} else {
			alpha = Mathf.Lerp (alpha, -0.2f, 0.02f);
			if (alpha <= 0)
				positive = true;
		}
		TapContinue.color = new Color (0, 0, 0, alpha);
	}
}
