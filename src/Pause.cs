/*
 * Tracks pause and end-of-game state for a gameplay scene in static flags that other scripts can
 * read, and Start resets them on each scene load. Escape toggles between pause and unpause. Pause
 * freezes time through Time.timeScale 0, disables the Player's RadarSystem and pauses all audio,
 * and unpause reverses each step. GameOver and Missioncomplete show the end dialogs, and once
 * either flag is set, pause and unpause do nothing. Menu, Restart and next change scenes through
 * Application.LoadLevel.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{

	public static bool paused;
	public static bool Gameover;
	public static bool MissionComplete;
	public GameObject TopBar;
	public GameObject PauseMenu;
	public GameObject GameOverDialog;
	public GameObject  MissionCompdialog;
	
	public AudioClip click;
	
	void Awake()
	{}
	
	// Use this for initialization
	void Start () {
		paused = false;
		Gameover = false;
		MissionComplete = false;
	}
	
	// Update is called once per frame
	void Update () {
     
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(paused)
			{unpause ();}
			else if (!paused)
			{pause();}
		}
	}
	
	public void pause()
	{
		// The click plays only when the "sound" pref is 1, and the pref counts as 1 when it has
		// never been set.
		if(PlayerPrefs.GetInt("sound",1) == 1){AudioSource.PlayClipAtPoint(click, new Vector3(0,0,0));}
		if(!Gameover && !MissionComplete)
		{
			Time.timeScale = 0;
            paused = true;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RadarSystem>().enabled = false;
			AudioListener.pause = true;
			PauseMenu.SetActive(true);
			TopBar.SetActive(false);
			

		}
	}
	
	public void unpause()
	{
        // After a game over or mission complete, this leaves the time scale, radar, audio and
        // panels as they are.
        if (!Gameover && !MissionComplete)
		{
			Time.timeScale = 1;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RadarSystem>().enabled = true;
			AudioListener.pause = false;
			paused = false;
            PauseMenu.SetActive(false);
			
			TopBar.SetActive(true);       

		}
		
	}
	
	public void Resume()
	{
		if(PlayerPrefs.GetInt("sound",1) == 1){AudioSource.PlayClipAtPoint(click, new Vector3(0,0,0));}
        unpause ();
	}
	
	public void Menu()
	{
		if(PlayerPrefs.GetInt("sound",1) == 1){AudioSource.PlayClipAtPoint(click, new Vector3(0,0,0));}
        // unpause runs before the load because Time.timeScale and AudioListener.pause are global.
        // They would otherwise stay frozen in the next scene when leaving from the pause menu.
        unpause();
        Application.LoadLevel("mainmenu");
	}
	
	public void Restart()
	{
		if(PlayerPrefs.GetInt("sound",1) == 1){AudioSource.PlayClipAtPoint(click, new Vector3(0,0,0));}
        unpause();
        Application.LoadLevel(Application.loadedLevel);
	}
	
	public void next()
	{
		// Steps through scenes 1 to 3 in order. From gunshipbattlescene4 or any other scene,
		// nothing loads.
		if(Application.loadedLevelName == "gunshipbattlescene1")
		{
			Application.LoadLevel("gunshipbattlescene2");
		}
		else if(Application.loadedLevelName == "gunshipbattlescene2")
		{
			Application.LoadLevel("gunshipbattlescene3");
		}
		else if(Application.loadedLevelName == "gunshipbattlescene3")
		{
			Application.LoadLevel("gunshipbattlescene4");
		}
	}
	
	public void GameOver()
	{
		if(!Gameover)
		{
			TopBar.SetActive(false);
			GameOverDialog.SetActive(true);
			Gameover = true;
			// paused is set so that Escape does not reopen the pause menu over the end dialog.
			paused=true;


		}
		
	}
	/// <summary>
	/// Unlike GameOver, this has no guard, so repeated calls simply reapply the same state.
	/// </summary>
	public void Missioncomplete()
	{
		TopBar.SetActive(false);
		MissionCompdialog.SetActive(true);
		MissionComplete = true;
		paused=true;
		
	}
}
