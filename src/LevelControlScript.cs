using System.Collections.Generic;
using UnityEngine;

//Holds the deer setup of the level
//Also includes all the timers and what not
public class LevelControlScript : MonoBehaviour
{
    //List of deer
    public GameObject[] deer;
    //List of Deer Spawn point
    public GameObject[] deerSpawnPoint;
    //List of walk points
    public GameObject[] walkPoints;
    //List of left run points
    public GameObject[] runPointsLeft;
    //List of right run points
    public GameObject[] runPointsRight;

    public GameObject[] shotTextPoints;

    public GameObject canvas;

    //Timer Style
    public GUIStyle timerStyle;

    //time left in the level
    public float levelTime;

    //Time gap of the instantiation timer
    public float instantiationGapTime = 4;

    //flag to check that only one [DEER SHAWNPOINT] is present in the scene
    public bool IsoneSpawnPoint;

    //flags to check if headshot or bodyshot is enabled or not
    public bool headShots=true, bodyShots=true;

    float timer;

    //Setup
    void Start()
    {
        //timer style fontSize
        timerStyle.fontSize = Screen.width * 30 / 1000;

        // Starting at the full gap makes the instantiation timer fire on the first frame shooting
        // is allowed.
        timer = instantiationGapTime;

    }

    // Update is called once per frame
    void Update()
    {
        //if the deer shootting has started this code runs
        if (Gun.allowShoot)
        {
            timer += Time.deltaTime;
            if(timer >= instantiationGapTime)
            {
                timer = 0;
            }
        }

        //if the deer shootting has started this code runs
        if (Gun.allowShoot && !GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver)
        {
            //decrease time
            levelTime -= Time.deltaTime;
        }
        //Game over if time is out
        if (levelTime <= 0)
        {
            levelTime = 0;
            if(!GamePlayScript.gameOver)
                GamePlayScript.gameOver = true;
        }
    }


    //Draws time on the screen
    void OnGUI()
    {
        //show timer on screen
        if (Gun.allowShoot && !GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver)
            GUI.Label(new Rect(Screen.width * 0.49f, Screen.height * 0.09f, Screen.width * 0.3f, Screen.height * 0.1f), string.Empty + Mathf.FloorToInt(levelTime), timerStyle);
    }
}
