/*
 * Exercises the menu flow through the shared Harness helpers. Boot loads a scene with optional
 * PlayerPrefs setup, Run sends scripted input and waits, and Show, Get, Active and Text read back
 * the UI state and the loaded level. The scenes used are 1 MainMenu, 2 Loading, 3 Store, and 4, 5
 * and 6 for the forest, amazon and snow hunts. Tests that open the menu go through Menu, which
 * stamps the free-kill clock. Tests that open the store go through Boot directly, skipping the
 * splash and menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Harness;

// J1-J7: splash, menu, mode and level select, free-kill clock, loading screen, store.
public class MenuTests
{
    // A later launch: info panels closed before, free-kill clock stamped `ago` seconds back.
    static void Menu(Action prefs = null, double ago = 0)
    {
        // The prefs callback runs after the two defaults, so a test can override "show" or
        // "SaveTime" as well as add keys.
        Boot("MainMenu", () =>
        {
            PlayerPrefs.SetInt("show", 1);
            // SaveTime is stored as DateTime ticks in text. Subtracting `ago` seconds backdates
            // the stamp; with the default 0 the free-kill wait starts now.
            PlayerPrefs.SetString("SaveTime", DateTime.Now.AddSeconds(-ago).Ticks.ToString());
            if (prefs != null) prefs();
        });
        // The short wait lets the menu read its prefs and lay out its panels before the test
        // inspects them.
        Run("wait 0.1");
    }

    /// <summary>
    /// Each value is the progress in one area. The level-button test shows area progress 3
    /// unlocking buttons up to Level4, one past the stored value.
    /// </summary>
    static void Progress(int forest, int amazon, int snow)
    {
        PlayerPrefs.SetInt("forestLevelData", forest);
        PlayerPrefs.SetInt("amazonLevelData", amazon);
        PlayerPrefs.SetInt("snowLevelData", snow);
    }

    /// <summary>
    /// One trip to the store and back reloads the menu, which counts as a new launch for the
    /// one-per-launch rules.
    /// </summary>
    static readonly string[] StoreAndBack = { "click Store", "wait 1.5", "click StoreBack", "wait 0.5" };

    /// <summary>
    /// Locked level buttons and the waiting free-kill button stay visible but report
    /// non-interactable, so lock tests check this flag rather than Active.
    /// </summary>
    static bool Open(string button) { return Get<Button>(button).interactable; }

    [Fact]
    public void J1_SplashFadesAndAnyTouchOpensTheMenu()
    {
        Boot("Splash");
        Run("wait 1");
        float faded = Get<Text>("TapToContinue").color.a;
        // After a second the text has started fading from full opacity, so alpha stays below 0.99.
        Assert.InRange(faded, 0f, 0.99f);
        string shown = Run("tap 100 100", "show");
        Assert.Contains("scene 1 MainMenu", shown);
        Assert.Contains("sounds: Click", shown);
    }

    [Fact]
    public void J1_FadeTurnsBackAtEachEndAndAKeyAlsoOpensTheMenu()
    {
        Boot("Splash");
        float[] a = new float[4];
        string[] waits = { "wait 1", "wait 0.4", "wait 1.1", "wait 1" };
        // Samples alpha at 1, 1.4, 2.5 and 3.5 seconds. Down, up, down shows the fade reversing at
        // each end instead of stopping.
        for (int i = 0; i < 4; i++) { Run(waits[i]); a[i] = Get<Text>("TapToContinue").color.a; }
        Assert.True(a[1] < a[0] && a[2] > a[1] && a[3] < a[2]);
        Run("key Space");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void J2_FirstLaunchShowsInfoUntilClosedAndNotAgain()
    {
        Boot("MainMenu");
        Run("wait 0.1");
        Assert.True(Active("InfoPanel1") && Active("InfoPanel2"));
        Assert.False(Active("PlayPanel"));
        // The first launch stamps SaveTime with the current time; the test allows up to a minute
        // between stamp and check.
        Assert.InRange(DateTime.Now.Ticks - long.Parse(PlayerPrefs.GetString("SaveTime")), 0, TimeSpan.TicksPerMinute);
        string shown = Run("click CloseInfo", "show");
        Assert.Contains("InfoPanel2  ClosePopUp=true", shown);
        Assert.Matches("sounds: .*Back", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("show"));
        Assert.True(Active("PlayPanel") && Get<Text>("TimeText").enabled);
        Run(StoreAndBack);
        Assert.Equal(1, Application.loadedLevel);
        // After the reload the info panels stay closed, because closing them stored show=1.
        Assert.False(Active("InfoPanel1") || Active("CloseInfo"));
        Assert.True(Active("PlayPanel"));
    }

    [Fact]
    public void J3_MenuShowsXpRankScoreAndNewWeapon()
    {
        // Progress totals 9 and a score of 1010 falls in the first new-weapon window, so all three
        // popups are checked together.
        Menu(() => { Progress(3, 2, 4); PlayerPrefs.SetInt("GrandScore", 1010); });
        string shown = Show();
        // A total progress of 9 gives a fill of 0.33 and the first rank.
        Assert.Contains("XPBar  image XPFill fill 0.33", shown);
        Assert.Contains("RankText  text \"Bond Hunter\"", shown);
        Assert.Contains("RankImage  image BondHunter", shown);
        Assert.Contains("RankBadge  image BondHunter", shown);
        Assert.Contains("GrandScore  text \"1010\"", shown);
        Assert.Contains("NewWeaponPanel  Open=true", shown);
        shown = Run("click CloseWeapon", "click CloseRank", "show");
        Assert.Contains("NewWeaponPanel  Open=false", shown);
        Assert.DoesNotContain("RankPanel", shown);
        Assert.Equal("HUNT DOWN THE RARE BROWN DEER", PlayerPrefs.GetString("MissionObjective0"));
        Assert.Equal("HUNT DOWN 10 DEER WITHIN 4 MUNITES WITH TORSO SHOTS", PlayerPrefs.GetString("MissionObjective9"));
    }

    [Fact]
    public void J3_RanksComeOneALaunchEachOnlyOnce()
    {
        // A total of 8 is one short of the first rank, so no panel shows and the badge keeps the
        // NoRank sprite.
        Menu(() => Progress(8, 0, 0));
        Assert.False(Active("RankPanel"));
        Assert.Equal("NoRank", Get<Image>("RankBadge").sprite.name);
        // A total of 27 has passed all three ranks at once. Each launch still announces only the
        // next unshown rank, so the loop reloads the menu between checks.
        Menu(() => Progress(10, 10, 7));
        foreach (string rank in new[] { "Bond Hunter", "Professional Hunter", "Hunt Master" })
        {
            Assert.Equal(rank, Text("RankText"));
            Assert.Equal(rank.Replace(" ", ""), Get<Image>("RankBadge").sprite.name);
            // The reload between checks is what advances to the next rank panel.
            Run(StoreAndBack);
        }
        Assert.False(Active("RankPanel"));
        Assert.Equal("HuntMaster", Get<Image>("RankBadge").sprite.name);
        Assert.Equal(1f, Get<Image>("XPBar").fillAmount);
    }

    [Fact]
    public void J3_NewWeaponPopupOnlyInsideItsScoreWindows()
    {
        // Boundary pairs around the windows that end at 1020, 2020 and 3520. For example, 1000 and
        // 1020 show the popup, while 999 and 1021 do not, and 3020 stays hidden.
        foreach (var (score, shows) in new[] { (999, false), (1000, true), (1020, true), (1021, false), (2020, true),
            (2021, false), (3020, false), (3499, false), (3500, true), (3520, true), (3521, false) })
        {
            Menu(() => PlayerPrefs.SetInt("GrandScore", score));
            Assert.True(shows == Active("NewWeaponPanel"), "score " + score);
        }
    }

    [Fact]
    public void J4_PlayOpensAreasAndALevelLoadsItsMission()
    {
        Menu();
        Run("click Play");
        Assert.True(Active("ModeSelector"));
        Assert.False(Active("PlayPanel") || Active("FreeKills"));
        Run("click ModeBack");
        Assert.True(Active("PlayPanel") && Active("FreeKills") && !Active("ModeSelector"));
        Run("click Play", "click Forest");
        Assert.True(Active("LevelPanel") && !Active("ModeSelector"));
        Run("click LevelBack");
        Assert.True(Active("PlayPanel") && Active("FreeKills") && !Active("LevelPanel") && Get<Text>("TimeText").enabled);
        string shown = Run("click Play", "click Forest", "click Level1", "show");
        Assert.Contains("scene 2 Loading", shown);
        Assert.Contains("HUNT DOWN THE RARE BROWN DEER", shown);
    }

    [Fact]
    public void J4_LevelButtonsUnlockUpToTheirAreasProgress()
    {
        Menu(() => Progress(3, 0, 9));
        string shown = Run("click Play", "click Forest", "show");
        Assert.True(Open("Level4"));
        Assert.False(Open("Level5"));
        Assert.Contains("Level4  image Unlocked  button\n", shown);
        Assert.Contains("Level5  image Locked  button locked\n      Text  text \"5\" (off)", shown);
        Run("click LevelBack", "click Play", "click Amazon");
        Assert.True(Open("Level1") && !Open("Level2"));
        Run("click LevelBack", "click Play", "click Snow");
        Assert.True(Open("Level10"));
    }

    [Fact]
    public void J5_ReadyFreeKillRestampsAndHuntsTheChosenArea()
    {
        // Backdating by 20000 seconds is past the wait, so the clock reads "Ready!". The stored
        // HeadShots value lets the test see free kill clear it.
        Menu(() => PlayerPrefs.SetInt("HeadShots", 7), ago: 20000);
        Assert.Equal("Ready!", Text("TimeText"));
        Run("click FreeKills");
        Assert.True(Active("ModeSelector") && !Active("FreeKills"));
        Assert.Equal(0, PlayerPrefs.GetInt("HeadShots"));
        Assert.InRange(DateTime.Now.Ticks - long.Parse(PlayerPrefs.GetString("SaveTime")), 0, TimeSpan.TicksPerMinute);
        // Free kill reuses the mode selector but replaces the mission with an open hunt. The
        // amazon choice then lands in scene 5 with a kill target of 0.
        Assert.Contains("HUNT DOWN THE DEERS AS MUCH AS YOU CAN", Run("click Amazon", "show"));
        Run("wait 1.2");
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(0, GamePlayScript.animalsToKill);
    }

    [Fact]
    public void J5_FreeKillsLockedWithCountdownUntilTheWaitIsOver()
    {
        Menu();
        // A fresh stamp shows the full wait of 4h 33m 20s, counting down. The seconds pattern
        // allows up to ten seconds already spent in boot.
        Assert.Matches("^4h 33m (1[0-9]|20)s $", Text("TimeText"));
        Assert.False(Open("FreeKills"));
        // At 16390 seconds back, ten seconds remain, so the countdown reads zero hours and
        // minutes.
        Menu(ago: 16390);
        Assert.Matches("^0h 0m [0-9]+s $", Text("TimeText"));
        Assert.False(Open("FreeKills"));
        // At 16401 seconds back the 16400-second wait has passed, so the button opens.
        Menu(ago: 16401);
        Assert.Equal("Ready!", Text("TimeText"));
        Assert.True(Open("FreeKills"));
    }

    [Fact]
    public void J6_LoadingShowsObjectiveAtLeastASecondThenTheHunt()
    {
        Menu(() => Progress(0, 0, 3));
        string shown = Run("click Play", "click Snow", "click Level4", "show");
        Assert.Contains("scene 2 Loading", shown);
        Assert.Contains("HUNT DOWN 5 DEER BRFORE THEY REACH TO EXIT POINTS", shown);
        // After 0.9 seconds the loading scene still holds. After another 0.2 it has moved on,
        // showing the objective stays at least a second.
        Run("wait 0.9");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("loading", Text("LoadingText"));
        Run("wait 0.2");
        Assert.Equal(6, Application.loadedLevel);
        Assert.Equal(5, GamePlayScript.animalsToKill);
    }

    [Fact]
    public void J6_EachLevelSetsItsKillCountAndArea()
    {
        // Each tuple is an area, a level, the kill target that level sets and the hunt scene its
        // area loads.
        foreach (var (area, level, kills, scene) in new[] { ("Forest", 3, 1, 4), ("Amazon", 8, 2, 5), ("Snow", 9, 10, 6) })
        {
            Menu(() => Progress(9, 9, 9));
            Run("click Play", "click " + area, "click Level" + level, "wait 1.2");
            Assert.Equal(scene, Application.loadedLevel);
            Assert.Equal(kills, GamePlayScript.animalsToKill);
        }
    }

    [Fact]
    public void J7_StoreBuysOrRefusesSelectsAndGoesBack()
    {
        Boot("Store", () => PlayerPrefs.SetInt("GrandScore", 2500));
        Run("wait 0.1");
        // Gun 0 is owned from the start, so neither its lock nor a Buy button shows.
        Assert.True(Active("StoreGun0") && !Active("StoreGun1"));
        Assert.Equal("1000", Text("Price"));
        Assert.False(Get<Image>("Lock").enabled || Active("Buy"));
        Run("click Next");
        Assert.True(Active("StoreGun1") && Get<Image>("Lock").enabled && Active("Buy") && !Active("Select"));
        Assert.Equal("2000", Text("Price"));
        Run("click Buy");
        Assert.Equal("Purchase Successfully !", Text("Message"));
        Assert.Equal("500", Text("GrandScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
        Assert.Contains("PurchasePanel  Open=false", Run("click ClosePurchase", "show"));
        // Two Nexts from gun 1 reach gun 2. With 500 left after paying 2000, the buy is refused
        // and the score is left unchanged.
        Run("click Next", "click Buy");
        Assert.Equal("Insufficient Ammount !", Text("Message"));
        Assert.Equal(500, PlayerPrefs.GetInt("GrandScore"));
        // A third Next wraps back to gun 0, and Select stores its index as the chosen gun.
        Run("click Next", "click Select");
        Assert.Equal(0, PlayerPrefs.GetInt("Gun"));
        Run("click StoreBack", "wait 0.5");
        Assert.Equal(1, Application.loadedLevel);
        // CloseInfo is clicked because a store-first boot never stored show=1, so the menu opens
        // with its info panels again. Gun 1 then shows Select, since the purchase outlived the
        // reload.
        Run("click CloseInfo", "click Store", "wait 1.5", "click Next");
        Assert.True(Active("Select") && !Active("Buy"));
    }

    // Each gun bought unlocks itself alone: gun 2 first leaves gun 1 locked, gun 1 then keeps gun 2.
    [Fact]
    public void J7_EachBoughtGunUnlocksOnlyItself()
    {
        Menu(() => PlayerPrefs.SetInt("GrandScore", 5500));
        string[] reopen = { "click StoreBack", "wait 0.5", "click Store", "wait 1.5", "click Next" };
        // Buys gun 2 for 3500 first, leaving 2000, which is gun 1's price.
        Run("click Store", "wait 1.5", "click Next", "click Next", "click Buy");
        Run(reopen);
        // Gun 1 still asks to be bought, so owning a later gun does not unlock earlier ones.
        Assert.True(Active("Buy") && !Active("Select"));
        Run("click Buy");
        Run(reopen);
        // After gun 1 is bought too, gun 2 still shows Select, so buying an earlier gun does not
        // relock a later one.
        Run("click Next");
        Assert.True(Active("Select") && !Active("Buy"));
    }

    [Fact]
    public void J7_SavedGunStaysUnlockedNextWrapsAndExactPriceBuys()
    {
        // A saved Gun of 1 marks gun 1 as unlocked on entry. A score of 3500 is exactly gun 2's
        // price.
        Boot("Store", () => { PlayerPrefs.SetInt("Gun", 1); PlayerPrefs.SetInt("GrandScore", 3500); });
        Run("wait 0.1", "click Next");
        Assert.True(Active("Select") && !Active("Buy"));
        Run("click Next", "click Buy");
        Assert.Equal("0", Text("GrandScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("Gun"));
        // Next from the last gun wraps to gun 0.
        Run("click Next");
        Assert.True(Active("StoreGun0") && !Active("StoreGun2"));
        Assert.Equal("1000", Text("Price"));
    }

    [Fact]
    public void J7_BackFromStoreLeavesLevelsGoingToTheHunt()
    {
        Menu();
        Run("click Store", "wait 1.2");
        Assert.Equal(3, Application.loadedLevel);
        // StoreBack returns to the menu, and a level chosen from there still loads its hunt scene,
        // 4 for the forest.
        Run("click StoreBack", "click Play", "click Forest", "click Level1", "wait 1.2");
        Assert.Equal(4, Application.loadedLevel);
    }
}
