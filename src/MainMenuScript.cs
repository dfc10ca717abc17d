/*
 * Runs the main menu. Awake reads PlayerPrefs "show" to choose between first-run info panels and
 * the normal menu. It also copies the three saved stage progress values into static DataSaving
 * fields and works out an XP fraction from them. Start shows the new-weapon and rank popups from
 * the saved score and XP, writes the mission objective strings to PlayerPrefs and applies the
 * sound setting. Update runs a countdown for the free-kills button from a saved tick timestamp.
 * Button handlers switch panels and store the player's choices in DataSaving statics, which stay
 * set across SceneManager.LoadScene calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{

  public GameObject[] guns;
  public GameObject PlayPanel;
  public GameObject gameRankPanel;

  public Image gameRankImage;
  public Sprite[] gameRankSprites;
  public Text gameRankText;

  public GameObject LevelPanel;
  public GameObject ModeSelectorPanel;

  public GameObject StorePanel;
  public GameObject NewWeaponPanel;
  public GameObject[] Levelbuttons;
  public GameObject[] Info_Panels;
  public GameObject Closebutton;
  public Sprite[] LockAndUnlockImages;
  public LoadLevelAsync LoadLevelAsync;
  public string[] objectives;
  public Text GrandScoreText;
  public Text timeText;
  public Image xpPointsImage;
  public Image gameRankMiniImage;
  public Button freeKillsButton;
  /// <summary>
  /// Kept as a field because GameObject.Find only returns active objects. Once Play or
  /// FreeKillsPlay deactivates the button, Back and MoodSelectorback can only reactivate it through
  /// this reference.
  /// </summary>
  GameObject freeKillsObj;

  // sound controls
  public AudioClip clickFX;
  public AudioClip backFX;
  public GUISkin menu;

  // normal variables
  private bool play;
  private bool gunSelect;
  private bool sound;
  private int gunIndex;
  private float xpPoints;
  /// <summary>
  /// DateTime tick count of the last free-kills start. It is read from PlayerPrefs "SaveTime" once,
  /// in Awake, and every countdown is measured from it.
  /// </summary>
  private long currentClickTime;
  public float MiliSeconfToWait = 5000;
  /// <summary>
  /// Cooldown length in milliseconds, compared against elapsed milliseconds in Update and
  /// CanPlayFreeKillsActivate.
  /// </summary>
  private float mywait = 16400000f;


  void Awake()
	{
    print(PlayerPrefs.GetInt("show") + "  " + PlayerPrefs.GetInt("HeadShots"));
		// "show" stays 0 until closeAnim sets it to 1, so the info panels appear only before the
		// player closes them. Stamping SaveTime here gives long.Parse below a timestamp to read
		// and starts the free-kills countdown.
		if (PlayerPrefs.GetInt ("show") == 0) {
			for (int i = 0; i < Info_Panels.Length; i++) {
				Info_Panels [i].SetActive (true);
			}
			PlayerPrefs.SetString ("SaveTime", System.DateTime.Now.Ticks.ToString ());
			PlayPanel.SetActive (false);
		} else {
			for (int i = 0; i < Info_Panels.Length; i++) {
				if (Info_Panels [i].activeInHierarchy) {
					Info_Panels [i].SetActive (false);
				}
			}

			Closebutton.SetActive (false);
			PlayPanel.SetActive (true);
			timeText.enabled = true;
		}


    DataSaving.forestLevelData = PlayerPrefs.GetInt("forestLevelData");
    DataSaving.amazonLevelData = PlayerPrefs.GetInt("amazonLevelData");
    DataSaving.snowLevelData = PlayerPrefs.GetInt("snowLevelData");

    print("Forest " + PlayerPrefs.GetInt("forestLevelData") + "  Amozon" + PlayerPrefs.GetInt("amazonLevelData") +
      " Snow" + PlayerPrefs.GetInt("snowLevelData"));
    freeKillsObj = GameObject.Find("FreeKills");
    freeKillsButton = freeKillsObj.GetComponent<Button>();
    GameObject.Find("TimeText").GetComponent<Text>().enabled = true;
    currentClickTime = long.Parse(PlayerPrefs.GetString("SaveTime"));
    print(currentClickTime);
    // The three stages' saved progress is summed and divided by 27 to give an XP fraction. For
    // example, 3 + 3 + 3 = 9 gives 0.333, which passes the first rank threshold of 0.33.
    xpPoints = (DataSaving.forestLevelData + DataSaving.amazonLevelData + DataSaving.snowLevelData) / 27f;
    // The button starts disabled while the cooldown runs, and Update enables it once the time is
    // up.
    if (!CanPlayFreeKillsActivate())
    {
      freeKillsButton.interactable = false;
    }
  }
  void Start()
	{
    PlayerPrefs.SetFloat("XP_Points", xpPoints);
    print("XP Points" + xpPoints + " " + PlayerPrefs.GetInt("RankProperties" + 2 + " "));
    xpPointsImage.fillAmount = PlayerPrefs.GetFloat("XP_Points");

      if (LevelPanel != null)
      {
        LevelPanel.SetActive(false);
      }

      if (ModeSelectorPanel != null)
      {
        ModeSelectorPanel.SetActive(false);
      }

      if (GrandScoreText != null)
      {
        GrandScoreText.text = PlayerPrefs.GetInt("GrandScore").ToString();
      }

      if (NewWeaponPanel != null)
      {
        NewWeaponPanel.SetActive(false);
      }

      if (gameRankPanel != null)
      {
        gameRankPanel.SetActive(false);
      }

    // The new-weapon popup opens when the grand score falls inside one of three 21-point windows.
    // For example, 2015 opens it but 2021 does not.
    if ((PlayerPrefs.GetInt("GrandScore") >= 1000
      && PlayerPrefs.GetInt("GrandScore") <= 1020)
      || (PlayerPrefs.GetInt("GrandScore") >= 2000 && PlayerPrefs.GetInt("GrandScore") <= 2020)
      || (PlayerPrefs.GetInt("GrandScore") >= 3500 && PlayerPrefs.GetInt("GrandScore") <= 3520))
    {
      NewWeaponPanel.SetActive(true);
      NewWeaponPanel.GetComponent<Animator>().SetBool("Open", true);
    }

    // This else-if chain shows at most one rank popup per Start. Setting a rank's RankProperties
    // key to 1 stops that popup from showing again. With XP at 0.7 and rank 0 not yet awarded, the
    // first branch fires, and rank 1 is awarded on a later Start. The rankImage keys record the
    // current rank for the mini image further down.
    if ((PlayerPrefs.GetFloat("XP_Points") >= 0.33f) && PlayerPrefs.GetInt("RankProperties" + 0 + " ") == 0)
    {
      gameRankPanel.SetActive(true);
      gameRankImage.sprite = gameRankSprites[0];
      gameRankText.text = "Bond Hunter";
      PlayerPrefs.SetInt("RankProperties" + 0 + " ", 1);
      PlayerPrefs.SetString("rankImage" + 0 + " ", "true");
      PlayerPrefs.SetString("rankImage" + 1 + " ", "false");
      PlayerPrefs.SetString("rankImage" + 2 + " ", "false");
    }
    else if ((PlayerPrefs.GetFloat("XP_Points") >= 0.6f) && PlayerPrefs.GetInt("RankProperties" + 1 + " ") == 0)
    {
      gameRankPanel.SetActive(true);
      gameRankImage.sprite = gameRankSprites[1];
      gameRankText.text = "Professional Hunter";
      PlayerPrefs.SetInt("RankProperties" + 1 + " ", 1);
      PlayerPrefs.SetString("rankImage" + 0 + " ", "false");
      PlayerPrefs.SetString("rankImage" + 1 + " ", "true");
      PlayerPrefs.SetString("rankImage" + 2 + " ", "false");
    }
    else if ((PlayerPrefs.GetFloat("XP_Points") >= 1f) && PlayerPrefs.GetInt("RankProperties" + 2 + " ") == 0)
    {
      gameRankPanel.SetActive(true);
      gameRankImage.sprite = gameRankSprites[2];
      gameRankText.text = "Hunt Master";
      PlayerPrefs.SetInt("RankProperties" + 2 + " ", 1);
      PlayerPrefs.SetString("rankImage" + 0 + " ", "false");
      PlayerPrefs.SetString("rankImage" + 1 + " ", "false");
      PlayerPrefs.SetString("rankImage" + 2 + " ", "true");
    }

    objectives = new string[10];
    objectives[0] = "HUNT DOWN THE RARE BROWN DEER";
    objectives[1] = "HUNT DOWN THE BLACK BUCK";
    objectives[2] = "HUNT DOWN 1 DEER WITH TORSO SHOT";
    objectives[3] = "HUNT DOWN 5 DEER BRFORE THEY REACH TO EXIT POINTS";
    objectives[4] = "HUNT DOWN ANY TWO NORDIC DEER";
    objectives[5] = "HUNT DOWN THE TWO BLACK BUCKS";
    objectives[6] = "HUNT DOWN TWO NORDIC DEER WITH TORSO SHOTS";
    objectives[7] = "HUNT DOWN TWO NORDIC DEER WITH SKULL SHOTS";
    objectives[8] = "HUNT DOWN 10 DEER WITH WITHIN 4 MUNITES";
    objectives[9] = "HUNT DOWN 10 DEER WITHIN 4 MUNITES WITH TORSO SHOTS";
    // The objectives are stored as MissionObjective0 to MissionObjective9 and rewritten on every
    // Start.
    for (int i = 0; i < objectives.Length; i++)
    {
      PlayerPrefs.SetString("MissionObjective" + i, objectives[i]);
    }
    PlayerPrefs.SetInt("heyzapads2", 1);
    // normal variables
    play = false;
    gunSelect = false;
    gunIndex = 0;

    // check if sound is playing
    if (PlayerPrefs.GetString("Sound") == "FALSE")
    {
      sound = false;
      AudioListener.volume = 0;
    }
    else
    {
      sound = true;
      AudioListener.volume = 1;
    }
    // The mini image uses the first rankImage key that holds "true". If none does, the fourth
    // sprite (index 3) is shown.
    if (PlayerPrefs.GetString("rankImage" + 0 + " ") == "true")
    {
      gameRankMiniImage.sprite = gameRankSprites[0];
    }
    else if (PlayerPrefs.GetString("rankImage" + 1 + " ") == "true")
    {
      gameRankMiniImage.sprite = gameRankSprites[1];

    }
    else if (PlayerPrefs.GetString("rankImage" + 2 + " ") == "true")
    {
      gameRankMiniImage.sprite = gameRankSprites[2];

    }
    else
    {
      gameRankMiniImage.sprite = gameRankSprites[3];
    }


  }

  // Update is called once per frame
  void Update()
  {


    // While the cooldown is over, the button stays enabled and the text keeps the "Ready!" written
    // by CanPlayFreeKillsActivate, so the countdown is skipped.
    if (CanPlayFreeKillsActivate())
    {
      freeKillsButton.interactable = true;
      return;
    }
    long elapsedTicks = System.DateTime.Now.Ticks - currentClickTime;
    long miliSec = elapsedTicks / TimeSpan.TicksPerMillisecond;
    // Remaining time in seconds. For example, 3725 is formatted as "1h 2m 5s": 3725 / 3600 gives 1
    // hour, leaving 125 seconds; 125 / 60 gives 2 minutes, and 125 % 60 gives 5 seconds.
    float secToWait = (mywait - miliSec) / 1000; // conver into sec.
    print("mili sec to wait " + mywait);
    string timeToWait = string.Empty;
    timeToWait += ((int)secToWait / 3600).ToString() + "h ";
    secToWait -= ((int)secToWait / 3600) * 3600;
    timeToWait += ((int)secToWait / 60).ToString("D") + "m ";
    timeToWait += ((int)secToWait % 60).ToString("D") + "s ";
    timeText.text = timeToWait;
  }
  public void FreeKillsPlay()
  {
    play = true;
    GetComponent<AudioSource>().PlayOneShot(clickFX);
    ModeSelectorPanel.SetActive(true);
    // This flag is set before the mode panel is used, so ModeSelectorfunc takes the free-kills
    // branch.
    DataSaving.isFreeKills = true;
    PlayPanel.SetActive(false);
    GameObject.Find("FreeKills").SetActive(false);
    timeText.enabled = false;
    // Restarts the cooldown in PlayerPrefs. currentClickTime is only loaded in Awake, so the new
    // timestamp takes effect the next time this menu's Awake runs.
    PlayerPrefs.SetString("SaveTime", System.DateTime.Now.Ticks.ToString());
    PlayerPrefs.SetInt("HeadShots", 0);
    GetComponent<AudioSource>().PlayOneShot(clickFX);
  }
  public void Play()
  {
    play = true;
    GetComponent<AudioSource>().PlayOneShot(clickFX);
    ModeSelectorPanel.SetActive(true);
    PlayPanel.SetActive(false);
    GameObject.Find("FreeKills").SetActive(false);
    DataSaving.isFreeKills = false;
    timeText.enabled = false;
  }
  public void ModeSelectorfunc(int index)
  {
    // Indices 0, 1 and 2 pair with the forest, amazon and snow progress values in the check below.
    DataSaving.ModeSelectorIndex = index;
    if (DataSaving.isFreeKills)
    {
      // In free-kills mode, indices 0 to 2 become freeKillsMissionActive values 4 to 6 (index 1
      // gives 5), and scene 2 loads at once. Any other index does nothing in this mode.
      if (DataSaving.ModeSelectorIndex == 0 || DataSaving.ModeSelectorIndex == 1 || DataSaving.ModeSelectorIndex == 2)
      {
        DataSaving.freeKillsMissionActive = DataSaving.ModeSelectorIndex + 4;
        DataSaving.isFreeKills = true;
        SceneManager.LoadScene(2);
        return;
      }

     
    }
    else
    {
      DataSaving.isFreeKills = false;
      for (int i = 0; i < Levelbuttons.Length; i++)
      {
        // Button i unlocks when i is at or below the stage's saved progress. With forestLevelData
        // 2, buttons 0, 1 and 2 get the unlocked sprite (index 0). The rest get the locked sprite
        // (index 1), lose their label and cannot be pressed.
        if ((DataSaving.ModeSelectorIndex == 0 && i <= DataSaving.forestLevelData) ||
         (DataSaving.ModeSelectorIndex == 1 && i <= DataSaving.amazonLevelData) ||
          (DataSaving.ModeSelectorIndex == 2 && i <= DataSaving.snowLevelData))
        {
          Levelbuttons[i].GetComponent<Image>().sprite = LockAndUnlockImages[0];
          Levelbuttons[i].GetComponentInChildren<Text>().enabled = true;
          Levelbuttons[i].GetComponent<Button>().interactable = true;
        }
        else
        {
          Levelbuttons[i].GetComponent<Image>().sprite = LockAndUnlockImages[1];
          Levelbuttons[i].GetComponentInChildren<Text>().enabled = false;
          Levelbuttons[i].GetComponent<Button>().interactable = false;
        }
      }

      GetComponent<AudioSource>().PlayOneShot(clickFX);
      LevelPanel.SetActive(true);
      ModeSelectorPanel.SetActive(false);
    }
    

  }


  // when user open the store
  public void OpenStore()
	{
    LoadingScreenScript.store = true;
    SceneManager.LoadScene(2);
    GetComponent<AudioSource>().PlayOneShot(clickFX);
	}
	
  // Back
  public void Back()
	{
    PlayPanel.SetActive(true);
    LevelPanel.SetActive(false);
    GetComponent<AudioSource>().PlayOneShot(backFX);
    // Play and FreeKillsPlay deactivate this button, so it is turned back on through the stored
    // reference.
    if (!freeKillsObj.activeInHierarchy)
    {
      freeKillsObj.SetActive(true);
    }
    timeText.enabled = true;
    
  }

  // Mission 1 
  public void MissionOne()
  {
   SceneManager.LoadScene(2);
	  GetComponent<AudioSource>().PlayOneShot(clickFX);
  }

  public void LevelBtnIndex(int btnIndex)
  {
    // Held in a static DataSaving field so the chosen level outlasts the LoadScene call in
    // MissionOne.
    DataSaving.LevelBtnIndex = btnIndex;
   
  }
  public void ClosePanel()
	{
    NewWeaponPanel.GetComponent<Animator>().SetBool("Open",false);
	}
  public void CloseRankPanel()
  {
    gameRankPanel.SetActive(false);
    GetComponent<AudioSource>().PlayOneShot(backFX);
  }
  

  private bool CanPlayFreeKillsActivate()
	{
    
    // Uses the same elapsed-time math as Update. It returns true once mywait milliseconds have
    // passed since currentClickTime, and it also writes "Ready!" into timeText.
    long elapsedTicks = System.DateTime.Now.Ticks - currentClickTime;

    long miliSec = elapsedTicks / TimeSpan.TicksPerMillisecond;
    float secToWait = (mywait - miliSec) / 1000; // conver into sec.
    if (secToWait <= 0)
    {
     
      timeText.text = "Ready!";
      return true;
    }
    return false;

   
  }

	public void closeAnim()
	{

		for (int i = 0; i < Info_Panels.Length; i++) {
			Info_Panels [i].GetComponent<Animator> ().SetBool ("ClosePopUp", true);
		}
		GetComponent<AudioSource>().PlayOneShot(backFX);
    // Saving show = 1 makes Awake skip the info panels on later loads.
    PlayerPrefs.SetInt("show",1);
		Closebutton.SetActive (false);
		timeText.enabled = true;
		PlayPanel.SetActive (true);
	}
  public void MoodSelectorback()
  {
    ModeSelectorPanel.SetActive(false);
    PlayPanel.SetActive(true);
    // Undoes Play and FreeKillsPlay by restoring the main panel, the free-kills button and the
    // timer. Clearing isFreeKills sends the next mode choice down the level-select path.
    freeKillsObj.SetActive(true);
    timeText.enabled = true;
    DataSaving.isFreeKills = false;
    GetComponent<AudioSource>().PlayOneShot(backFX); 
  }

}
