/*
 * Plays the forest hunts from the main menu. Menu boots with the prefs of a returning player;
 * Story and FreeKill click through to a level and wait for it to load. ShootAt steadies the aim,
 * leads a walking deer and fires at its head or body. The tests then read deer state numbers, the
 * hit popup, panel animator flags, timer text, prefs and the show printout, with waits sized to
 * the hunt's timings.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using static Harness;

// J8-J14: the story and free-kill hunts, their end, pause, escape, level timer and interstitials;
// then the rules under them: GotHit's hit parts and scores, waves, the clock, strafing.
public class HuntTests
{
    // A later launch (info panels seen); the free-kill clock stamped now, or a day ago (ready).
    static void Menu(bool freeReady, Action prefs = null)
    {
        // Boot runs this after its reset and before the scene starts; SaveTime holds DateTime
        // ticks as text, set a day back when the free-kill clock should be ready.
        Boot("MainMenu", () =>
        {
            PlayerPrefs.SetInt("show", 1);
            PlayerPrefs.SetString("SaveTime", (freeReady ? DateTime.Now.AddDays(-1) : DateTime.Now).Ticks.ToString());
            if (prefs != null) prefs();
        });
        // A tenth of a second lets the menu run its first frames before any click.
        Run("wait 0.1");
    }

    /// <summary>
    /// Play, Forest and the level button, then 1.5 s for the forest scene to load and spawn.
    /// </summary>
    static void Story(string level, Action prefs = null) { Menu(false, prefs); Run("click Play", "click Forest", "click " + level, "wait 1.5"); }

    static void FreeKill(Action prefs = null) { Menu(true, prefs); Run("click FreeKills", "click Forest", "wait 1.5"); }

    // Holds the breath (a frame later no sway is left), aims where the deer will be when the shot
    // goes off (drag and tap take 15 frames), fires, and lets the bullet start.
    static void ShootAt(GameObject deer, bool head)
    {
        Run(SteadyAim, "wait 0.05");
        NavMeshAgent walk = deer.GetComponent<NavMeshAgent>();
        // Lead only for an enabled agent moving on a path: the straight line to its destination,
        // scaled to speed × 0.25 s (15 frames at 60 a second); e.g. speed 4 aims 1 unit ahead. A
        // stopped or pathless deer gets no lead.
        Vector3 ahead = walk.enabled && walk.hasPath && !walk.isStopped ? (walk.destination - deer.transform.position).normalized * walk.speed * 0.25f : Vector3.zero;
        Run(AimAt((head ? HeadOf(deer) : BodyOf(deer)) + ahead), Shoot, "wait 0.05");
    }

    /// <summary>
    /// Gives "parent:text", such as "Canvas:Head Shot", or null while no popup clone exists.
    /// </summary>
    static string Popup() { GameObject p = GameObject.Find("ShotTextPopup(Clone)"); return p == null ? null : p.transform.parent.name + ":" + p.GetComponent<Text>().text; }

    /// <summary>
    /// Reads the first Text on the object or any child, so a panel is checked by the label inside
    /// it.
    /// </summary>
    static string Inner(string name) { return GameObject.Find(name).GetComponentInChildren<Text>().text; }

    static int Animals() { return GameObject.FindGameObjectsWithTag("Animal").Length; }

    static AnimalBehavior A(GameObject deer) { return deer.GetComponent<AnimalBehavior>(); }

    static bool Open(string panel) { return Get<Animator>(panel).GetBool("Open"); }

    static float PlayerX() { return GameObject.Find("Player").transform.position.x; }

    [Fact]
    public void J8_StoryHuntOpensWithTheObjectiveThenAHeadShotKillsTheWalkingTarget()
    {
        Story("Level1");
        Assert.StartsWith("scene 4 Forest", Show());
        Assert.Equal("HUNT DOWN THE RARE BROWN DEER", Inner("ObjectivePanel"));
        Assert.True(Open("ObjectivePanel"));
        // For the first 3 s the objective panel is open and shooting is off; afterwards the panel
        // closes and the gun is allowed.
        Assert.False(Gun.allowShoot);
        Run("wait 3");
        Assert.False(Open("ObjectivePanel"));
        Assert.True(Gun.allowShoot);
        GameObject target = Deer(true), decoy = Deer(false);
        Assert.Equal(2, Animals());
        Assert.Equal("NordicDeer(Clone)", target.name);
        Assert.Equal("BlackBuck(Clone)", decoy.name);
        Assert.Equal(0, A(target).state);
        // The target holds state 0 at first; 3.5 s later it is at state 1 and off its spawn at
        // (15,0,50).
        Run("wait 3.5");
        Assert.Equal(1, A(target).state);
        Assert.NotEqual(new Vector3(15, 0, 50), target.transform.position);
        ShootAt(target, true);
        // Just after the shot, time runs at half speed or slower while the bullet flies, and the
        // decoy has already reacted (state 2).
        Assert.InRange(Time.timeScale, 0f, 0.5f);
        Assert.True(Active("Bullet(Clone)"));
        Assert.Equal(2, A(decoy).state);
        Run("wait 2");
        // Two seconds on, the head-shot popup is on the canvas, blood is within 2 units of the
        // head, health is 0 and the state is 5; 1.2 s later the decoy is at 3 and the popup is
        // gone.
        Assert.Equal("Canvas:Head Shot", Popup());
        Assert.InRange(Vector3.Distance(GameObject.Find("BloodEffect(Clone)").transform.position, HeadOf(target)), 0f, 2f);
        Assert.Equal(0, A(target).health);
        Assert.Equal(5, A(target).state);
        Run("wait 1.2");
        Assert.Equal(3, A(decoy).state);
        Assert.Null(Popup());
    }

    // Level 1 cleared, Next chains into level 2, cleared, Next: the menu opens level 3.
    [Fact]
    public void J9_ClearingTwoChainedLevelsUnlocksTheThirdInTheMenu()
    {
        Story("Level1");
        Run("wait 3.5");
        ShootAt(Deer(true), true);
        Run("wait 4");
        Assert.True(Active("CompletePanel"));
        Assert.Equal("NoRank", Get<Image>("RankImage").sprite.name);
        Run("click Next", "wait 1.5");
        Assert.StartsWith("scene 4 Forest", Show());
        Assert.Equal("HUNT DOWN THE BLACK BUCK", Inner("ObjectivePanel"));
        // forestLevelData counts cleared story levels: 1 after level 1, 2 after level 2, so Level3
        // opens and Level4 stays locked.
        Assert.Equal(1, PlayerPrefs.GetInt("forestLevelData"));
        Run("wait 3.5");
        Assert.Equal("BlackBuck(Clone)", Deer(true).name);
        // A body shot is enough to clear level 2.
        ShootAt(Deer(true), false);
        Run("wait 4");
        Assert.True(Active("CompletePanel"));
        Run("click Next", "wait 1.5");
        Assert.Equal("HUNT DOWN 1 DEER WITH TORSO SHOT", Inner("ObjectivePanel"));
        Run("click PauseButton", "click PauseMenu", "click Play", "click Forest");
        Assert.Equal(2, PlayerPrefs.GetInt("forestLevelData"));
        Assert.True(Get<Button>("Level3").interactable);
        Assert.False(Get<Button>("Level4").interactable);
    }

    [Fact]
    public void J10_PauseFreezesTheHuntResumeRestoresItAndTheObjectiveReopens()
    {
        Story("Level1");
        Run("wait 3.5", "show", "click PauseButton");
        string timer = Text("Timer");
        Vector3 at = Deer(true).transform.position;
        // While paused, a Shoot tap only plays Click; the newline makes Click the only sound on
        // that line, and no bullet appears.
        Assert.Contains("sounds: Click\n", Run("wait 2", Shoot, "show"));
        Assert.True(Active("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Gun.allowShoot);
        Assert.False(Active("Bullet(Clone)"));
        // Timer text and deer position must match their values at pause time, so both are frozen.
        Assert.Equal(timer, Text("Timer"));
        Assert.Equal(at, Deer(true).transform.position);
        Run("click Resume", "wait 1");
        Assert.False(Active("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Gun.allowShoot);
        Assert.NotEqual(timer, Text("Timer"));
        // ObjectiveButton reopens the panel and hides its own image; the panel is still open at
        // 2.9 s, shut by 3.1 s, and the image is back.
        Run("click ObjectiveButton");
        Assert.True(Open("ObjectivePanel"));
        Assert.False(Get<Image>("ObjectiveButton").enabled);
        Run("wait 2.9");
        Assert.True(Open("ObjectivePanel"));
        Run("wait 0.2");
        Assert.False(Open("ObjectivePanel"));
        Assert.True(Get<Image>("ObjectiveButton").enabled);
    }

    [Fact]
    public void J11_AMissAlarmsTheDeerThatFleeToARunPointAndLeave()
    {
        Story("Level1");
        Run("wait 3.5");
        GameObject target = Deer(true), decoy = Deer(false);
        // Aims well above the deer so the shot misses; the target is alarmed (2) within 0.3 s and
        // fleeing (3) by 1 s.
        Run(SteadyAim, AimAt(new Vector3(0, 40, 50)), Shoot, "wait 0.3");
        Assert.Equal(2, A(target).state);
        Run("wait 0.7");
        Assert.Equal(3, A(target).state);
        // The exit is the run point picked by runIndex; one second of fleeing shortens the
        // distance by 5.5 to 6.5, about 6 units a second.
        Vector3 exit = A(target).runningPoints[A(target).runIndex].transform.position;
        float far = Vector3.Distance(target.transform.position, exit);
        Run("wait 1");
        Assert.InRange(Vector3.Distance(target.transform.position, exit), far - 6.5f, far - 5.5f);
        // Sixteen seconds later both deer have left and are destroyed, with no end panel and the
        // gun still usable.
        Run("wait 16");
        Assert.True(target == null);
        Assert.True(decoy == null);
        Assert.False(Active("GameOverPanel") || Active("CompletePanel"));
        Assert.True(Gun.allowShoot);
    }

    [Fact]
    public void J12_FreeKillHuntCountsKillsAndShowsTheScoreboardWhenTheClockEnds()
    {
        // HeadShots 7 and HighScore 30 are stored beforehand; starting free kill resets HeadShots
        // to 0.
        FreeKill(() => { PlayerPrefs.SetInt("HeadShots", 7); PlayerPrefs.SetInt("HighScore", 30); });
        Assert.Equal("HUNT DOWN DEERS AS MUCH AS YOU CAN", Inner("ObjectivePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("HeadShots"));
        Run("wait 5.5");
        Assert.Equal(2, Animals());
        Assert.Equal("BlackBuck(Clone)", Deer(true).name);
        // A decoy kill does not end the hunt; the scoreboard waits for the clock, which the 124 s
        // wait runs out.
        ShootAt(Deer(false), true);
        Run("wait 4");
        Assert.False(Active("ScorePanel"));
        ShootAt(Deer(true), true);
        Run("wait 124");
        Assert.True(Active("ScorePanel"));
        Assert.Equal("2", Text("Kills"));
        Assert.Equal("2", Text("HeadShots"));
        // High score 60 is the decoy's 10 plus the target's 50, replacing the stored 30; time
        // stays stopped on the scoreboard.
        Assert.Equal("60", Text("HighScore"));
        Assert.Equal(60, PlayerPrefs.GetInt("GrandScore"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void J13_LevelTimerIsDrawnWhileShootingAndEndsTheGameAtZero()
    {
        Story("Level1");
        // No timer label is drawn before shooting is allowed; 3 s in it reads 238 at rect 941,97
        // 576x108.
        Assert.DoesNotContain("gui label", Show());
        Run("wait 3");
        Assert.Contains("gui label (941,97 576x108) 238\n", Show());
        // Cutting levelTime to 2.5 leaves about 1.5 after one second, drawn as 1; 1.6 s more
        // passes zero, the label goes, GameOver sounds and levelTime is held at 0.
        Get<LevelControlScript>("LevelControl").levelTime = 2.5f;
        Assert.Contains("gui label (941,97 576x108) 1\n", Run("wait 1", "show"));
        string shown = Run("wait 1.6", "show");
        Assert.DoesNotContain("gui label", shown);
        Assert.Contains("sounds: GameOver", shown);
        Assert.True(Active("GameOverPanel"));
        Assert.Equal(0f, Get<LevelControlScript>("LevelControl").levelTime);
    }

    [Fact]
    public void J14_AWinALossAndAPauseEachAskForOneInterstitial()
    {
        Story("Level1");
        Assert.Contains("ads: 0", Run("wait 3.5", "show"));
        Assert.Contains("ads: 1", Run("click PauseButton", "wait 1", "click Resume", "click PauseButton", "show"));
        Assert.Contains("ads: 0", Run("click Resume", "click PauseButton", "wait 1", "show"));
        Run("click Resume");
        // levelTime 0.5 makes the next second end the game, the loss whose ad request the
        // following show reports; Restart and 5 s bring a new hunt for the win.
        Get<LevelControlScript>("LevelControl").levelTime = 0.5f;
        Assert.Contains("ads: 1", Run("wait 1", "show"));
        Assert.Contains("ads: 0", Run("wait 1", "show"));
        Run("click Restart", "wait 5");
        ShootAt(Deer(true), true);
        Assert.Contains("ads: 1", Run("wait 4", "show"));
        Assert.True(Active("CompletePanel"));
    }

    // A story decoy counts down the level too and scores 10, a target 50; a running deer dies in
    // its tracks; story kills leave the high score alone; "N Left" after a hit.
    [Fact]
    public void GotHit_StoryCountsDecoysAndTargetsDownAndScoresTenOrFifty()
    {
        // forestLevelData 4 marks four levels cleared, so the Level5 button can be clicked.
        Story("Level5", () => PlayerPrefs.SetInt("forestLevelData", 4));
        Assert.Equal("HUNT DOWN ANY TWO NORDIC DEER", Inner("ObjectivePanel"));
        Run("wait 6.5");
        // 6.5 s in, a decoy body shot scores 10, shows Body Shot and counts targetNumber to 1; "1
        // Left" appears two seconds later and is gone a second after that.
        ShootAt(Deer(false), false);
        Run("wait 2");
        Assert.Equal("Canvas:Body Shot", Popup());
        Assert.Equal(10, PlayerPrefs.GetInt("GrandScore"));
        Assert.Equal(1, GamePlayScript.targetNumber);
        Run("wait 2");
        Assert.Equal("1 Left", Inner("DeersLeft"));
        Run("wait 1");
        Assert.False(Active("DeersLeft"));
        GameObject target = Deer(true);
        // The target has fled (3) by now and dies in its tracks; 10 + 50 makes GrandScore 60 and
        // HeadShots 1, while story kills leave HighScore at 0.
        Assert.Equal(3, A(target).state);
        ShootAt(target, true);
        Run("wait 4");
        Assert.Equal(7, A(target).state);
        Assert.Equal(60, PlayerPrefs.GetInt("GrandScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("HeadShots"));
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        Assert.True(Active("CompletePanel"));
    }

    // Free kill: a decoy scores 10 into the session score and so the high score, a target 50 into
    // both; every kill counts up and the hunt goes on.
    [Fact]
    public void GotHit_FreeKillCountsEveryKillAndScoresTargetsFifty()
    {
        FreeKill();
        Run("wait 5.5");
        ShootAt(Deer(false), false);
        Run("wait 4");
        // Unlike the story, free kill adds each score to HighScore as well: 10, then 60.
        Assert.Equal(10, PlayerPrefs.GetInt("GrandScore"));
        Assert.Equal(10, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, GamePlayScript.targetNumber);
        Run("wait 2");
        ShootAt(Deer(true), true);
        Run("wait 4");
        Assert.Equal(60, PlayerPrefs.GetInt("GrandScore"));
        Assert.Equal(60, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(2, GamePlayScript.targetNumber);
        Assert.False(Active("CompletePanel") || Active("GameOverPanel"));
        Assert.True(Gun.allowShoot);
    }

    [Fact]
    public void GotHit_AHurtDeerCriesAndFleesAndTheLevelGoesOn()
    {
        Story("Level1");
        Run("wait 3");
        // Damage 60 leaves the target's health at 40 after the body shot, so it survives, cries
        // within 3 s and flees (3) while the level goes on.
        Get<Gun>("Gun0").damage = 60;
        GameObject target = Deer(true);
        ShootAt(target, false);
        Run("wait 2");
        Assert.Equal("Canvas:Body Shot", Popup());
        Assert.Equal(40, A(target).health);
        Assert.Equal(1, GamePlayScript.targetNumber);
        Assert.Equal(1, GamePlayScript.targetLength);
        Assert.Contains("DeerCry", Run("wait 3", "show"));
        Assert.Equal(3, A(target).state);
        Assert.False(Active("CompletePanel") || Active("GameOverPanel"));
        Assert.True(Gun.allowShoot);
    }

    [Fact]
    public void Waves_APairPerWaveUpToTheLevelsCount()
    {
        Story("Level1");
        // Level 1 has no more than 2 deer over 20 s; free kill has 2 at 5.5 s, 4 five seconds
        // later, and no more after that.
        Run("wait 20");
        Assert.Equal(2, Animals());
        FreeKill();
        Run("wait 5.5");
        Assert.Equal(2, Animals());
        Run("wait 5");
        Assert.Equal(4, Animals());
        Run("wait 10");
        Assert.Equal(4, Animals());
    }

    [Fact]
    public void Clock_CountsTheMinuteThenHurriesUpTicksAndRunsOut()
    {
        Story("Level1");
        Run("wait 1.2");
        // The timer reads minutes, " .", then unpadded seconds: 1 .59 after 1.2 s and 1 .1 after
        // 58 s more; HurryUp shows once minutes reach 0.
        Assert.Equal("1 .59", Text("Timer"));
        Run("wait 58");
        Assert.Equal("1 .1", Text("Timer"));
        Assert.False(Active("HurryUp"));
        Run("wait 1");
        Assert.Equal("0 .59", Text("Timer"));
        Assert.True(Active("HurryUp"));
        Run("wait 49");
        Assert.Equal("0 .10", Text("Timer"));
        // At 0 .10 no tick has sounded; the next 2.05 s bring two TimerTick sounds and enable the
        // timer's Animator, and 9 s later the clock runs out with YOU RAN OUT OF TIME and the gun
        // off.
        Assert.DoesNotContain("TimerTick", Show());
        Assert.Contains("sounds: TimerTick, TimerTick\n", Run("wait 2.05", "show"));
        Assert.True(Get<Animator>("Timer").enabled);
        Assert.Contains("GameOver", Run("wait 9", "show"));
        Assert.Equal("YOU RAN OUT OF TIME !", Text("GameOverText"));
        Assert.False(Gun.allowShoot);
    }

    [Fact]
    public void Strafe_StopsTenUnitsOutAndNotWhileZoomed()
    {
        Story("Level1");
        // Holding N for 5 s strafes right until the stop at x 10; B moves back 3 units a second to
        // about 7.
        Run("wait 3", "hold N 5");
        Assert.InRange(PlayerX(), 10f, 10.1f);
        Run("hold B 1");
        Assert.InRange(PlayerX(), 6.9f, 7.1f);
        // Zoom narrows the field of view to 20, and the strafe press at 100,250 then leaves x
        // alone; zoomed back out to 60, the same 1 s press moves 3 units left to about 4.
        Run(Zoom);
        Assert.Equal(20f, Get<Camera>("FPSCamera").fieldOfView);
        Run("press 100 250 1");
        Assert.InRange(PlayerX(), 6.9f, 7.1f);
        Run(Zoom, "press 100 250 1");
        Assert.Equal(60f, Get<Camera>("FPSCamera").fieldOfView);
        Assert.InRange(PlayerX(), 3.9f, 4.1f);
    }
}
