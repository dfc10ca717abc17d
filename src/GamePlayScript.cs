/*
 * Runs one hunting round. Awake picks the time limit and wave interval from the mode and level.
 * Start loads the target and decoy prefabs and resets the shared flags. Update then spawns animal
 * waves, counts down a minutes-and-seconds clock and shows the clear, fail, pause or score panel.
 * Other scripts steer the round through public static flags such as levelClear, gameOver, pause,
 * gameFailedText, targetNumber and animateObj, which Update polls every frame. UI buttons call
 * GameComplete, Restart, Menu, Resume and openObjPanel, and each of the three scene changes first
 * puts Time.timeScale and the physics step back to normal.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections.Generic;

public class GamePlayScript : MonoBehaviour
{
    public int RandomVal;
    public int demoReachedPoint;

    public GameObject TargetDeer;
    public GameObject obsticles;
    public GameObject DeersLeftPanel;
    public GameObject[] KillsfreeDeers;
    public Transform[] DeerSpawnPoints;
    public GameObject guidePanel;
    public GameObject gameScorePanel;
    public GameObject hurryUpPanel;
    public Image rankImage;
    public Sprite[] rankImageSprites;
    public Text gameCompleteText;
    public Text HighScoretext;
    public Text DeersKillText;
    public Text HeadShotsText;
    /// <summary>
    /// Seconds between spawn waves, set in Awake from the mode and level.
    /// </summary>
    public int maxTimeSpawn;
    public bool targetReached;
    public bool isHurryShow;
    /// <summary>
    /// Static flags are shared with other scripts and keep their values across scene loads, which
    /// is why Awake and Start reset them for every round.
    /// </summary>
    public static bool timerStart;
    public static bool animateObj;
    public static bool scoreBoardActive;
    public static bool timePause;
    /// <summary>
    /// Spawn waves made so far this round, compared with allTargetValue to stop the wave clock.
    /// </summary>
    public static int targetLength;
    public static float bulletLeftTime;
    /// <summary>
    /// Wave limit: 2 in free-kills mode, otherwise the animalsToKill count copied in Start.
    /// </summary>
    public int allTargetValue;
    public int randTarget;
    /// <summary>
    /// Seconds since the last wave, held at 0 once the wave limit is reached.
    /// </summary>
    public float currentTime;
    public float TimeScale;
    public bool missionOver;
    public GameObject GameCompletePanel;
    public GameObject GameOverPanel;
    public GameObject PausePanel;
    public static string gameFailedText;
    private int spawnLenth;
    public Image objectiveImage;
    public Text timerImagetext;
    public Text gameOverTextObj;
    /// <summary>
    /// Whole minutes still to run after the current scondsTime countdown; the round ends when both
    /// are used up.
    /// </summary>
    public float maxMunitsTime;
    public float scondsTime;
    public float combineTime;
    public float fillImage;
    public float finalTime;
    public static int targetNumber;
    public static bool levelClear;
    public static bool gameOver;
    public static bool pause;
    public GUIStyle button;
    public GUIStyle textStyle;
    public GUITexture pauseButtonT;
    public Texture2D blackBG;
    /// <summary>
    /// Set outside this class before the scene starts; Start copies it into targetNumber and
    /// DeersReachdToEndPoint.
    /// </summary>
    public static int animalsToKill;
    public static int DeersReachdToEndPoint;
    public AudioClip runActiveFX;
    public AudioClip levelClearFX;
    public AudioClip gameOverFX;
    public AudioClip clickFX;
    public AudioClip timerTick;
    /// <summary>
    /// Time.maximumDeltaTime as it was at Start, so scene changes can restore it.
    /// </summary>
    private float initialMaxDeltaTime;
    private bool endMusic;
    private bool runActivated;
    private bool unlocked;
    private bool levelClearAD;
    private bool gameOverAD;
    /// <summary>
    /// Each of these three flags lets one interstitial request through per round, so only the first
    /// pause asks for an ad.
    /// </summary>
    private bool gamePauseAD;

    private Animator guidePanelAnim;
    private bool hasReachedTime;
    /// <summary>
    /// Seconds the guide panel has been open; Update closes it at 3.
    /// </summary>
    private float hasReachedTimeVal;

    /// <summary>
    /// Accumulates frame time so the countdown tick plays once per second.
    /// </summary>
    private float tickTimer;


    void Awake()
    {
        Time.timeScale = 1;
        currentTime = 0;
        targetReached = false;
        targetLength = 0;
        // Free-kills mode sets the clock by environment: mode 0, 1 or 2 gives 1, 2 or 3 whole
        // minutes before the final countdown minute, with a wave every 5 seconds.
        if (DataSaving.isFreeKills)
        {
            if (DataSaving.ModeSelectorIndex == 0)
            {
                maxMunitsTime = 1;
            }
            else if (DataSaving.ModeSelectorIndex == 1)
            {
                maxMunitsTime = 2;
            }
            else if (DataSaving.ModeSelectorIndex == 2)
            {
                maxMunitsTime = 3;
            }

            maxTimeSpawn = 5;
            allTargetValue = 2;
            timerImagetext.enabled = false;
            timerStart = false;

            guidePanel.GetComponentInChildren<Text>().text = "HUNT DOWN DEERS AS MUCH AS YOU CAN";
        }
        else if (DataSaving.LevelBtnIndex == 8 || DataSaving.LevelBtnIndex == 9)
        {
            timerImagetext.enabled = false;
            maxTimeSpawn = 4;
            maxMunitsTime = 3;
            timerStart = false;

            guidePanel.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("MissionObjective" + DataSaving.LevelBtnIndex);
        }
        else
        {
                timerImagetext.enabled = false;
                maxTimeSpawn = 3;
                maxMunitsTime = 1;
                timerStart = false;
                guidePanel.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("MissionObjective" + DataSaving.LevelBtnIndex);

        }
        
        // Start and openObjPanel drive this animator to open the guide panel.
        guidePanelAnim = guidePanel.GetComponent<Animator>();

        animateObj = false;

        if (DeersLeftPanel != null)
        {
            DeersLeftPanel.SetActive(false);
        }
    }


    // Use this for initialization
    void Start()
    {
        Cursor.visible = true;
        Screen.lockCursor = false;
        timePause = false;
        Time.timeScale = 1;
        tickTimer = 0;

        scoreBoardActive = false;
        if (hurryUpPanel != null)
        {
            hurryUpPanel.SetActive(false);
        }
        missionOver = false;
        // Each minute of the clock counts down from 59, not 60.
        scondsTime = 59;

        if (GameCompletePanel != null)
        {
            GameCompletePanel.SetActive(false);
        }
        if (GameOverPanel != null)
        {
            GameOverPanel.SetActive(false);
        }
        if (PausePanel != null)
        {
            PausePanel.SetActive(false);
        }

        hasReachedTime = false;
        guidePanelAnim.SetBool("Open", true);
        guidePanelAnim.SetBool("Close", false);
        // Starting at 1.5 instead of 0 makes the first guide panel close after 1.5 seconds; a
        // reopened panel starts from 0 and stays 3 seconds.
        hasReachedTimeVal = 1.5f;
        if (objectiveImage != null)
        {
            objectiveImage.enabled = false;
        }
        bulletLeftTime = 0;
        // Cache the value for later
        initialMaxDeltaTime = Time.maximumDeltaTime;



        combineTime = maxMunitsTime * scondsTime;
        unlocked = false;
        targetNumber = animalsToKill;
        levelClear = false;
        gameOver = false;
        pause = false;
        endMusic = false;
        runActivated = false;
        gameOverAD = false;
        levelClearAD = false;
        gamePauseAD = false;
        RandomVal = 0;
        // Font sizes scale with screen width by integer division: at 1920 pixels wide,
        // 1920*35/1000 gives 67 and 1920*60/1000 gives 115.
        button.fontSize = (Screen.width * 35) / 1000;
        textStyle.fontSize = (Screen.width * 60) / 1000;


        // Any Sound preference other than FALSE, including an unset one, leaves audio on.
        if (PlayerPrefs.GetString("Sound") == "FALSE")
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }


        if (DataSaving.isFreeKills)
        {
            // Free kills spawns one NordicDeer and one BlackBuck per wave from these two slots.
            KillsfreeDeers[0] = (GameObject)Resources.Load("NordicDeer");
            KillsfreeDeers[1] = (GameObject)Resources.Load("BlackBuck");
        }
        else
        {
            // The campaign swaps roles by level: NordicDeer is the target on levels 0, 2, 3, 4, 6,
            // 7 and 8, BlackBuck on 1, 5 and 9, with the other species as decoy; any other index
            // leaves both fields as assigned in the Inspector.
            if (DataSaving.LevelBtnIndex == 0 || DataSaving.LevelBtnIndex == 2 || DataSaving.LevelBtnIndex == 3 || DataSaving.LevelBtnIndex == 4 || DataSaving.LevelBtnIndex == 6 || DataSaving.LevelBtnIndex == 7 || DataSaving.LevelBtnIndex == 8)
            {
                TargetDeer = (GameObject)Resources.Load("NordicDeer");
                obsticles = (GameObject)Resources.Load("BlackBuck");
            }
            if (DataSaving.LevelBtnIndex == 1 || DataSaving.LevelBtnIndex == 5 || DataSaving.LevelBtnIndex == 9)
            {
                TargetDeer = (GameObject)Resources.Load("BlackBuck");
                obsticles = (GameObject)Resources.Load("NordicDeer");
            }

            // One target spawns per wave, so the wave limit equals the number of animals to kill.
            allTargetValue = targetNumber;
        }






        if (gameScorePanel != null)
        {
            gameScorePanel.SetActive(false);
        }
        DeersReachdToEndPoint = animalsToKill;

        timerImagetext.GetComponent<Animator>().enabled = false;

    }

    public void ActivateRun()
    {
        if (!runActivated)
        {
            runActivated = true;
        }
    }

    /// <summary>
    /// Turns off the NavMeshAgent on the referenced prefabs, not on spawned copies, so copies made
    /// later start with the agent off unless spawn code enables it.
    /// </summary>
    void OnDisable()
    {
        KillsfreeDeers[0].GetComponent<NavMeshAgent>().enabled = false;
        KillsfreeDeers[1].GetComponent<NavMeshAgent>().enabled = false;
        if (TargetDeer != null)
        {
            TargetDeer.GetComponent<NavMeshAgent>().enabled = false;
        }
        if (obsticles != null)
        {
            obsticles.GetComponent<NavMeshAgent>().enabled = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        TimeScale = Time.timeScale;
        demoReachedPoint = DeersReachdToEndPoint;

        // The guide panel closes once hasReachedTimeVal reaches 3; closing it also starts the
        // countdown and shows the objective image and timer.
        if (!hasReachedTime)
        {
            hasReachedTimeVal = hasReachedTimeVal + Time.deltaTime;
            if (hasReachedTimeVal >= 3)
            {
                guidePanelAnim.SetBool("Open", false);
                guidePanelAnim.SetBool("Close", true);
                hasReachedTime = true;
                hasReachedTimeVal = 0;
                objectiveImage.enabled = true;
                timerStart = true;
                timerImagetext.enabled = true;
            }
        }


        if (levelClear || gameOver || pause)
        {
            Screen.lockCursor = false;
            Cursor.visible = true;
        }

        // missionOver becomes gameOver and disables the gun as long as targetNumber is not
        // negative.
        if (targetNumber >= 0)
        {
            if (missionOver)
            {
                Gun.allowShoot = false;
                gameOver = true;
            }
        }

        // Each outcome requests an interstitial only once per round, since these flags are reset
        // only in Start.
        if (levelClear && !levelClearAD)
        {
            levelClearAD = true;
            AdsCaller.showInterstitial = true;
        }
        if (gameOver && !gameOverAD)
        {
            AdsCaller.showInterstitial = true;
            gameOverAD = true;
        }
        if (pause && !gamePauseAD)
        {
            AdsCaller.showInterstitial = true;
            gamePauseAD = true;
        }

        if (levelClear)
        {
            if (!unlocked)
            {
                unlocked = true;
            }
        }
        // The background loop is stopped once and a single outcome clip plays: the clear clip for
        // a cleared level or the free-kills scoreboard, the game-over clip for a failure.
        if (gameOver || levelClear || scoreBoardActive)
        {
            if (!endMusic)
            {
                GetComponent<AudioSource>().Stop();
                endMusic = true;

                if (levelClear || scoreBoardActive)
                {
                    GetComponent<AudioSource>().PlayOneShot(levelClearFX);
                }
                else
                {
                    GetComponent<AudioSource>().PlayOneShot(gameOverFX);
                }
            }
        }

        // Free kills spawns a wave only while whole minutes remain, so no new animals appear
        // during the final countdown minute.
        if (DataSaving.isFreeKills)
        {
            if (currentTime >= maxTimeSpawn)
            {
                if (maxMunitsTime > 0)
                {
                    RandomVal = UnityEngine.Random.Range(0, DeerSpawnPoints.Length);
                    randTarget = UnityEngine.Random.Range(0, 1);
                    GameObject go = Instantiate(KillsfreeDeers[0], DeerSpawnPoints[RandomVal].position, DeerSpawnPoints[RandomVal].rotation) as GameObject;
                    go.GetComponent<NavMeshAgent>().enabled = true;
                    RandomVal = UnityEngine.Random.Range(0, DeerSpawnPoints.Length);
                    GameObject go1 = Instantiate(KillsfreeDeers[1], DeerSpawnPoints[RandomVal].position, DeerSpawnPoints[RandomVal].rotation) as GameObject;
                    // In free kills the BlackBuck copy is the one flagged as the target.
                    go1.GetComponent<AnimalBehavior>().thisIsTarget = true;
                    targetLength += 1;
                    currentTime = 0;
                }
            }
        }
        else
        {
            if (currentTime >= maxTimeSpawn && targetLength <= allTargetValue)
            {
                // Target and decoy points are drawn separately; on a clash the target point is
                // redrawn once, which lowers but does not remove the chance that both share a
                // point.
                RandomVal = UnityEngine.Random.Range(0, DeerSpawnPoints.Length);

                int decoyPoint = UnityEngine.Random.Range(0, DeerSpawnPoints.Length);
                if (RandomVal == decoyPoint)
                {
                    RandomVal = UnityEngine.Random.Range(0, DeerSpawnPoints.Length);
                }

                GameObject go = Instantiate(TargetDeer, DeerSpawnPoints[RandomVal].position, DeerSpawnPoints[RandomVal].rotation) as GameObject;
                go.GetComponent<AnimalBehavior>().thisIsTarget = true;
                go.GetComponent<NavMeshAgent>().enabled = true;

                GameObject go1 = Instantiate(obsticles, DeerSpawnPoints[decoyPoint].position, DeerSpawnPoints[decoyPoint].rotation) as GameObject;
                go1.GetComponent<AnimalBehavior>().thisIsTarget = false;
                go1.GetComponent<NavMeshAgent>().enabled = true;

                // Trace with allTargetValue 3 and maxTimeSpawn 3: waves come at about 3, 6 and 9
                // seconds, and at targetLength 3 the clock below is pinned to 0, so the <= test
                // never lets a fourth wave through.
                targetLength += 1;
                currentTime = 0;
            }
        }

        if (!targetReached)
        {
            // timePause halts the wave clock without touching Time.timeScale.
            if (!timePause)
            {
                currentTime += Time.deltaTime;
            }
        }

        if (targetLength >= allTargetValue)
        {
            targetReached = true;
            currentTime = 0;
        }
        else
        {
            targetReached = false;
        }


        // Outcomes are checked in priority order, clear before fail before pause, and rerun every
        // frame because Update keeps running at time scale 0.
        if (levelClear == true)
        {

            GameCompleteMethod();
        }
        else if (gameOver == true)
        {
            GameOverPanel.SetActive(true);
            gameOverTextObj.text = gameFailedText;
        }
        else if (pause == true)
        {
            // The pause panel is inactive only on the first paused frame, so the click plays once.
            if (!PausePanel.activeSelf)
                GetComponent<AudioSource>().PlayOneShot(clickFX);
            GamePaused();
        }

        // The free-kills scoreboard freezes time and disables the gun on every frame it is active.
        if (scoreBoardActive)
        {
            gameScorePanel.SetActive(true);
            Gun.allowShoot = false;


            Time.timeScale = 0;
        }

        // scondsTime drains with scaled time, so pause and the scoreboard freeze it.
        if (timerStart)
        {
            scondsTime -= Time.deltaTime;
            // Once no whole minutes remain, the last minute shows the hurry panel and, in its
            // final 10 seconds, animates the timer and ticks each second.
            if (maxMunitsTime <= 0)
            {
                if (!isHurryShow)
                {
                    hurryUpPanel.SetActive(true);
                    isHurryShow = true;
                }

                // The text reads minutes, a space and dot, then rounded seconds, for example 1
                // .42, or 0 .7 with seven seconds left.
                timerImagetext.text = "0 ." + Mathf.RoundToInt(scondsTime);
                if (scondsTime <= 10)
                {
                    timerImagetext.GetComponent<Animator>().enabled = true;

                    timerSound();
                }
            }
            else
                timerImagetext.text = maxMunitsTime + " ." + Mathf.RoundToInt(scondsTime);
            // Each time the seconds run out a minute is used and the seconds restart at 59; with
            // maxMunitsTime 1 the display runs from 1 .59 down, then from 0 .59 down, and the
            // round ends after about 118 seconds.
            if (scondsTime <= 0)
            {
                if (maxMunitsTime <= 0 && scondsTime <= 0)
                {
                    // The campaign fails on timeout, while free kills ends with the scoreboard
                    // showing the stored head shots, targetNumber as the kill count and the stored
                    // high score.
                    if (!DataSaving.isFreeKills)
                    {
                        gameFailedText = "YOU RAN OUT OF TIME !";
                        missionOver = true;
                        timerStart = false;                        
                    }
                    else
                    {
                        scoreBoardActive = true;
                        HeadShotsText.text = PlayerPrefs.GetInt("HeadShots").ToString();
                        DeersKillText.text = targetNumber.ToString();
                        HighScoretext.text = PlayerPrefs.GetInt("HighScore").ToString();
                        Time.timeScale = 0;
                    }
                }
                // This also runs on the final timeout, leaving maxMunitsTime at -1 so the
                // last-minute branch stays in force.
                maxMunitsTime -= 1;
                scondsTime = 59;
            }
        }
        // The coroutine clears animateObj before its first wait, so one raise of the flag starts
        // one coroutine.
        if (animateObj)
        {
            StartCoroutine(AnimateStop(bulletLeftTime));

        }

    }

    /// <summary>
    /// Waits the given delay in scaled time, shows the remaining target count for one second, then
    /// hides the panel.
    /// </summary>
    IEnumerator AnimateStop(float time)
    {
        animateObj = false;
        yield return new WaitForSeconds(time);
        DeersLeftPanel.SetActive(true);
        DeersLeftPanel.GetComponentInChildren<Text>().text = targetNumber.ToString() + " Left";
        yield return new WaitForSeconds(1);
        DeersLeftPanel.SetActive(false);
    }

    /// <summary>
    /// Called every frame of the last 10 seconds; it adds the frame time and plays a tick each time
    /// a full second has built up.
    /// </summary>
    void timerSound()
    {
        tickTimer = tickTimer + Time.deltaTime;
        if (tickTimer >= 1)
        {
            GetComponent<AudioSource>().PlayOneShot(timerTick);
            tickTimer = 0;
        }
    }
    /// <summary>
    /// Restores normal time and a 0.02-second physics step at scale 1, records progress for the
    /// current environment, then reloads the gameplay scene with the next level index.
    /// </summary>
    public void GameComplete()
    {
        GetComponent<AudioSource>().PlayOneShot(clickFX);
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;


        if (DataSaving.ModeSelectorIndex == 0)
        {

            // Progress is saved, with DataSaving's copy kept in step for a chained next level, only
            // when the cleared level is the furthest one unlocked.
            // Replaying an earlier level does not advance the stored value.
            if (DataSaving.LevelBtnIndex >= DataSaving.forestLevelData)
            {
                PlayerPrefs.SetInt("forestLevelData", ++DataSaving.forestLevelData);
            }

            DataSaving.LevelBtnIndex += 1;

            SceneManager.LoadScene(2);
        }

        // The second and third environments follow the same save rule under their own keys.
        if (DataSaving.ModeSelectorIndex == 1)
        {

            if (DataSaving.LevelBtnIndex >= DataSaving.amazonLevelData)
            {
                PlayerPrefs.SetInt("amazonLevelData", ++DataSaving.amazonLevelData);
            }
            DataSaving.LevelBtnIndex += 1;

            SceneManager.LoadScene(2);
        }

        if (DataSaving.ModeSelectorIndex == 2)
        {

            if (DataSaving.LevelBtnIndex >= DataSaving.snowLevelData)
            {
                PlayerPrefs.SetInt("snowLevelData", ++DataSaving.snowLevelData);
            }
            DataSaving.LevelBtnIndex += 1;

            SceneManager.LoadScene(2);
        }


        // LoadScene takes effect after this frame, so this line still runs.
        levelClear = false;


    }

    /// <summary>
    /// Leaving for the menu also turns free-kills mode off, so the next round is a campaign level
    /// unless the mode is set again.
    /// </summary>
    public void Menu()
    {
        Time.timeScale = 1;

        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
        levelClear = false;
        GetComponent<AudioSource>().PlayOneShot(clickFX);
        DataSaving.isFreeKills = false;
        Gun.allowShoot = false;
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Reloads the gameplay scene without changing the level index, so the same level plays again.
    /// </summary>
    public void Restart()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;
        levelClear = false;

        SceneManager.LoadScene(2);
        GetComponent<AudioSource>().PlayOneShot(clickFX);
    }

    /// <summary>
    /// Update calls this every frame while pause is set; repeating it changes nothing further.
    /// </summary>
    public void GamePaused()
    {
        PausePanel.SetActive(true);
        Gun.allowShoot = false;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Clearing pause is what stops Update from calling GamePaused again on the next frame.
    /// </summary>
    public void Resume()
    {
        PausePanel.SetActive(false);
        Gun.allowShoot = true;
        Time.timeScale = 1;
        pause = false;
        GetComponent<AudioSource>().PlayOneShot(clickFX);
    }
    /// <summary>
    /// Reopens the guide panel, which Update closes 3 seconds later because hasReachedTimeVal was
    /// left at 0; the countdown keeps running because timerStart stays set.
    /// </summary>
    public void openObjPanel()
    {
        hasReachedTime = false;
        guidePanelAnim.SetBool("Open", true);
        guidePanelAnim.SetBool("Close", false);
        objectiveImage.enabled = false;
        GetComponent<AudioSource>().PlayOneShot(clickFX);
    }


    /// <summary>
    /// Runs every frame while levelClear is set; stored XP picks the rank sprite: below 0.33 uses
    /// index 3, 0.33 up to 0.6 index 0, 0.6 up to 1 index 1, and 1 or more index 2, so 0.5 XP shows
    /// sprite 0.
    /// </summary>
    void GameCompleteMethod()
    {
        GameCompletePanel.SetActive(true);
        if (PlayerPrefs.GetFloat("XP_Points") >= 0.33f && PlayerPrefs.GetFloat("XP_Points") < 0.6f)
        {
            rankImage.sprite = rankImageSprites[0];
        }
        else if (PlayerPrefs.GetFloat("XP_Points") >= 0.6f && PlayerPrefs.GetFloat("XP_Points") < 1)
        {
            rankImage.sprite = rankImageSprites[1];
        }
        else if (PlayerPrefs.GetFloat("XP_Points") >= 1)
        {
            rankImage.sprite = rankImageSprites[2];
        }
        else
        {
            rankImage.sprite = rankImageSprites[3];
        }

        gameCompleteText.text = 100.ToString();
    }
}
