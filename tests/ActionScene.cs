using System;
using System.Collections.Generic;
using System.Reflection;
using Gameplay;
using GameData;
using UnityEngine;
using UnityEngine.SceneManagement;
using static TestScene;

/// <summary>
/// Does the part of the action mode's scenes (Ben10GameMode, Ben10BossGameMode, Ben10TutoGameMode),
/// of its panel scenes and of the level's prefabs, which are not written: on each scene load it
/// builds the objects with the fields the scene and the prefabs would set.
/// </summary>
internal static class ActionScene
{
    internal static readonly string[] Panels = { "PlayPanel", "PausePanel", "HomeConfirmationPanel", "NewEndgameAdScreen", "ResultPanel", "CalibrationPanel", "TutoPanel", "BossIntroPanel", "MoveLeftBossPanel", "BossPlayPanel" };

    internal static Camera Cam;
    internal static MoveLeftBossPanel MovePanel;
    internal static PlayPanel Hud;
    internal static BossPlayPanel BossHud;
    internal static BKButton ResumeButton;
    internal static ResultPanel Results;

    internal static Ben10GameMode Mode { get { return JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>(); } }

    /// <summary>
    /// Boots with the given level selected as the menu leaves it (tutorials on only for the
    /// tutorial mode) and the boot scene set to start the action mode.
    /// </summary>
    internal static void Boot(string level, string modeName = null)
    {
        // A fixed seed makes every run draw the same random sequence, so level layouts and timings
        // repeat from one run to the next.
        UnityEngine.Random.InitState(7);
        Ben10GameManager gm = JalleTix.Instance.GameManager;
        List<Level> levels = new List<Level>();
        // This builds 15 levels named W1L1 to W5L3. Only W1L1 is unlocked, because 1 + 1 = 2 is
        // not > 2, while W1L2 gives 3 > 2.
        for (int w = 1; w <= 5; w++)
        {
            for (int l = 1; l <= 3; l++)
            {
                levels.Add(new Level { name = "W" + w + "L" + l, locked = w + l > 2 });
            }
        }
        gm.lockedLevels = levels.ToArray();
        gm.CurrentAlienData = gm.aliensData.GetAlienData(AlienType.FourArms);
        // This must run before the mode name is chosen below, which reads gm.levelSelected. It
        // must also run before the scene builds, which reads gm.currentWorld in FillLevelPrefabs.
        gm.SetLevelSelected(level);
        bool tuto = modeName == "Ben10TutoGameMode";
        // false is passed only in the tutorial mode; every other mode gets true for both the level
        // and the boss tutorial state.
        gm.TutorialSettings.SetLevelTutorialState(!tuto);
        gm.TutorialSettings.SetBossTutorialState(!tuto);
        gm.isATutoLevel = tuto;
        // The handler is subscribed before the entry point is built, so no scene that loads after
        // that is missed.
        SceneManager.sceneLoaded += OnLoaded;
        // With no mode name, the selected level decides: a boss fight level starts
        // Ben10BossGameMode, and any other level starts Ben10GameMode.
        global::Boot.BuildEntryPoint().GetComponent<EntryPoint>().GameModeToStart = modeName ?? (gm.levelSelected.IsBossFightLevel ? "Ben10BossGameMode" : "Ben10GameMode");
    }

    private static void OnLoaded(Scene scene, LoadSceneMode mode)
    {
        // Scenes that match none of these names get no objects built. No panel name starts with
        // "Ben10", so the mode check cannot capture a panel.
        if (scene.name == "LoadingScreen")
        {
            Add<BKLoadingScreen>(new GameObject("LoadingScreen"));
        }
        else if (scene.name.StartsWith("Ben10"))
        {
            BuildMode();
        }
        else if (Array.IndexOf(Panels, scene.name) >= 0)
        {
            BuildPanel(scene.name);
        }
    }

