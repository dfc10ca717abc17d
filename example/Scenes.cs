/*
 * Builds each scene's objects in code for the simulated engine. Register sets the platform and
 * screen, then pairs each build index and scene name with a builder through Engine.Register. The
 * builders create objects through small helpers, fill the public fields that the game scripts
 * read, and hook each button's onClick to a script method, so the click command reaches the same
 * methods a tap would. Hunt scenes also register template objects by name with Engine.Prefab.
 * Textures, sprites and clips are built from a name alone.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

// The engine's part that the scene files would play: each builder puts in the objects, names,
// tags, components and fields that the scripts find or read, and wires each button. Art and
// sounds are named blank placeholders.
public static class Scenes
{
    /// <summary>
    /// An entry's position is the build index Register pairs it with, so reordering this array
    /// changes which number loads which scene.
    /// </summary>
    public static readonly string[] Names =
    {
        "Splash", "MainMenu", "Loading", "Store", "Forest", "Amazon", "Snow",
        "gunshipbattlescene1", "gunshipbattlescene2", "gunshipbattlescene3", "gunshipbattlescene4"
    };

    public static void Register()
    {
        // Platform and resolution are set before Start loads any scene, so scene scripts see the
        // device's values from their first frame.
        Application.platform = RuntimePlatform.Android;
        Screen.SetResolution(1920, 1080, true);
        Engine.Register(0, Names[0], Splash);
        Engine.Register(1, Names[1], MainMenu);
        Engine.Register(2, Names[2], Loading);
        Engine.Register(3, Names[3], Store);
        // Forest, Amazon and Snow (4 to 6) share one hunting layout, and the four gunship battles
        // (7 to 10) share one helicopter layout; only the index and name differ.
        for (int i = 4; i <= 6; i++) Engine.Register(i, Names[i], Hunt);
        for (int i = 7; i <= 10; i++) Engine.Register(i, Names[i], Helicopter);
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays false keeps the given x, y and z local to the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) go.tag = tag;
        // Objects built with active false stay in the hierarchy, but Show skips them and the click
        // command cannot reach them until something activates them.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        // The text sits on its own child object, so a button or panel's label can be switched off
        // apart from its parent.
        Text t = Obj(name, parent, active: active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(string name, GameObject parent, string sprite = null)
    {
        Image i = Obj(name, parent).AddComponent<Image>();
        // Without a name the sprite stays null, which Show prints as "-".
        if (sprite != null) i.sprite = new Sprite(sprite);
        return i;
    }

    /// <summary>
    /// A button is an Image plus a Button whose onClick runs the given action, with a child label
    /// named "Text" showing the caption, or the object's name if none is given. The click command
    /// finds it by this object's name.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction onClick, string caption = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active: active);
        go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddListener(onClick);
        Label("Text", go, caption ?? name);
        return go;
    }

    static GameObject Panel(string name, GameObject parent, bool active = true)
    {
        GameObject go = Obj(name, parent, active: active);
        // Panels carry an Animator, which Show lists only once it holds bool parameters.
        go.AddComponent<Animator>();
        return go;
    }

    static AudioSource Sound(GameObject go, string clip = null)
    {
        AudioSource a = go.AddComponent<AudioSource>();
        // Without a name the AudioSource gets no clip.
        if (clip != null) a.clip = new AudioClip(clip);
        return a;
    }

    static Sprite[] Sprites(params string[] names) { return names.Select(n => new Sprite(n)).ToArray(); }

    static void Splash()
    {
        GameObject canvas = Obj("Canvas", tag: "Canvas");
        // TapToContinue has its own AudioSource on the same object, plus a background texture, the
        // prompt label and a click clip.
        TapToContinue tap = Obj("Splash", canvas).AddComponent<TapToContinue>();
        Sound(tap.gameObject);
        tap.tapBG = new Texture2D("SplashBackground");
        tap.TapContinue = Label("TapToContinue", canvas, "Tap to continue");
        tap.click = new AudioClip("Click");
    }

    static void MainMenu()
    {
        // These helper objects need only their script component; no fields are set on them.
        Obj("DataSaving").AddComponent<DataSaving>();
        GameObject music = Obj("Music");
        Sound(music, "MenuMusic").loop = true;
        music.AddComponent<soundController>();
        Obj("ScreenshotTaker").AddComponent<takeScreenshot>();
        Obj("MenuModel", y: 1).AddComponent<RotateCar>();

        GameObject manager = Obj("MenuManager");
        MainMenuScript menu = manager.AddComponent<MainMenuScript>();
        Sound(manager);
        // The loader sits on the manager object beside the menu script, which keeps a reference to
        // it.
        menu.LoadLevelAsync = manager.AddComponent<LoadLevelAsync>();
        menu.clickFX = new AudioClip("Click");
        menu.backFX = new AudioClip("Back");

        GameObject canvas = Obj("Canvas", tag: "Canvas");
        // Both info panels start hidden; the CloseInfo button calls closeAnim.
        menu.Info_Panels = new[] { Panel("InfoPanel1", canvas, false), Panel("InfoPanel2", canvas, false) };
        Label("Text", menu.Info_Panels[0], "Aim by dragging, hold your breath to steady the scope");
        Label("Text", menu.Info_Panels[1], "Hunt the target deer before the time runs out");
        menu.Closebutton = Btn("CloseInfo", canvas, menu.closeAnim);

        menu.PlayPanel = Obj("PlayPanel", canvas);
        Btn("Play", menu.PlayPanel, menu.Play);
        Btn("Store", menu.PlayPanel, menu.OpenStore);
        GameObject freeKills = Btn("FreeKills", canvas, menu.FreeKillsPlay, "Free Kills");
        menu.timeText = Label("TimeText", freeKills);
        // The countdown label lives inside the Free Kills button, and its Text starts disabled, so
        // Show marks it "(off)" until it is enabled.
        menu.timeText.enabled = false;

        menu.GrandScoreText = Label("GrandScore", canvas);
        menu.xpPointsImage = Picture("XPBar", canvas, "XPFill");
        menu.gameRankMiniImage = Picture("RankBadge", canvas);
        // The hunt scenes give rankImageSprites the same four names in the same order.
        menu.gameRankSprites = Sprites("BondHunter", "ProfessionalHunter", "HuntMaster", "NoRank");

        menu.gameRankPanel = Panel("RankPanel", canvas);
        menu.gameRankImage = Picture("RankImage", menu.gameRankPanel);
        menu.gameRankText = Label("RankText", menu.gameRankPanel);
        Btn("CloseRank", menu.gameRankPanel, menu.CloseRankPanel);

        menu.NewWeaponPanel = Panel("NewWeaponPanel", canvas);
        Label("Text", menu.NewWeaponPanel, "New weapon available in the store");
        Btn("CloseWeapon", menu.NewWeaponPanel, menu.ClosePanel);

        menu.ModeSelectorPanel = Obj("ModeSelector", canvas);
        Btn("Forest", menu.ModeSelectorPanel, () => menu.ModeSelectorfunc(0));
        Btn("Amazon", menu.ModeSelectorPanel, () => menu.ModeSelectorfunc(1));
        Btn("Snow", menu.ModeSelectorPanel, () => menu.ModeSelectorfunc(2));
        Btn("ModeBack", menu.ModeSelectorPanel, menu.MoodSelectorback, "Back");

        menu.LevelPanel = Obj("LevelPanel", canvas);
        menu.Levelbuttons = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // A for loop has one variable shared by all iterations. Copying it gives each lambda
            // its own number; capturing i directly would make every button pass 10.
            int index = i;
            // Button "Level n" with caption n passes n−1 to LevelBtnIndex, then calls MissionOne;
            // for example, Level3 passes 2.
            menu.Levelbuttons[i] = Btn("Level" + (i + 1), menu.LevelPanel, () => { menu.LevelBtnIndex(index); menu.MissionOne(); }, (i + 1).ToString());
        }
        Btn("LevelBack", menu.LevelPanel, menu.Back, "Back");
        menu.LockAndUnlockImages = Sprites("Unlocked", "Locked");
    }

    static void Loading()
    {
        GameObject canvas = Obj("Canvas", tag: "Canvas");
        GameObject screen = Obj("LoadingScreen", canvas);
        LoadingScreenScript loading = screen.AddComponent<LoadingScreenScript>();
        loading.LoadLevelAsync = screen.AddComponent<LoadLevelAsync>();
        loading.missionObjective = new GUIStyle();
        loading.button = new GUIStyle();
        // The label starts inactive with the text "loading"; loadingText keeps its GameObject, not
        // the Text.
        loading.loadingText = Label("LoadingText", canvas, "loading", false).gameObject;
        loading.objectivesText = Obj("Objective", canvas);
        Label("Text", loading.objectivesText);
        // Three gun objects are created inactive on the canvas.
        loading.guns = Enumerable.Range(0, 3).Select(i => Obj("LoadingGun" + i, canvas, active: false)).ToArray();
    }

    static void Store()
    {
        GameObject canvas = Obj("Canvas", tag: "Canvas");
        GameObject go = Obj("StoreManager", canvas);
        StoreManager store = go.AddComponent<StoreManager>();
        Sound(go);
        store.gunsModels = Enumerable.Range(0, 3).Select(i => Obj("StoreGun" + i, y: 1)).ToArray();
        // Each of the three store models at height 1 gets a GunRotationStor with YRotationValue
        // 30.
        foreach (GameObject gun in store.gunsModels) gun.AddComponent<GunRotationStor>().YRotationValue = 30f;
        store.GunPropImages = Sprites("GunProps0", "GunProps1", "GunProps2");
        store.PropImage = Picture("GunProps", canvas);
        store.lockUnlockImage = Picture("Lock", canvas, "LockIcon");
        store.GunPricetext = Label("Price", canvas);
        store.GrandScore = Label("GrandScore", canvas);
        store.selectbtn = Btn("Select", canvas, store.selectGun);
        store.BuyBtn = Btn("Buy", canvas, store.BuyGun);
        Btn("Next", canvas, store.BtnNext);
        Btn("StoreBack", canvas, store.backToMenu, "Back");
        store.purchasePanel = Panel("PurchasePanel", canvas);
        Label("Message", store.purchasePanel);
        // The purchase panel is closed by its own OK button, which calls ClosePanel.
        Btn("ClosePurchase", store.purchasePanel, store.ClosePanel, "OK");
        store.ClickFX = new AudioClip("Click");
        store.PurchasedFx = new AudioClip("Purchased");
        store.noAmmountFX = new AudioClip("NoAmount");
    }

    static GameObject Deer(string name)
    {
        // Each deer is tagged "Animal" and carries AnimalBehavior, a disabled NavMeshAgent, an
        // AudioSource and an Animation.
        GameObject deer = Obj(name, tag: "Animal");
        AnimalBehavior animal = deer.AddComponent<AnimalBehavior>();
        deer.AddComponent<NavMeshAgent>().enabled = false;
        Sound(deer);
        Animation anim = deer.AddComponent<Animation>();
        // Each pair is a clip name and the float passed to AnimationClip with it. Every clip is
        // added under its own name, which the pose arrays below use.
        foreach (var clip in new[] { ("DeerIdle", 4f), ("DeerWalk", 1f), ("DeerLook", 1.5f), ("DeerSprint", 0.8f), ("DeerHit", 1f), ("DeerDeath", 1.5f), ("DeerRunDeath", 1.5f), ("DeerTurnLeft", 1f), ("DeerTurnRight", 1f) })
            anim.AddClip(new AnimationClip(clip.Item1, clip.Item2), clip.Item1);
        animal.idlePose = new[] { "DeerIdle" };
        animal.walkPose = new[] { "DeerWalk" };
        animal.lookPose = new[] { "DeerLook" };
        animal.runPose = new[] { "DeerSprint" };
        animal.shotPose = new[] { "DeerHit" };
        // deathPose names two clips, and DeerRunDeath is also the only entry of runDeathPose.
        animal.deathPose = new[] { "DeerDeath", "DeerRunDeath" };
        animal.runDeathPose = new[] { "DeerRunDeath" };
        animal.turnLeftPose = new[] { "DeerTurnLeft" };
        animal.turnRightPose = new[] { "DeerTurnRight" };
        animal.runningSpeed = 6;
        // The body capsule is tagged "Body". Direction 2 lays it along the local z axis: 2 units
        // long with radius 0.5, centred 1.1 up, so it spans z −1 to 1.
        animal.myBody = Obj("Body", deer, "Body").AddComponent<CapsuleCollider>();
        animal.myBody.center = new Vector3(0, 1.1f, 0);
        animal.myBody.radius = 0.5f;
        animal.myBody.height = 2f;
        animal.myBody.direction = 2;
        animal.myHead = Obj("Head", deer, "Head").AddComponent<SphereCollider>();
        // The head sphere is tagged "Head". Centred 1.1 forward with radius 0.3, it covers z 0.8
        // to 1.4 and overlaps the front end of the body capsule.
        animal.myHead.center = new Vector3(0, 1.9f, 1.1f);
        animal.myHead.radius = 0.3f;
        animal.cryFX = new AudioClip("DeerCry");
        animal.dieFX = new AudioClip("DeerDie");
        animal.fallFX = new AudioClip("DeerFall");
        animal.headShotFX = new AudioClip("HeadShot");
        animal.bodyShotFX = new AudioClip("BodyShot");
        animal.NiceShotFX = new AudioClip("NiceShot");
        return deer;
    }

    static void Hunt()
    {
        GameObject shotText = Obj("ShotTextPopup");
        shotText.AddComponent<Text>();
        // The popup object stays in the scene and is also registered as a prefab under its name.
        Engine.Prefab("ShotTextPopup", shotText);
        GameObject nordic = Deer("NordicDeer"), blackBuck = Deer("BlackBuck");
        foreach (GameObject deer in new[] { nordic, blackBuck })
        {
            // Both deer templates point at the same popup and are registered as prefabs under
            // their own names.
            deer.GetComponent<AnimalBehavior>().shotText = shotText;
            Engine.Prefab(deer.name, deer);
        }
        GameObject blood = Obj("BloodEffect");
        Engine.Prefab("BloodEffect", blood);
        GameObject bullet = Obj("Bullet");
        bullet.AddComponent<Rigidbody>().useGravity = false;
        Sound(bullet);
        SniperBulletACam bulletCam = bullet.AddComponent<SniperBulletACam>();
        bulletCam.bulletEffect = bullet.AddComponent<ParticleSystem>();
        // The bullet's camera sits 1.5 units behind it, and the blood effect template is handed to
        // the bullet.
        bulletCam.myCam = Obj("BulletCamera", bullet, z: -1.5f);
        bulletCam.myCam.AddComponent<Camera>();
        bulletCam.bloodEffect = blood;
        bulletCam.hitFX = new AudioClip("BulletHit");
        Engine.Prefab("Bullet", bullet);

        GameObject canvas = Obj("Canvas", tag: "Canvas");
        // The two shot-text anchors sit 200 left and right of the canvas centre and 100 up, both
        // tagged "ShotText".
        GameObject[] shotPoints = { Obj("ShotTextPoint1", canvas, "ShotText", -200, 100), Obj("ShotTextPoint2", canvas, "ShotText", 200, 100) };
        // Spawns lie 50 to 55 ahead. Walk points spread from z 45 to 70, and the run points sit 60
        // to each side at z 95, each with a FinalPoint.
        GameObject[] spawns = { Obj("Spawn1", x: -15, z: 50), Obj("Spawn2", z: 55), Obj("Spawn3", x: 15, z: 50) };
        GameObject[] walks = { Obj("WalkPoint1", tag: "WalkPoints", x: -20, z: 45), Obj("WalkPoint2", tag: "WalkPoints", x: 20, z: 45), Obj("WalkPoint3", tag: "WalkPoints", z: 70), Obj("WalkPoint4", tag: "WalkPoints", x: -10, z: 62) };
        GameObject[] runs = { Obj("RunPointLeft", tag: "RunPoints", x: -60, z: 95), Obj("RunPointRight", tag: "RunPoints", x: 60, z: 95) };
        foreach (GameObject run in runs) run.AddComponent<FinalPoint>();
        GameObject ground = Obj("Ground", tag: "Terrain", y: -0.5f);
        // The 1000 × 1000 box is 1 unit thick and centred at y −0.5, so its top face lies at y 0,
        // the height of the spawn and walk points.
        ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
        ground.layer = 12;

        GameObject control = Obj("GamePlayControl");
        GamePlayScript play = control.AddComponent<GamePlayScript>();
        // AdsCaller on the control object shows one ad on the first Update after its static
        // showInterstitial flag is set.
        control.AddComponent<AdsCaller>();
        Sound(control, "ForestAmbience").loop = true;
        // The same two deer templates serve as the free-kill deer and as LevelControl's deer list.
        play.KillsfreeDeers = new[] { nordic, blackBuck };
        play.DeerSpawnPoints = spawns.Select(s => s.transform).ToArray();
        play.button = new GUIStyle();
        play.textStyle = new GUIStyle();
        play.blackBG = new Texture2D("Black");
        play.rankImageSprites = Sprites("BondHunter", "ProfessionalHunter", "HuntMaster", "NoRank");
        play.runActiveFX = new AudioClip("RunActive");
        play.levelClearFX = new AudioClip("LevelClear");
        play.gameOverFX = new AudioClip("GameOver");
        play.clickFX = new AudioClip("Click");
        play.timerTick = new AudioClip("TimerTick");
        play.guidePanel = Panel("ObjectivePanel", canvas);
        Label("Text", play.guidePanel);
        play.DeersLeftPanel = Obj("DeersLeft", canvas);
        Label("Text", play.DeersLeftPanel);
        play.timerImagetext = Label("Timer", canvas);
        play.timerImagetext.gameObject.AddComponent<Animator>();
        play.hurryUpPanel = Panel("HurryUp", canvas);
        Label("Text", play.hurryUpPanel, "Hurry up!");
        GameObject objective = Btn("ObjectiveButton", canvas, play.openObjPanel, "Objective");
        // objectiveImage is the ObjectiveButton's own Image, not a separate picture.
        play.objectiveImage = objective.GetComponent<Image>();
        // The pause button raises the level's pause flag; GamePlayScript's Update then pauses.
        Btn("PauseButton", canvas, () => GamePlayScript.pause = true, "Pause");
        play.GameCompletePanel = Panel("CompletePanel", canvas);
        play.rankImage = Picture("RankImage", play.GameCompletePanel);
        play.gameCompleteText = Label("Score", play.GameCompletePanel);
        // The complete, game-over, pause and score panels each end in buttons wired to
        // GamePlayScript methods, with Menu shared by all four.
        Btn("Next", play.GameCompletePanel, play.GameComplete);
        Btn("CompleteMenu", play.GameCompletePanel, play.Menu, "Menu");
        play.GameOverPanel = Panel("GameOverPanel", canvas);
        play.gameOverTextObj = Label("GameOverText", play.GameOverPanel);
        Btn("Restart", play.GameOverPanel, play.Restart);
        Btn("GameOverMenu", play.GameOverPanel, play.Menu, "Menu");
        play.PausePanel = Panel("PausePanel", canvas);
        Btn("Resume", play.PausePanel, play.Resume);
        Btn("PauseRestart", play.PausePanel, play.Restart, "Restart");
        Btn("PauseMenu", play.PausePanel, play.Menu, "Menu");
        play.gameScorePanel = Panel("ScorePanel", canvas);
        play.DeersKillText = Label("Kills", play.gameScorePanel);
        play.HeadShotsText = Label("HeadShots", play.gameScorePanel);
        play.HighScoretext = Label("HighScore", play.gameScorePanel);
        Btn("ScoreMenu", play.gameScorePanel, play.Menu, "Menu");

        LevelControlScript level = Obj("LevelControl").AddComponent<LevelControlScript>();
        level.deer = new[] { nordic, blackBuck };
        level.deerSpawnPoint = spawns;
        level.walkPoints = walks;
        level.runPointsLeft = new[] { runs[0] };
        level.runPointsRight = new[] { runs[1] };
        level.shotTextPoints = shotPoints;
        level.canvas = canvas;
        level.timerStyle = new GUIStyle();
        // levelTime is 240 for all three hunting scenes.
        level.levelTime = 240;

        GameObject start = Obj("PlayerStart", y: 2);
        GameObject player = Obj("Player", y: 2);
        player.AddComponent<FPSController>();
        FPSInputController input = player.AddComponent<FPSInputController>();
        GunHanddle handle = player.AddComponent<GunHanddle>();
        Sound(player, "Footsteps");
        // initialTransform points at PlayerStart, which sits at the player's own starting
        // position, 2 up.
        input.initialTransform = start.transform;
        // Each touch area is a Rect of screen fractions (x, y, width, height) plus its texture.
        // AimPad starts a quarter of the way across, spans half the width and covers 60% of the
        // height from 0.2.
        input.touchAim = Area(0.25f, 0.2f, 0.5f, 0.6f, "AimPad");
        input.touchShoot = Area(0.85f, 0.55f, 0.12f, 0.2f, "ShootButton");
        input.touchZoom = Area(0.85f, 0.3f, 0.12f, 0.15f, "ZoomButton");
        input.touchMoveLeft = Area(0.02f, 0.7f, 0.1f, 0.2f, "MoveLeft");
        input.touchMoveRight = Area(0.13f, 0.7f, 0.1f, 0.2f, "MoveRight");
        input.steadyAimOFF = new Texture2D("SteadyAimOff");
        input.steadyAimON = new Texture2D("SteadyAimOn");
        input.steadyAimBar = new Texture2D("SteadyAimBar");
        input.holdBreathFX = new AudioClip("HoldBreath");
        // The rig must be named FPSmain and be a direct child of Player, because FPSController
        // finds it with transform.Find("FPSmain") and rotates it.
        GameObject rig = Obj("FPSmain", player);
        // The view camera is tagged "MainCamera", and the gun camera is its child, so the guns
        // follow the aim.
        GameObject fpsCamera = Obj("FPSCamera", rig, "MainCamera");
        fpsCamera.AddComponent<Camera>();
        GameObject gunView = Obj("GunView", fpsCamera);
        gunView.AddComponent<Camera>();
        // The three guns sit 0.3 right, 0.3 down and 0.5 forward of the gun camera; all fire the
        // same Bullet template with the same shot clip.
        handle.guns = Enumerable.Range(0, 3).Select(i => Obj("Gun" + i, gunView, x: 0.3f, y: -0.3f, z: 0.5f)).ToArray();
        foreach (GameObject g in handle.guns)
        {
            Gun gun = g.AddComponent<Gun>();
            Sound(g);
            gun.bullet = bullet;
            gun.shotFX = new AudioClip("Shot");
        }
    }

    static TouchScreenVal Area(float x, float y, float w, float h, string img)
    {
        return new TouchScreenVal { AreaNormalized = new Rect(x, y, w, h), img = new Texture2D(img) };
    }

    static void Helicopter()
    {
        GameObject ground = Obj("Ground", tag: "Terrain", y: -0.5f);
        ground.layer = 12;
        // The ground matches the hunting scenes' layer 12 and "Terrain" tag but is 2000 wide,
        // again with its top at y 0.
        ground.AddComponent<BoxCollider>().size = new Vector3(2000, 1, 2000);
        // The barrier wall is 600 wide, 200 high and 2 deep at z 300, beyond the FinalPoint at z
        // 250.
        Obj("Barrier", tag: "Barrier", z: 300).AddComponent<BoxCollider>().size = new Vector3(600, 200, 2);
        Obj("Tower", tag: "Scene", x: 40, y: 20, z: 120).AddComponent<BoxCollider>().size = new Vector3(10, 40, 10);
        Obj("FinalPoint", x: 0, y: 0, z: 250).AddComponent<FinalPoint>();
        GameObject tank = Obj("WaterTank", x: -30, z: 60);
        // The water tank floats without gravity and carries a velocityMinimizer.
        tank.AddComponent<Rigidbody>().useGravity = false;
        tank.AddComponent<velocityMinimizer>();
        tank.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);

        // The helicopter is tagged "Player". DamageManager checks this tag to call GameOver on the
        // Pause component when its HP, 1000 by default, reaches zero.
        GameObject heli = Obj("Helicopter", tag: "Player", y: 1.5f);
        HeliController control = heli.AddComponent<HeliController>();
        FlightOnHit onHit = heli.AddComponent<FlightOnHit>();
        onHit.SoundOnHit = new[] { new AudioClip("Crash") };
        heli.AddComponent<DamageManager>();
        heli.AddComponent<RadarSystem>();
        heli.AddComponent<Rigidbody>();
        heli.AddComponent<BoxCollider>().size = new Vector3(3, 3, 8);
        Animation rotor = heli.AddComponent<Animation>();
        rotor.clip = new AnimationClip("RotorSpin", 1f);
        // Show reads the speed through anim[anim.clip.name], so the default clip is also added
        // under its own name to give that lookup a state.
        rotor.AddClip(rotor.clip, rotor.clip.name);
        GameObject body = Obj("Body", heli);
        control.myBody = body.transform;
        GameObject glass = Obj("CockpitGlass", body, z: 2);
        glass.AddComponent<Renderer>();
        glass.AddComponent<Test>();
        // The water spray emitter hangs 1 unit below the helicopter; Show prints whether it is
        // emitting.
        control.waterP = Obj("WaterSpray", heli, y: -1).AddComponent<ParticleEmitter>();
        control.Forward = new Texture2D("ClimbButton");
        control.Back = new Texture2D("DescendButton");
        control.Blockage = new Texture2D("BlockageWarning");
        control.startT = new Texture2D("StartButton");
        control.waterT = new Texture2D("WaterButton");
        // UpperY and LowerY are set to 60 and 1.
        control.UpperY = 60;
        control.LowerY = 1;

        // The follow camera starts 15 units behind the helicopter and 3 up.
        GameObject cam = Obj("MainCamera", tag: "MainCamera", y: 3, z: -15);
        cam.AddComponent<Camera>();
        cam.AddComponent<SmoothFollowBB>().camButtonT = new Texture2D("CameraButton");

        GameObject canvas = Obj("Canvas", tag: "Canvas");
        Pause pause = Obj("Pause", canvas).AddComponent<Pause>();
        pause.click = new AudioClip("Click");
        pause.TopBar = Obj("TopBar", canvas);
        Btn("PauseButton", pause.TopBar, pause.pause, "Pause");
        Btn("Next", pause.TopBar, pause.next, "Next Level");
        // The pause menu, game-over dialog and mission-complete dialog start inactive; at the
        // start only the top bar's Pause and Next buttons can be clicked.
        pause.PauseMenu = Obj("PauseMenu", canvas, active: false);
        Btn("Resume", pause.PauseMenu, pause.Resume);
        Btn("Restart", pause.PauseMenu, pause.Restart);
        Btn("Menu", pause.PauseMenu, pause.Menu);
        pause.GameOverDialog = Obj("GameOverDialog", canvas, active: false);
        Label("Text", pause.GameOverDialog, "Game Over");
        Btn("GameOverRestart", pause.GameOverDialog, pause.Restart, "Restart");
        Btn("GameOverMenu", pause.GameOverDialog, pause.Menu, "Menu");
        pause.MissionCompdialog = Obj("MissionCompleteDialog", canvas, active: false);
        Label("Text", pause.MissionCompdialog, "Mission Complete");
        Btn("MissionNext", pause.MissionCompdialog, pause.next, "Next");
    }
}
