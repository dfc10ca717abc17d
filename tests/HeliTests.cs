/*
 * Drives the helicopter scenes, the main menu and the store through Harness. Each test boots a
 * fresh scene with Boot, feeds text commands through Run, and checks positions, HP, active objects
 * and the GUI lines that show prints. Start, Climb and Descend are the touch points of the flight
 * controls. SprayWatch is added at run time to catch a spray that a release ends before any show.
 * DrawnSpeed reads the speed back from a printed GUI label.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

// J15-J22: the helicopter levels (flight, crashes, chase camera, pause) and the small components.
public class HeliTests
{
    /// <summary>
    /// Climb and Descend end in a space so a press length can be appended, e.g. Climb + "1" gives
    /// "press 170 170 1".
    /// </summary>
    const string Start = "tap 1640 160", Climb = "press 170 170 ", Descend = "press 470 160 ";

    // Watches the spray while a touch holds it: the release stops it before any show.
    class SprayWatch : MonoBehaviour
    {
        public bool seen;
        /// <summary>
        /// The |= latches, so once emit is true in any LateUpdate, seen stays true after the spray
        /// stops.
        /// </summary>
        void LateUpdate() { seen |= GetComponent<ParticleEmitter>().emit; }
    }

    static Transform Heli() { return GameObject.Find("Helicopter").transform; }

    static int HP() { return Get<DamageManager>("Helicopter").HP; }

    static float DrawnSpeed()
    {
        // The stub GUI records labels as "label (x,y wxh) text" with rounded numbers, so this
        // picks the label whose rect starts at 672,405 and parses its last word as the speed;
        // First throws if no such label was drawn.
        string line = Show().Split('\n').First(l => l.StartsWith("gui label (672,405"));
        return float.Parse(line.Split(' ').Last(), System.Globalization.CultureInfo.InvariantCulture);
    }

    static void Near(Vector3 want, Vector3 got) { Assert.True((want - got).magnitude < 0.1f, want + " vs " + got); }

    [Fact]
    public void J15_StartSpinUpClimbSprayDescendAndTiltSteer()
    {
        // The tilt is set before Boot's Start, so it is in place from the first frame; its x of
        // 0.2 leaves the helicopter at x 0, as checked below.
        Boot("gunshipbattlescene1", () => Engine.Acceleration = new Vector3(0.2f, 0f, -1f));
        Transform heli = Heli();
        Run(Start, Climb + "1");
        Assert.Equal(1.5f, heli.position.y);
        Run("wait 6");
        Assert.Equal(Vector3.up * 1.5f, heli.position);
        Run(Climb + "1");
        SprayWatch spray = GameObject.Find("WaterSpray").AddComponent<SprayWatch>();
        // The spray point (the same one the finger test uses) is pressed and released inside this
        // one command, so emit is already false by the assert and only the watcher shows it fired.
        Run("press 1660 160 0.5");
        Assert.True(spray.seen && !Get<ParticleEmitter>("WaterSpray").emit);
        Assert.InRange(DrawnSpeed(), 15f, 30f);
        // DeltaAngle maps the 0..360 Euler x to -180..180, so a body pitch stored as 350 reads
        // -10, inside -15..-5.
        Assert.InRange(Mathf.DeltaAngle(0f, GameObject.Find("Body").transform.localEulerAngles.x), -15f, -5f);
        Assert.Equal(0f, heli.position.x);
        float y = heli.position.y;
        Run(Descend + "3");
        // Three seconds of descent must drop at least 3 units yet stay above 5.
        Assert.InRange(heli.position.y, 5f, y - 3f);
        // Raising the tilt x from 0.2 to 0.7 turns the heading to 20-60 degrees within a second
        // and carries it past x 5.
        Run("tilt 0.7 0 -1", "wait 1");
        Assert.InRange(heli.eulerAngles.y, 20f, 60f);
        Assert.True(heli.position.x > 5f);
    }

    [Fact]
    public void J16_BarrierWarnsFastTerrainAndTowerHitsDestroy()
    {
        Boot("gunshipbattlescene1");
        // The barrier shows BlockageWarning without damage, and the warning is gone 0.1 s later.
        Run(Start, "wait 7", Climb + "1", "collide Helicopter Barrier 0.5");
        Assert.Contains("BlockageWarning", Show());
        Assert.Equal(1000, HP());
        Run("wait 0.1");
        Assert.DoesNotContain("BlockageWarning", Show());
        Assert.True(DrawnSpeed() >= 20f);
        // Hitting the ground at 20 or more costs 400, 1000 to 600, with the Crash sound.
        string hit = Run("collide Helicopter Ground", "show");
        Assert.Equal(600, HP());
        Assert.Contains("sounds: Crash", hit);
        // Fetched before the tower hit, since the helicopter is no longer active afterwards and
        // GameObject.Find would not find it.
        DamageManager damage = Get<DamageManager>("Helicopter");
        Run("collide Helicopter Tower", "wait 0.1");
        // The tower takes 1000 more, 600 to -400; 0.1 s later the helicopter, TopBar and
        // MainCamera are gone and GameOverDialog is up.
        Assert.Equal(-400, damage.HP);
        Assert.False(Active("Helicopter"));
        Assert.True(Active("GameOverDialog"));
        Assert.False(Active("TopBar"));
        Assert.False(Active("MainCamera"));
    }

    [Fact]
    public void J17_ChaseCameraFollowsAndCyclesThreeDistances()
    {
        Boot("gunshipbattlescene1");
        Transform cam = GameObject.Find("MainCamera").transform;
        // The camera starts 2.5 up and 15 behind; the C key and the 1632,876 tap each step to the
        // next offset, (0,5.5,-10), then (0,11.5,-0.5), then back; three seconds let it settle
        // within Near's 0.1.
        Run("wait 0.1");
        Near(new Vector3(0, 2.5f, -15), cam.position);
        Run("key C", "wait 3");
        Near(new Vector3(0, 5.5f, -10), cam.position);
        Run("tap 1632 876", "wait 3");
        Near(new Vector3(0, 11.5f, -0.5f), cam.position);
        Run("key C", "wait 3");
        Near(new Vector3(0, 2.5f, -15), cam.position);
    }

    [Fact]
    public void J18_PauseResumeRestartNextAndMenu()
    {
        Boot("gunshipbattlescene1");
        RadarSystem radar = Get<RadarSystem>("Helicopter");
        // Escape pauses: time stops, the radar is disabled, AudioListener pauses and PauseMenu
        // replaces TopBar; a second Escape undoes each.
        Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(radar.enabled);
        Assert.True(AudioListener.pause);
        Assert.True(Active("PauseMenu") && !Active("TopBar"));
        Run("key Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(radar.enabled && !AudioListener.pause);
        Assert.True(!Active("PauseMenu") && Active("TopBar"));
        Run("click PauseButton", "click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("PauseMenu"));
        // Kept to show that Restart builds a new Helicopter object.
        GameObject before = GameObject.Find("Helicopter");
        Run("click PauseButton", "click Restart");
        Assert.NotSame(before, GameObject.Find("Helicopter"));
        Assert.Equal(1f, Time.timeScale);
        // Next from level 4 stays on level 4, hence the repeated 4.
        foreach (int n in new[] { 2, 3, 4, 4 })
        {
            Run("click Next");
            Assert.Equal("gunshipbattlescene" + n, Application.loadedLevelName);
        }
        Run("click PauseButton", "click Menu");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Time.timeScale == 1f && !AudioListener.pause);
    }

    [Fact]
    public void J19_MusicFollowsTheSoundPref()
    {
        Boot("MainMenu");
        Assert.Contains("MenuMusic", Run("wait 0.1", "show"));
        Assert.True(Get<AudioSource>("Music").isPlaying);
        // Boot runs the prefs action after its reset and before Start, so sound 0 is stored when
        // the menu starts and the music never plays.
        Boot("MainMenu", () => PlayerPrefs.SetInt("sound", 0));
        Assert.DoesNotContain("MenuMusic", Run("wait 0.1", "show"));
        Assert.False(Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void J20_HoldingFSavesNumberedScreenshots()
    {
        Boot("MainMenu");
        try
        {
            // A 0.05 s hold of F yields exactly three numbered files and no fourth.
            Run("hold F 0.05");
            Assert.All(new[] { 1, 2, 3 }, i => Assert.True(File.Exists("ScreenshotNew" + i + ".png")));
            Assert.False(File.Exists("ScreenshotNew4.png"));
        }
        finally
        {
            // The files land in the working directory and are removed even when an assert fails;
            // File.Delete does nothing for a missing file.
            for (int i = 1; i <= 4; i++) File.Delete("ScreenshotNew" + i + ".png");
        }
    }

    [Fact]
    public void J21_MenuModelAndStoreGunsSpin()
    {
        Boot("MainMenu");
        Transform model = GameObject.Find("MenuModel").transform;
        float was = model.eulerAngles.y;
        Run("wait 1");
        // DeltaAngle keeps the check right across the 360 wrap; the menu model turns about 6
        // degrees a second, each store gun about 30.
        Assert.InRange(Mathf.DeltaAngle(was, model.eulerAngles.y), 5.5f, 6.5f);
        Boot("Store");
        for (int i = 0; i < 3; i++)
        {
            Transform gun = GameObject.Find("StoreGun" + i).transform;
            was = gun.eulerAngles.y;
            Run("wait 1");
            Assert.InRange(Mathf.DeltaAngle(was, gun.eulerAngles.y), 25f, 35f);
            Run("click Next");
        }
    }

    [Fact]
    public void J22_TestTintsCockpitGlassWhiteSeeThrough()
    {
        Boot("gunshipbattlescene1");
        Assert.Contains("CockpitGlass  (0.00, 1.50, 2.00)  color RGBA(1.000, 1.000, 1.000, 0.300)", Show());
    }

    // The clamp runs before the frame's climb or descent, so a held button ends each frame up
    // to one step (20/60 up, 10/60 down) past the limit, but never further.
    [Fact]
    public void HeightLimitsHoldTheHelicopterAtUpperAndLowerY()
    {
        Boot("gunshipbattlescene1");
        Run(Start, "wait 7", Climb + "6");
        // Worked bounds: a held climb ends at most 60 + 20/60 ≈ 60.33, and a held descent at least
        // 1 − 10/60 ≈ 0.83.
        Assert.InRange(Heli().position.y, 59.9f, 60.34f);
        Run(Descend + "12");
        Assert.InRange(Heli().position.y, 0.83f, 1.1f);
    }

    [Fact]
    public void SlowTouchDownParksButAHardDescentCosts300()
    {
        Boot("gunshipbattlescene1");
        // Touching ground seven seconds after Start without climbing costs nothing and brings
        // StartButton back: the helicopter is parked.
        Run(Start, "wait 7", "collide Helicopter Ground");
        Assert.Equal(1000, HP());
        Assert.Contains("StartButton", Show());
        // Parked, a climb press does not lift it and the rotor animation slows below speed 0.9.
        Run(Climb + "1", "wait 2");
        Assert.Equal(Vector3.up * 1.5f, Heli().position);
        Assert.True(Get<Animation>("Helicopter")["RotorSpin"].speed < 0.9f);
        // A one-second descent into the ground costs 300, 1000 to 700, and does not park it.
        Run(Start, "wait 7", Descend + "1", "collide Helicopter Ground");
        Assert.Equal(700, HP());
        Assert.DoesNotContain("StartButton", Show());
    }

    // One finger, fed frame by frame where a command cannot: down on a button, then lifted.
    static void Finger(float x, float y, TouchPhase phase) { Commands.Feed(new Vector2(x, y), Vector2.zero, phase); }

    // A finger that slides off and lifts in one frame, or lifts while paused, lets go.
    [Fact]
    public void AFingerLiftedOffItsButtonOrWhilePausedLetsGo()
    {
        Boot("gunshipbattlescene1");
        Run(Start, "wait 7", Climb + "1");
        Finger(170, 170, TouchPhase.Began);
        // The finger lands on the climb point and lifts at the screen centre in the next frame
        // with no move between; the climb button is still drawn at 243x243.
        Finger(960, 540, TouchPhase.Ended);
        Assert.Contains("243x243) ClimbButton", Show());
        Finger(1660, 160, TouchPhase.Began);
        // The spray finger lifts while paused; after resuming the spray is off, so the release
        // counted.
        Run("key Escape");
        Finger(1660, 160, TouchPhase.Ended);
        Run("key Escape");
        Assert.False(Get<ParticleEmitter>("WaterSpray").emit);
    }

    [Fact]
    public void PauseIsBlockedAfterGameOverUntilRestart()
    {
        Boot("gunshipbattlescene1");
        // Three tower hits before Start take 300 each, 1000 to 100; the fourth ends the game.
        Run("collide Helicopter Tower", "collide Helicopter Tower", "collide Helicopter Tower");
        Assert.Equal(100, HP());
        // With the game-over dialog up, Escape neither opens PauseMenu nor stops time; after
        // GameOverRestart it pauses again.
        Run("collide Helicopter Tower", "key Escape");
        Assert.True(Active("GameOverDialog") && !Active("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);
        Run("click GameOverRestart", "key Escape");
        Assert.True(Active("PauseMenu") && !Active("GameOverDialog"));
        Assert.Equal(0f, Time.timeScale);
    }
}