    /// <summary>The component of that type on the object, added if missing (as a required one is).</summary>
    internal static T Add<T>(GameObject go) where T : Component
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    internal static GameObject Node(GameObject parent, string name, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false, the position set next is relative to the parent.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    internal static T Child<T>(GameObject parent, string name, float x = 0f, float y = 0f) where T : Component
    {
        return Node(parent, name, x, y).AddComponent<T>();
    }


    private static AnimationCurve Linear()
    {
        return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    }

    private static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
    {
        BoxCollider2D box = Add<BoxCollider2D>(go);
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    private static void BuildMode()
    {
        Ben10GameManager gm = JalleTix.Instance.GameManager;
        Cam = BuildUIRoot();
        // With a size of 1, the view spans 2 world units vertically. The player at -0.8 and the
        // platforms at ±0.5 stay inside it.
        Cam.orthographicSize = 1f;
        Cam.gameObject.tag = "MainCamera";
        CameraShaker shaker = Add<CameraShaker>(Cam.gameObject);

        GameObject input = new GameObject("InputSettings");
        // The object stays inactive while its components are added and filled. Awake and OnEnable
        // are deferred until SetActive(true), so they see the fields already set. The same pattern
        // recurs below for the feedback, player, waves, mode, platform and panel objects.
        input.SetActive(false);
        Add<InputSettings>(input);
        InputAction horizontal = Child<InputAction>(Child<InputCamera>(input, "Camera").gameObject, "Horizontal");
        horizontal.action = EInputAction.Horizontal;
        horizontal.gesture = Add<BodyTrackingGesture>(horizontal.gameObject);
        ((BodyTrackingGesture)horizontal.gesture).cameraBodyTracking = new CameraBodyTracking();
        input.SetActive(true);

        GameObject fb = new GameObject("Feedback");
        fb.SetActive(false);
        Ben10FeedbackManager feedback = Add<Ben10FeedbackManager>(fb);
        feedback.shakparameters = new ShakParameter[0];
        FeedbackPanel border = Child<FeedbackPanel>(fb, "Border");
        Add<UIPanel>(border.gameObject);
        border.borderTexture = Add<UITexture>(border.gameObject);
        Add<FeedbackConfiguration>(border.gameObject);
        feedback.feedbackBorder = border;
        UIFloatingTextManager texts = Child<UIFloatingTextManager>(fb, "FloatingTexts");
        Add<UIPanel>(texts.gameObject);
        feedback.uiFloatingTextManager = texts;
        UIFloatingTextConfiguration conf = Add<UIFloatingTextConfiguration>(texts.gameObject);
        // This holder is never activated, so the templates under it never run. Their own active
        // flag stays true, so copies made outside the holder start active.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        conf.goodPrefab = FloatingText(prefabs, "GoodText");
        conf.badPrefab = FloatingText(prefabs, "BadText");
        conf.defaultPrefab = FloatingText(prefabs, "Text");
        // One warning template is shared by the wave manager and the trap manager.
        GameObject warning = FloatingText(prefabs, "TrapWarning");
        fb.SetActive(true);

        GameObject global = new GameObject("GlobalFeedback");
        global.tag = "GlobalFeedback";
        Child<TweenAlpha>(global, "Flash").enabled = false;
        Child<TweenAlpha>(global, "TrapFlash").enabled = false;
        Add<UISprite>(global);
        Add<AudioData>(new GameObject("MUS_Game")).clips = new List<AudioClip> { null };

        GameObject scene = new GameObject("Scene");
        scene.tag = "Scene";
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.SetActive(false);
        player.transform.SetParent(scene.transform, false);
        player.transform.localPosition = new Vector3(0f, -0.8f, 0f);
        Gameplay.CharacterController alien = Add<Gameplay.CharacterController>(player);
        Add<Spine.Unity.SkeletonAnimation>(player);
        CharacterCustomAnimator animator = Add<CharacterCustomAnimator>(player);
        foreach (ECharacterState s in Enum.GetValues(typeof(ECharacterState)))
        {
            // Only these four states loop; every other state plays once.
            bool loop = s == ECharacterState.Idle || s == ECharacterState.Dodge || s == ECharacterState.Stuck || s == ECharacterState.SuperPowerIdle;
            // Each state plays the animation named after itself.
            animator.CharacterAnimations.Add(new CharacterCustomAnimator.CharacterAnimation { CharacterState = s, AnimationName = new[] { s.ToString() }, IsLooping = loop, TimeScale = 1f });
        }
        Add<PunchManager>(player);
        Add<HealthManager>(player);
        Add<SuperPowerController>(player);
        player.SetActive(true);
        // The target box sits at the player's height of -0.8.
        Box(Node(scene, "BenTargetBox", 0f, -0.8f), 0.3f, 4f, true);
        Box(Node(scene, "DieBox"), 0.1f, 4f, true);
        // BossSpot is at (1.2, 0), the same point as the target of the fifth, special platform
        // below.
        GameObject bossSpot = Node(scene, "BossSpot", 1.2f, 0f);
        bossSpot.tag = "BossSpot";

        GameObject waves = new GameObject("Waves");
        waves.SetActive(false);
        waves.transform.SetParent(scene.transform, false);
        PlatformsManager platforms = Add<PlatformsManager>(waves);
        // The first four platforms are upper and lower, right and left, at x = ±1 and y = ±0.5.
        // The fifth has ESide.None, so it becomes the Special platform, hangs under its own
        // target, and sits on the boss spot.
        PlatformController[] spots = { Platform(scene, 1f, 0.5f, ESide.Right), Platform(scene, -1f, 0.5f, ESide.Left), Platform(scene, 1f, -0.5f, ESide.Right), Platform(scene, -1f, -0.5f, ESide.Left), Platform(scene, 1.2f, 0f, ESide.None) };
        // The field names passed to Set are strings, so renaming such a field is not caught when
        // compiling.
        Set(platforms, "platforms", spots);
        Set(platforms, "_groundPlatform", Child<SpriteRenderer>(waves, "Ground"));
        WaveManagerNew waveManager = Add<WaveManagerNew>(waves);
        // The three trap anchors sit on the platform targets: lower left, lower right and upper
        // right.
        Transform left = Node(scene, "TrapLeft", -1f, -0.5f).transform;
        Transform right = Node(scene, "TrapRight", 1f, -0.5f).transform;
        Transform top = Node(scene, "TrapTop", 1f, 0.5f).transform;
        // The order left, right, top is the same order used for the trap positions below.
        waveManager.TrapsAnchor = new[] { left, right, top };
        waveManager.warningPrefab = warning;
        TrapManageur traps = Add<TrapManageur>(waves);
        traps.trapPos = new[] { TrapPos(InstanceTrapSide.Left, left), TrapPos(InstanceTrapSide.Right, right), TrapPos(InstanceTrapSide.Top, top) };
        Set(traps, "_warningPrefab", warning);
        BossScriptManager boss = Add<BossScriptManager>(waves);
        boss.ObjectsToEnable = new GameObject[0];
        boss.ObjectsToDisable = new GameObject[0];
        // Min and max durations are set equal, so each boss state lasts a fixed time, for example
        // 1.5 s for the base attack.
        Set(boss, "_baseAttackState", Timed(EIAState.AttackBase, 1.5f));
        Set(boss, "_specialAttackState", Timed(EIAState.AttackSpe, 3f));
        Set(boss, "_recoveryState", Timed(EIAState.Recover, 2f));
        Set(boss, "_recoveredState", Timed(EIAState.Recouvered, 0.5f));
        Add<TutorialManager>(waves);
        Set(Add<ScriptedLevel>(waves), "_platformsManager", platforms);
        waves.SetActive(true);

        // This must run before the mode object is activated, so the world, level and alien data
        // already hold prefabs when the mode starts.
        FillLevelPrefabs(prefabs, gm);

        GameObject modeGo = new GameObject("Ben10GameMode");
        modeGo.SetActive(false);
        Ben10GameMode mode = Add<Ben10GameMode>(modeGo);
        mode.CameraShaker = shaker;
        mode.ValuesManager = Add<GameValueManageur>(modeGo);
        mode.WaveManagerRef = waveManager;
        mode.PlatFormsManagerRef = platforms;
        mode.trapManageur = traps;
        mode.FXOnSuccess = Fx(prefabs, "FXOnSuccess");
        mode.FXOnReachRustBucket = Fx(prefabs, "FXOnReachRustBucket");
        mode.AlienController = alien;
        mode.BossManager = boss;
        GameObject effect = new GameObject("SuperPowerEffect");
        effect.SetActive(false);
        Set(mode, "_superPowerEffectAnimation", Add<Animator>(effect));
        Set(mode, "_superPowerEffectTween", Child<TweenAlpha>(effect, "Tween"));

        Ben10LoadingState loading = Add<Ben10LoadingState>(modeGo);
        // The loading state loads every panel scene. Each load reaches OnLoaded, which then builds
        // that panel.
        loading.panelsToLoad = new List<string>(Panels);
        Ben10IntroState intro = Add<Ben10IntroState>(modeGo);
        // This wires the state chain: loading to intro; calibration to play to results; tutorial
        // to tuto results; boss start to fight to boss end to results. Celebration and game-play
        // end also lead to results. States given null get no out state here.
        State<Ben10GamePlayComeState>(modeGo, null, "PlayPanel");
        Ben10ResultsState results = State<Ben10ResultsState>(modeGo, null, "ResultPanel");
        Ben10GamePlayState play = State<Ben10GamePlayState>(modeGo, results, "PlayPanel");
        State<Ben10EndWaveState>(modeGo, null, "PlayPanel").pauseTime = 1f;
        State<Ben10CelebrationState>(modeGo, results).stateTime = 1f;
        State<Ben10GamePlayEndState>(modeGo, results, "NewEndgameAdScreen");
        BKCalibrationState calibration = State<BKCalibrationState>(modeGo, play, "CalibrationPanel");
        // There is a single centre step that must be held for 0.2 s.
        calibration.steps = new[] { new CalibrationStep { type = ECalibrationStep.Center, validationTimeRequired = 0.2f, failTimeLapse = -1f } };
        calibration.startCalibrationStepIndex = 0;
        ResultTutoState resultTuto = State<ResultTutoState>(modeGo, null);
        State<Ben10TutorialState>(modeGo, resultTuto, "PlayPanel");
        State<ResultTutoBossState>(modeGo, null);
        Bn10BossFightEndState bossEnd = State<Bn10BossFightEndState>(modeGo, results);
        Ben10BossFightState fight = State<Ben10BossFightState>(modeGo, bossEnd, "BossPlayPanel");
        fight.LightningEffect = Fx(prefabs, "Lightning");
        fight.bossExplosion = Fx(prefabs, "BossExplosion");
        State<Ben10BossFightStartState>(modeGo, fight, "BossPlayPanel");
        loading.OutState = intro;
        mode.EntryState = loading;
        mode.ExitState = Add<ExitState>(modeGo);
        modeGo.SetActive(true);
    }

    /// <summary>
    /// When no panel names are passed, panelsToShow is an empty list, not null.
    /// </summary>
    private static T State<T>(GameObject modeGo, AGameState outState, params string[] panels) where T : AGameState
    {
        T state = modeGo.AddComponent<T>();
        state.OutState = outState;
        state.panelsToShow = new List<string>(panels);
        return state;
    }

    private static TimedState Timed(EIAState state, float duration)
    {
        TimedState timed = new TimedState();
        timed.RelatedState = state;
        Set(timed, "_minDuration", duration);
        Set(timed, "_maxDuration", duration);
        return timed;
    }

    private static TrapManageur.TrapPosition TrapPos(InstanceTrapSide side, Transform t)
    {
        // TrapPosition is a value type filled field by field. Every field must be assigned before
        // it is returned, or this does not compile.
        TrapManageur.TrapPosition pos;
        pos.side = side;
        pos.transform = t;
        return pos;
    }

    private static PlatformController Platform(GameObject scene, float x, float y, ESide side)
    {
        Transform target = Node(scene, "Target", x, y).transform;
        GameObject go = new GameObject("Platform");
        go.SetActive(false);
        // Only the special platform is parented to its target; the others hang under the scene.
        go.transform.SetParent(side == ESide.None ? target : scene.transform, false);
        PlatformController platform = Add<PlatformController>(go);
        Add<SpriteRenderer>(go);
        // The edge is 1.6 units wide and centred on the platform.
        Add<EdgeCollider2D>(go).points = new[] { new Vector2(-0.8f, 0f), new Vector2(0.8f, 0f) };
        // The rule follows from side and height: None gives Special, y > 0 gives UpperPlatform,
        // and y = -0.5 gives LowerPlatform.
        platform.relevantRule = side == ESide.None ? ERule.Special : y > 0 ? ERule.UpperPlatform : ERule.LowerPlatform;
        platform.TargetTransform = target;
        platform.SpawnTransform = Node(go, "Spawn").transform;
        platform.JumperTransform = Node(go, "Jumper").transform;
        Box(platform.JumperTransform.gameObject, 0.1f, 0.4f, true);
        Set(platform, "_retractingSide", side);
        Set(platform, "tweenCurve", Linear());
        go.SetActive(true);
        return platform;
    }

    private static GameObject Fx(GameObject prefabs, string name)
    {
        return Node(prefabs, name);
    }

    private static GameObject FloatingText(GameObject prefabs, string name)
    {
        UIFloatingText text = Child<UIFloatingText>(prefabs, name);
        text.widget = Add<UILabel>(text.gameObject);
        return text.gameObject;
    }

    /// <summary>Sets the prefab fields of the world, level and alien assets, left empty in the data.</summary>
    private static void FillLevelPrefabs(GameObject prefabs, Ben10GameManager gm)
    {
        WorldData world = gm.currentWorld;
        // The minion and hostage get 50 health points, the monster 100.
        world.MinionPrefab = Mob(prefabs, EMobType.Minion, 50);
        world.MonsterPrefab = Mob(prefabs, EMobType.Monster, 100);
        world.HostagePrefab = Mob(prefabs, EMobType.Hostage, 50);
        world.TrapPrefabVertical = Trap(prefabs);
        world.TrapPrefabHorizontal = Trap(prefabs);
        world.TrapFeedback = Fx(prefabs, "TrapFeedback");
        // Every level of the world gets its own templates. They share the names "Projectile",
        // "BombProjectile" and "Boss" under the holder.
        foreach (LevelData level in world.Levels)
        {
            level.BossIcon = new Texture2D(1, 1);
            level.ProjectilePrefab = Missile<Projectile>(prefabs);
            level.BombProjectilePrefab = Missile<BombProjectile>(prefabs);
            level.BossPrefab = Boss(prefabs);
        }
        PunchController punch = Child<PunchController>(prefabs, "Punch");
        Set(punch, "tweeningCurve", Linear());
        AlienData alien = gm.CurrentAlienData;
        Set(alien, "_projectile", punch);
        Set(alien, "_FXHitMinion", Fx(prefabs, "FXHitMinion"));
        Set(alien, "_FXHitBoss", Fx(prefabs, "FXHitBoss"));
        Spine.Unity.SkeletonDataAsset skeleton = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
        // Only FightHigh and FightLow get durations, each 0.4 s.
        skeleton.animationDurations.Add(new Spine.Unity.SkeletonDataAsset.AnimationDuration { name = "FightHigh", duration = 0.4f });
        skeleton.animationDurations.Add(new Spine.Unity.SkeletonDataAsset.AnimationDuration { name = "FightLow", duration = 0.4f });
        Set(alien, "_skeletonDataAsset", skeleton);
    }

    private static MobController Mob(GameObject prefabs, EMobType type, int health)
    {
        MobController mob = Child<MobController>(prefabs, type.ToString());
        mob.Type = type;
        Set(mob, "healthPoints", health);
        SpineCustomAnimator animator = Add<SpineCustomAnimator>(mob.gameObject);
        Set(animator, "skeletonAnimationRef", Add<Spine.Unity.SkeletonAnimation>(mob.gameObject));
        mob.spineAnimatorRef = animator;
        foreach (EMobState s in Enum.GetValues(typeof(EMobState)))
        {
            animator.AnimationMappings.Add(new SpineCustomAnimator.AnimationMapping { MobState = s, AnimationName = s.ToString(), TimeScale = 1f });
        }
        // A gravity scale of 0 keeps mobs from falling. Their collider is solid rather than a
        // trigger.
        Add<Rigidbody2D>(mob.gameObject).gravityScale = 0f;
        Box(mob.gameObject, 0.1f, 0.1f, false);
        return mob;
    }

    private static GameObject Trap(GameObject prefabs)
    {
        Traps trap = Child<Traps>(prefabs, "Trap");
        trap.colliderRef = Box(trap.gameObject, 0.3f, 0.3f, true);
        trap.TrapDuration = 3f;
        return trap.gameObject;
    }

    private static T Missile<T>(GameObject prefabs) where T : TouchableObject
    {
        T missile = Child<T>(prefabs, typeof(T).Name);
        Add<SpriteRenderer>(missile.gameObject);
        Add<Rigidbody2D>(missile.gameObject);
        Box(missile.gameObject, 0.1f, 0.1f, true);
        Set(missile, "_FxOnDestroy", Fx(prefabs, "FxOnDestroy"));
        return missile;
    }

    private static IAController Boss(GameObject prefabs)
    {
        IAController boss = Child<IAController>(prefabs, "Boss");
        boss.gameObject.tag = "Boss";
        Box(boss.gameObject, 0.4f, 0.4f, false);
        Set(boss, "_hitPointsHandler", Add<HitPointsHandler>(boss.gameObject));
        Set(boss, "_skeletonAnimatorRef", Add<Spine.Unity.SkeletonAnimator>(boss.gameObject));
        Set(boss, "_animatorRef", Add<Animator>(boss.gameObject));
        Set(boss, "_projectileSpot", Node(boss.gameObject, "ProjectileSpot").transform);
        // Equal min and max make the bomb projectile frequency fixed at 1.
        boss._bombprojectileMinFrequency = 1f;
        boss._bombprojectileMaxFrequency = 1f;
        return boss;
    }

    private static void BuildPanel(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        Add<UIPanel>(go);
        switch (name)
        {
            case "PlayPanel":
                // The panel is also kept in a static field so tests can reach it after the scene
                // load.
                PlayPanel play = Hud = Add<PlayPanel>(go);
                play.MonsterCountLabel = Child<UILabel>(go, "Time");
                play.ScoreLabel = Child<UILabel>(go, "Score");
                play.HealthBar = Child<UISprite>(go, "Health");
                play.PowerBar = new[] { Child<UISprite>(go, "Power") };
                play.PowerGlow = new UISprite[0];
                Set(play, "_alienIcon", Child<UISprite>(go, "Icon"));
                Set(play, "_healthAnimator", Child<Animator>(go, "HealthAnim"));
                play.ProgressBarPos = Node(go, "Progress").transform;
                play.EmptyProgressionPart = Child<UISprite>(go, "Empty").gameObject;
                play.ProgressionPart = Child<UISprite>(go, "Part").gameObject;
                play.ProgressionEnd = Child<UISprite>(go, "End").gameObject;
                SmachSuperPower button = Child<SmachSuperPower>(go, "SuperPower", 0f, -0.95f);
                button.colliderRef = Box(button.gameObject, 0.2f, 0.2f, true);
                button.tweenOnFull = new TweenScale[0];
                button.tweenAlphaOnFull = new TweenAlpha[0];
                button.tweenOnHit = Add<TweenScale>(button.gameObject);
                play.SmachSuperpower = button;
                break;
            case "PausePanel":
                Add<PausePanel>(go).lockedButton = new UISprite[0];
                // The button becomes active again before the panel does, so its components first
                // run when the panel activates at the end.
                ResumeButton = Child<BKButton>(go, "Resume", 0.5f, 0.5f);
                ResumeButton.gameObject.SetActive(false);
                ResumeButton.behaviour = BKButton.EButtonBehaviour.RumbleOnly;
                ResumeButton.eventKey = BKEventType.TogglePause.ToString();
                Add<BoxCollider>(ResumeButton.gameObject).size = new Vector3(0.3f, 0.3f, 0f);
                ResumeButton.gameObject.SetActive(true);
                break;
            case "HomeConfirmationPanel":
                Add<HomeConfirmationPanel>(go).label = Child<UILabel>(go, "Label");
                break;
            case "NewEndgameAdScreen":
                NewEndGameAdScreen ad = Add<NewEndGameAdScreen>(go);
                ad.ScoreLabel = Child<UILabel>(go, "Score");
                ad.HighScorePointLabel = Child<UILabel>(go, "HighScore");
                ad.WaveLabel = Child<UILabel>(go, "Wave");
                break;
            case "ResultPanel":
                Results = Add<ResultPanel>(go);
                Results.ScoreLabel = Child<UILabel>(go, "Score");
                Results.HighScorePointLabel = Child<UILabel>(go, "HighScore");
                Results.TitleLabel = Child<UILabel>(go, "Title");
                Results.screenshotPreview = Child<UITexture>(go, "Preview");
                Results.screenshotPreviewMiniatures = new UITexture[0];
                // There are three stars, each with its scale tween off until enabled.
                Results.starScore = new[] { Star(go), Star(go), Star(go) };
                Results.btNext = Node(go, "Next");
                Results.unlockAlienPopUp = Child<UnlockAlienPopUp>(go, "Unlock");
                Results.unlockAlienPopUp.alienName = Child<UILabel>(go, "AlienName");
                Results.unlockAlienPopUp.alienIcon = Child<UISprite>(go, "AlienIcon");
                break;
            case "CalibrationPanel":
                BKCalibrationPanel calibration = Add<BKCalibrationPanel>(go);
                calibration.selector = Child<SingleSelectionGroup>(go, "Selector");
                calibration.selector.widgets = new SelectableWidget[0];
                calibration.spritesToFill = new UISprite[0];
                break;
            case "TutoPanel":
                TutoBkPanel tuto = Add<TutoBkPanel>(go);
                tuto.TutoWidgets = new TutoBkPanel.TutoWidget[0];
                Set(tuto, "_commonWidgets", new UIWidget[0]);
                break;
            case "BossIntroPanel":
                BossIntroPanel intro = Add<BossIntroPanel>(go);
                intro.FirstAnim = Child<Animator>(go, "First");
                intro.FirstAnim.runtimeAnimatorController = new RuntimeAnimatorController();
                intro.SecondAnim = Child<Animator>(go, "Second");
                intro.SecondAnim.runtimeAnimatorController = new RuntimeAnimatorController();
                break;
            case "BossPlayPanel":
                BossHud = Add<BossPlayPanel>(go);
                BossHud.HealthBar = Child<UISprite>(go, "Health");
                BossHud.BossHealthBar = Child<UISprite>(go, "BossHealth");
                Set(BossHud, "_alienIcon", Child<UISprite>(go, "Icon"));
                Set(BossHud, "_bossIcon", Child<UISprite>(go, "BossIcon"));
                Set(BossHud, "_healthAnimator", Child<Animator>(go, "HealthAnim"));
                Set(BossHud, "_bossHealthAnimator", Child<Animator>(go, "BossHealthAnim"));
                break;
            case "MoveLeftBossPanel":
                MovePanel = Add<MoveLeftBossPanel>(go);
                // Hotspot positions are viewport fractions measured from the top, the same space
                // Reach writes the hand into.
                MovePanel.hotspotLeft = Spot(go, 0.2f, 0.5f);
                MovePanel.hotSpotLeftHead = Spot(go, 0.2f, 0.2f);
                break;
        }
        go.SetActive(true);
    }

    private static UISprite Star(GameObject panel)
    {
        UISprite star = Child<UISprite>(panel, "Star");
        Add<TweenScale>(star.gameObject).enabled = false;
        return star;
    }

    private static HotSpot Spot(GameObject panel, float x, float y)
    {
        HotSpot spot = Child<HotSpot>(panel, "HotSpot");
        spot.BoundsProcessingType = HotSpot.EBoundsProcessingType.UseViewportPosition;
        spot.position2D = new Vector2(x, y);
        // Each hotspot covers 0.15 of the viewport on each axis.
        spot.size = new Vector2(0.15f, 0.15f);
        return spot;
    }

    /// <summary>
    /// Puts the right hand of the simulated player on a world point, as the hotspots see it
    /// through the GUI camera (viewport y from the top).
    /// </summary>
    internal static void Reach(Vector3 world)
    {
        // Hotspots read viewport coordinates with y from the top, so y is flipped here. A point at
        // viewport y 0.8 becomes 0.2.
        Vector3 v = Cam.WorldToViewportPoint(world);
        MotionCapture.SimulatedTracker.SetRightHand(v.x, 1f - v.y);
    }

    internal static void RestHands()
    {
        // A coordinate of 2 lies outside the 0 to 1 viewport on the x axis for the right hand and
        // on y for both hands, so neither hand can sit inside a hotspot.
        MotionCapture.SimulatedTracker.SetRightHand(2f, 2f);
        MotionCapture.SimulatedTracker.SetLeftHand(-2f, 2f);
    }
}
