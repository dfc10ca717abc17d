using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenScript : MonoBehaviour
{
    public LoadLevelAsync LoadLevelAsync;

    //common random var for game purposes
    public int randomObjective;

    //Styles for GUis
    public GUIStyle missionObjective, button;

    //state flags
    public static bool store, isBackToMenu;

    //UI paramters
    public GameObject loadingText, objectivesText;

    //guns shown on the loading screen
    public GameObject[] guns;

    private bool load;

    private bool loadStarted;

    private bool startTimer;
    //Guns are swittched based on the index here
    private int gunIndex;
    
    //timer for loading waiting time
    private float timer;

    private void Awake()
    {
        // The objective text comes from a saved string with the level button index appended to the
        // key, for example "MissionObjective3".
        if (store == false && isBackToMenu == false && !DataSaving.isFreeKills)
        {
            objectivesText.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("MissionObjective" + DataSaving.LevelBtnIndex);
        }
        else if(DataSaving.isFreeKills)
        {
            objectivesText.GetComponentInChildren<Text>().text = "HUNT DOWN THE DEERS AS MUCH AS YOU CAN";
        }
        else if(store == true)
        {
            objectivesText.SetActive(false);
        }

        // Going back to the menu ignores the gun and mission flow and loads scene 1 straight away.
        if (isBackToMenu == true)
        {
            BackToMainMenu();
        }
    }

    void Start()
    {
        Time.timeScale = 1;

        button.fontSize = Screen.width * 20 / 1000;
        gunIndex = 0;

        timer = 0;
        load = false;
        loadStarted = false;
        startTimer = false;

        if (Application.loadedLevel == 1)
        {
            // On scene 1 the plain key without an index is cleared, and the indexed objective keys
            // are left as they are.
            PlayerPrefs.SetString("MissionObjective", string.Empty);
        }
        missionObjective.fontSize = Screen.width * 40 / 1000;

        //on levels 9 to 15 and from 17 on, the required gun is shown unless the player already has it
        if (Application.loadedLevel >= 9 && Application.loadedLevel <= 15)
        {
            // Gun 2 also covers levels 9 to 15, so only a player with neither gun 1 nor gun 2 is
            // shown gun 1 and held on this screen.
            if (PlayerPrefs.GetInt("Gun") == 1 || PlayerPrefs.GetInt("Gun") == 2)
            {
                // With load left false, Update never starts the timer, so a level that shows a gun
                // stays on this screen until load is set elsewhere.
                load = true;
                
            }
            else
            {
                guns[1].SetActive(true);

                gunIndex = 1;
            }
        }
        else if(Application.loadedLevel >= 17)
        {
            if (PlayerPrefs.GetInt("Gun") == 2)
            {
                load = true;
            }
            else
            {
                guns[2].SetActive(true);

                gunIndex = 2;
            }
        }
        else
        {
            load = true;
        }
    }

    //loading load screen till the next level loads
    void Update()
    {
        // loadStarted makes the setup run once, hiding every gun and starting the wait.
        if (load == true && loadStarted == false)
        {
            loadStarted = true;
            loadingText.SetActive(true);
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }
            startTimer = true;
        }
        if (startTimer)
        {
            timer += Time.deltaTime;
            // The loading text is shown for at least one second before the next scene is
            // requested, and startTimer is cleared so the request is made only once.
            if (timer >= 1)
            {
                
                if (store)
                {
                    OpenStore();
                }
                else if(DataSaving.isFreeKills)
                {
                    // Free kills has no kill target, so the count is set to 0.
                    GamePlayScript.animalsToKill = 0;
                    this.LoadLevelAsync.LoadLevelAsyncFunc(DataSaving.freeKillsMissionActive);
                }
                else
                    LoadNext();
                startTimer = false;
            }
        }
    }
    

    //load the next screen
    void LoadNext()
    {
        //checks for the missions assigned and loads the required mission

        if (DataSaving.ModeSelectorIndex == 0)
        {
            //count the number of animals depending on the missions
            if(DataSaving.LevelBtnIndex == 0 || DataSaving.LevelBtnIndex == 1 || DataSaving.LevelBtnIndex == 2)
                GamePlayScript.animalsToKill = 1;
            if (DataSaving.LevelBtnIndex == 3)
            {
                GamePlayScript.animalsToKill =5;
            }
            if (DataSaving.LevelBtnIndex == 4 || DataSaving.LevelBtnIndex == 5 || DataSaving.LevelBtnIndex == 6 || DataSaving.LevelBtnIndex == 7)
            {
                GamePlayScript.animalsToKill = 2;
            }
            if (DataSaving.LevelBtnIndex == 8 || DataSaving.LevelBtnIndex == 9)
            {
                GamePlayScript.animalsToKill = 10;
            }
                this.LoadLevelAsync.LoadLevelAsyncFunc(4);
        }
        //checks for the missions assigned and loads the required mission
        if (DataSaving.ModeSelectorIndex == 1)
        {
            //count the number of animals depending on the missions
            if (DataSaving.LevelBtnIndex == 0 || DataSaving.LevelBtnIndex == 1 || DataSaving.LevelBtnIndex == 2)
                GamePlayScript.animalsToKill = 1;
            if (DataSaving.LevelBtnIndex == 3)
            {
                GamePlayScript.animalsToKill = 5;
            }
            if (DataSaving.LevelBtnIndex == 4 || DataSaving.LevelBtnIndex == 5 || DataSaving.LevelBtnIndex == 6 || DataSaving.LevelBtnIndex == 7)
            {
                GamePlayScript.animalsToKill = 2;
            }
            if (DataSaving.LevelBtnIndex == 8 || DataSaving.LevelBtnIndex == 9)
            {
                GamePlayScript.animalsToKill = 10;
            }
            this.LoadLevelAsync.LoadLevelAsyncFunc(5);
        }
        //checks for the missions assigned and loads the required mission
        if (DataSaving.ModeSelectorIndex == 2)
        {
            //count the number of animals depending on the missions
            if (DataSaving.LevelBtnIndex == 0 || DataSaving.LevelBtnIndex == 1 || DataSaving.LevelBtnIndex == 2)
                GamePlayScript.animalsToKill = 1;
            if (DataSaving.LevelBtnIndex == 3)
            {
                GamePlayScript.animalsToKill = 5;
            }
            if (DataSaving.LevelBtnIndex == 4 || DataSaving.LevelBtnIndex == 5 || DataSaving.LevelBtnIndex == 6 || DataSaving.LevelBtnIndex == 7)
            {
                GamePlayScript.animalsToKill = 2;
            }
            if (DataSaving.LevelBtnIndex == 8 || DataSaving.LevelBtnIndex == 9)
            {
                GamePlayScript.animalsToKill = 10;
            }
            this.LoadLevelAsync.LoadLevelAsyncFunc(6);
        }
    }

    void OpenStore()
    {
        this.LoadLevelAsync.LoadLevelAsyncFunc(3);
        // The flags are cleared so the next visit to this screen does not open the store again.
        store = false;
        load = false;
    }

    void BackToMainMenu()
    {
        objectivesText.SetActive(false);
        isBackToMenu = false;
        load = false;
        // Switched off so Start and Update never ask for a mission or the store as well.
        enabled = false;
        this.LoadLevelAsync.LoadLevelAsyncFunc(1);
    }
}
