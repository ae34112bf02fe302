using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay;
using GameData;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ActionModeTests : GameTest
{
    private readonly List<int> _states = new List<int>();
    private readonly List<Action> _undo = new List<Action>();

    public override void Dispose()
    {
        // Removes the handlers that each test added to static events, so no handler outlives its
        // test or writes into its locals.
        _undo.ForEach(a => a());
        base.Dispose();
    }

    private static Ben10GameMode Mode { get { return ActionScene.Mode; } }

    private static int Health { get { return Mode.AlienController.GetComponent<HealthManager>().CurrentHealth; } }

    private static IEnumerable<MobController> Mobs(params EMobState[] states)
    {
        return Object.FindObjectsOfType<MobController>().Where(m => states.Contains(m.currentState));
    }

    /// <summary>The simulated player's hand goes to the nearest minion or monster still on the platforms.</summary>
    private static void Fight()
    {
        Vector3 hero = Mode.AlienController.transform.position;
        // Hostages are never targeted. Equal distances go to the mob found first, because OrderBy
        // is stable. With no target, the hands rest.
        MobController target = Mobs(EMobState.Run, EMobState.Idle, EMobState.Slapped).Where(m => m.Type != EMobType.Hostage)
            .OrderBy(m => Vector3.Distance(m.transform.position, hero)).FirstOrDefault();
        if (target != null) ActionScene.Reach(target.transform.position); else ActionScene.RestHands();
    }

    /// <summary>Runs frames, moving the hand before each, until the condition holds (false after the limit).</summary>
    private bool RunUntil(Func<bool> done, Action hand = null, int limit = 3000)
    {
        for (int i = 0; i < limit; i++)
        {
            // Only changes of state are recorded, so repeats collapse. LastOrDefault is 0 on an
            // empty list, so a first state of 0 is never recorded.
            if (Mode != null && _states.LastOrDefault() != Mode.State) _states.Add(Mode.State);
            // Frames run while the mode or its score data is missing count against the limit
            // without the condition or the hand being tried.
            if (Mode != null && Mode.scoreData != null && done()) return true;
            if (hand != null && Mode != null && Mode.scoreData != null) hand();
            RunFrames(1);
        }
        return false;
    }

    [Fact]
    public void ALevelRunsItsWavesAndEndsInCelebrationThenResults()
    {
        int waves = 0;
        float before = 0f, bonus = 0f;
        Action<WaveManagerNew> began = w => waves++;
        // The score when a mob hits its trigger is the baseline. A hostage reaching its goal then
        // gives the bonus as the difference.
        Action<MobController> escaping = m => before = Mode.scoreData.score;
        Action<MobController> escaped = m => { if (m.Type == EMobType.Hostage) bonus = Mode.scoreData.score - before; };
        WaveManagerNew.OnWaveBegan += began;
        MobController.OnTriggerCollision += escaping;
        MobController.OnMobReachItsGoal += escaped;
        _undo.Add(() => { WaveManagerNew.OnWaveBegan -= began; MobController.OnTriggerCollision -= escaping; MobController.OnMobReachItsGoal -= escaped; });
        ActionScene.Boot("W1L1");
        ActionScene.RestHands();
        LevelData level = JalleTix.Instance.GameManager.levelSelected;

        Assert.True(RunUntil(() => Mobs(EMobState.Run).Any()));
        MobController first = Mobs(EMobState.Run).First();
        Vector3 spot = Mode.PlatFormsManagerRef.GetNextSpawningPlatform(first.spawnSport).SpawnTransform.position;
        // The first minion appears within 0.2 units of the spawn point of the platform that
        // follows its spot.
        Assert.InRange(Vector3.Distance(spot, first.transform.position), 0f, 0.2f);
        Assert.Same(GameObject.FindGameObjectWithTag("Scene").transform, first.transform.parent);
        // The count shows 1 to 3 below the first wave's WaveTime. For example, a WaveTime of 30
        // allows 27 to 29.
        Assert.InRange(int.Parse(ActionScene.Hud.MonsterCountLabel.text), (int)level.Waves[0].WaveTime - 3, (int)level.Waves[0].WaveTime - 1);

        Assert.True(RunUntil(() => Health < 100));
        Assert.Equal(EMobType.Minion, first.Type);
        Assert.Equal(100 - level.MinionDamage, Health);
        // With full health at 100, a fill of 0.9 matches 90 left, so this level's MinionDamage is
        // 10.
        Assert.Equal(0.9f, ActionScene.Hud.HealthBar.fillAmount, 3);

        float score = 0f, power = 0f, gained = 0f, charged = 0f;
        Action<MobController> punched = m => { score = Mode.scoreData.score; power = Mode.power; };
        // Only an ejected minion counts. The score and power gained are measured from the moment
        // it was smashed.
        Action<MobController> counted = m => { if (m.currentState == EMobState.Ejected && m.Type == EMobType.Minion) { gained = Mode.scoreData.score - score; charged = Mode.power - power; } };
        MobController.OnMobSmashed += punched;
        _undo.Add(() => MobController.OnMobSmashed -= punched);
        Mode.UpdateView += counted;
        Assert.True(RunUntil(() => gained != 0f, Fight));
        Assert.Equal(Mode.ValuesManager.MinionScore, gained);
        Assert.Equal(Mode.ValuesManager.MinionGainPower, charged);
        Assert.Equal(string.Format("{0:n0}", Mode.scoreData.score), ActionScene.Hud.ScoreLabel.text);

        Assert.True(RunUntil(() => bonus != 0f, Fight));
        Assert.Equal(Mode.ValuesManager.HosatageBonusScore, bonus);

        Assert.True(RunUntil(() => Object.FindObjectsOfType<Traps>().Any(), Fight));
        // Each trap comes with two warning labels.
        Assert.Equal(2, Object.FindObjectsOfType<UIFloatingText>().Count(t => t.name.StartsWith("TrapWarning")));
        Traps trap = Object.FindObjectOfType<Traps>();
        int health = Health;
        // Touching the trap sticks the hero but costs no health.
        Assert.True(RunUntil(() => Mode.AlienController.IsStuck, () => ActionScene.Reach(trap.transform.position), 60));
        Assert.Equal(health, Health);

        Assert.True(RunUntil(() => Mode.State == 4, Fight));
        Assert.Equal(2, waves);
        Assert.NotEmpty(Mode.screenshotList);
        // The distinct states from the first 2 onward, across the level's two waves to the end.
        Assert.Equal(new[] { 2, 2017, 2, 2017, 2, 14, 4 }, _states.SkipWhile(s => s != 2).ToArray());
    }

    [Fact]
    public void AFullGaugeAndTwoTouchesFireTheBlastThatClearsTheMobs()
    {
        ActionScene.Boot("W1L1");
        ActionScene.RestHands();
        Assert.True(RunUntil(() => Mode.power >= Mode.maxPower, Fight));
        // Waits for a monster to be running more than 3 s into the wave, so the blast has targets.
        Assert.True(RunUntil(() => Mode.WaveManagerRef.waveTimer > 3f && Mobs(EMobState.Run).Any(m => m.Type == EMobType.Monster), Fight));
        Vector3 button = ActionScene.Hud.SmachSuperpower.transform.position;
        MobController[] targets = null;
        float score = 0f;
        // The targets and the score are taken every frame up to the one in which the superpower
        // starts, so they are what the blast hit.
        Assert.True(RunUntil(() => Mode.AlienController.IsInSuperPower, () =>
        {
            targets = Mobs(EMobState.Run, EMobState.Idle, EMobState.Slapped).Where(m => m.Type != EMobType.Hostage).ToArray();
            score = Mode.scoreData.score;
            ActionScene.Reach(button);
        }, 150));
        Assert.NotEmpty(targets);
        ActionScene.RestHands();
        // Two frames are enough for every target to be ejected or destroyed.
        RunFrames(2);
        Assert.All(targets, m => Assert.Contains(m.currentState, new[] { EMobState.Ejected, EMobState.Destroyed }));
        // At least MinionScore per target. For example, 4 targets at 100 add 400 or more.
        Assert.True(Mode.scoreData.score >= score + targets.Length * Mode.ValuesManager.MinionScore);
        Assert.True(RunUntil(() => !Mode.AlienController.IsInSuperPower, limit: 200));
        Assert.Equal(0f, Mode.power);
        Assert.Equal(0f, ActionScene.Hud.PowerBar[0].fillAmount);
    }

    [Fact]
    public void ATutorialLevelAdvancesOnThePlayersActionsToItsResults()
    {
        ActionScene.Boot("W1L1", "Ben10TutoGameMode");
        ActionScene.RestHands();
        ScriptedLevel level = null;
        // The assignment in the condition keeps the level found on the last frame.
        Assert.True(RunUntil(() => (level = Object.FindObjectOfType<ScriptedLevel>()).TutoState == ETutoState.PunchMinions));
        Assert.Equal(8, Mode.State);
        TutorialSettings settings = JalleTix.Instance.GameManager.TutorialSettings;
        Assert.False(settings.IsTutoValidated(ETutoID.Punch));

        Assert.True(RunUntil(() => level.TutoState != ETutoState.PunchMinions, Fight));
        Assert.Equal(ETutoState.SuperPower, level.TutoState);
        // The Punch validation is checked one frame after the tutorial state moves on.
        RunFrames(1);
        Assert.True(settings.IsTutoValidated(ETutoID.Punch));
        Assert.Equal(Mode.maxPower, Mode.power);

        Vector3 button = ActionScene.Hud.SmachSuperpower.transform.position;
        Assert.True(RunUntil(() => level.TutoState != ETutoState.SuperPower, () => ActionScene.Reach(button), 600));
        ActionScene.RestHands();
        Assert.Equal(ETutoState.Traps, level.TutoState);
        Assert.True(RunUntil(() => Object.FindObjectsOfType<Traps>().Any()));
        // The tutorial's first trap is placed on the right side.
        Assert.Equal(Mode.trapManageur.trapPos[(int)InstanceTrapSide.Right].transform.position, Object.FindObjectOfType<Traps>().transform.position);
        Assert.True(RunUntil(() => level.TutoState == ETutoState.LeftTrap));
        Assert.True(settings.IsTutoValidated(ETutoID.TrapRightReleased));
        Assert.True(RunUntil(() => settings.IsTutoValidated(ETutoID.TrapLeftReleased)));
        Assert.Equal(ETutoState.LeftTrap, level.TutoState);
        Assert.True(RunUntil(() => Mode.State == 11));
        Assert.Equal(ETutoState.End, level.TutoState);
        Assert.True(settings.IsLevelTutoDisabled);
        Assert.Equal(JalleTix.Instance.GameManager.levelSelected.getStar(Mode.scoreData.score), JalleTix.Instance.HighScoreManager.tmpStarForTuto);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(DataDir, "scores", "scores.sav")));
    }

    [Fact]
    public void SkippingTheTutorialStartsTheLevel()
    {
        ActionScene.Boot("W1L1", "Ben10TutoGameMode");
        Assert.True(RunUntil(() => Mode.State == 8));
        JalleTix.Instance.EventManager.FireEvent(BKEventType.Decline);
        // After Decline, the level has to start within 30 frames.
        Assert.True(RunUntil(() => Mode.State == 2, limit: 30));
        Assert.Equal(new[] { 8, 2002, 1, 2 }, _states.SkipWhile(s => s != 8).ToArray());
        Assert.True(JalleTix.Instance.GameManager.TutorialSettings.IsLevelTutoDisabled);
        Assert.Equal(0, Mode.WaveManagerRef.currentWaveIndex);
    }

    [Fact]
    public void ABossAttacksLosesFiftyAHitAndItsDeathWinsTheLevel()
    {
        int projectiles = 0, bombs = 0, minions = 0, traps = 0;
        Action<Projectile> shot = p => projectiles++;
        Action<BombProjectile> bomb = b => bombs++;
        Action<MobController> minion = m => minions++;
        Action<GameObject> trap = t => traps++;
        Projectile.OnTriggerCollision += shot;
        BombProjectile.OnSmashed += bomb;
        MobController.OnTriggerCollision += minion;
        TrapManageur.OnTrapTriggered += trap;
        _undo.Add(() => { Projectile.OnTriggerCollision -= shot; BombProjectile.OnSmashed -= bomb; MobController.OnTriggerCollision -= minion; TrapManageur.OnTrapTriggered -= trap; });
        ActionScene.Boot("W1L3");
        ActionScene.RestHands();
        Assert.True(RunUntil(() => Mode.State == 5));
        IAController boss = GameObject.FindGameObjectWithTag("Boss").GetComponent<IAController>();
        Assert.Equal(GameObject.FindGameObjectWithTag("BossSpot").transform.position, boss.transform.position);
        Assert.True(RunUntil(() => ActionScene.MovePanel.gameObject.activeSelf));
        // These hand positions are held until state 6, up to 100 frames.
        MotionCapture.SimulatedTracker.SetRightHand(0.2f, 0.5f);
        MotionCapture.SimulatedTracker.SetLeftHand(0.2f, 0.2f);
        Assert.True(RunUntil(() => Mode.State == 6, limit: 100));
        ActionScene.RestHands();

        Assert.True(RunUntil(() => boss.State == EIAState.Recover, () =>
        {
            BombProjectile b = Object.FindObjectOfType<BombProjectile>();
            Traps t = Object.FindObjectOfType<Traps>();
            // A bomb is reached only while it is below y = -0.5 and none has been smashed. A trap
            // is reached only after that, so each hazard is met.
            if (bombs == 0 && b != null && b.transform.position.y < -0.5f) ActionScene.Reach(b.transform.position);
            else if (traps == 0 && t != null) ActionScene.Reach(t.transform.position);
            else ActionScene.RestHands();
        }));
        Assert.True(projectiles > 0 && bombs > 0 && minions > 0 && traps > 0);
        // Projectiles, bombs and minions cost 10 each, and a trap costs 20. For example, 2, 1, 1
        // and 1 leave 100 - 40 - 20 = 40.
        Assert.Equal(100 - 10 * (projectiles + bombs + minions) - 20 * traps, Health);

        Assert.True(RunUntil(() => boss.GetComponent<HitPointsHandler>()._currentHitPoints < 150, () => ActionScene.Reach(boss.transform.position), 60));
        // One punch takes the boss from 150 to 100 hit points, a fill of 100/150 ≈ 0.667.
        Assert.Equal(100, boss.GetComponent<HitPointsHandler>()._currentHitPoints);
        Assert.Equal(100f / 150f, ActionScene.BossHud.BossHealthBar.fillAmount, 3);

        // The boss is hit only while it recovers. Otherwise the hands rest.
        Assert.True(RunUntil(() => Mode.State == 4, () => { if (boss.State == EIAState.Recover) ActionScene.Reach(boss.transform.position); else ActionScene.RestHands(); }));
        Assert.Equal(new[] { 6, 7, 4 }, _states.SkipWhile(s => s != 6).ToArray());
        Assert.False(Mode.lose);
        Assert.Equal(EIAState.Die, boss.State);
        Assert.True(new HighScoreManager().getHighScore("W1L3") >= Mode.ValuesManager.BossScore);
        AlienData next = JalleTix.Instance.GameManager.aliensData.GetAlienData(AlienType.DiamondHead);
        Assert.True(RunUntil(() => !next.IsLocked, limit: 30));
        // After being relocked, the alien reads back as unlocked from a fresh profile manager, so
        // the unlock was saved.
        next.IsLocked = true;
        new DefaultProfileManager();
        Assert.False(next.IsLocked);
    }

    [Fact]
    public void ResultsSaveStarsScoresAndUnlocksAndTheirButtonsRequestModes()
    {
        ActionScene.Boot("W2L1");
        Ben10GameManager gm = JalleTix.Instance.GameManager;
        Assert.True(RunUntil(() => Mode.scoreData.score >= 3000, Fight));
        ActionScene.RestHands();
        Assert.True(RunUntil(() => Mode.State == 4));
        Assert.True(Mode.lose);
        float score = Mode.scoreData.score;
        int stars = gm.levelSelected.getStar(score);
        // Reaching 3000 and then resting the hands gives a lost level that still earns at least
        // two stars.
        Assert.True(stars >= 2);
        Assert.True(RunUntil(() => !string.IsNullOrEmpty(ActionScene.Results.TitleLabel.text), limit: 30));
        Assert.Equal(Localization.Get("GAME_HUB_LOOSE"), ActionScene.Results.TitleLabel.text);
        Assert.Equal(string.Format("{0:n0}", score), ActionScene.Results.ScoreLabel.text);

        HighScoreManager saved = new HighScoreManager();
        Assert.Equal(score, saved.getHighScore("W2L1"));
        Assert.Equal(stars, saved.getStarForLvl("W2L1"));
        RunFrames(5);
        ScoreManager history = new ScoreManager(5);
        history.Load();
        RunFrames(5);
        Assert.Contains(history.GetScoresForGameMode<BaseScoreData>(0, "", 0), s => s.score == score);
        // The same read-back as for the alien: the saved unlock of W2L2 outlives the relock.
        gm.SetLevelLock("W2L2", true);
        new DefaultProfileManager();
        Assert.False(gm.lockedLevels.First(l => l.name == "W2L2").locked);

        JalleTix.Instance.EventManager.FireEvent(BKEventType.QuitGame);
        Assert.Equal("BKMenuGameMode", Mode.ExitState.GameModeName);
        JalleTix.Instance.EventManager.FireEvent(BKEventType.PlayAgain);
        Assert.Equal("Ben10GameMode", Mode.ExitState.GameModeName);
        // After three frames, Continue runs the same mode on Levels[1] of ClownWorld.
        JalleTix.Instance.EventManager.FireEvent(BKEventType.Continue);
        RunFrames(3);
        Assert.Equal("Ben10GameMode", gm.GetCurrentGameModeName());
        Assert.Equal("ClownWorld", gm.currentWorld.name);
        Assert.Same(gm.currentWorld.Levels[1], gm.levelSelected);
    }

    [Fact]
    public void AMonsterPunchedOutOnItsPlatformFreesItsSpot()
    {
        ActionScene.Boot("W1L1");
        ActionScene.RestHands();
        MobController monster = null;
        Assert.True(RunUntil(() => (monster = Mobs(EMobState.Run).FirstOrDefault(m => m.Type == EMobType.Monster)) != null, Fight));
        ESpot spot = monster.spawnSport;
        Assert.True(RunUntil(() => monster.currentState == EMobState.Ejected, () => ActionScene.Reach(monster.transform.position), 60));
        // Stops either at state 14 or when a non-monster runs from the freed spot. The assert
        // below needs the second case.
        Assert.True(RunUntil(() => Mode.State == 14 || Mobs(EMobState.Run).Any(m => m.spawnSport == spot && m.Type != EMobType.Monster), Fight));
        Assert.NotEqual(14, Mode.State);
    }

    [Fact]
    public void APausedGameResumesWithThePausePanelsMotionButton()
    {
        ActionScene.Boot("W1L1");
        ActionScene.RestHands();
        Assert.True(RunUntil(() => Mode.State == 2));
        JalleTix.Instance.EventManager.FireEvent(BKEventType.TogglePause);
        Assert.True(Mode.isInPause);
        Assert.Equal(0f, Time.timeScale);
        Vector3 button = ActionScene.ResumeButton.transform.position;
        // Unscaled time is used because timeScale is 0 while paused. The hand must stay on the
        // button for 1 to 2 s.
        float start = Time.unscaledTime;
        Assert.True(RunUntil(() => !Mode.isInPause, () => ActionScene.Reach(button), 90));
        Assert.InRange(Time.unscaledTime - start, 1f, 2f);
        Assert.Equal(Mode.timeScale, Time.timeScale);
    }

    [Fact]
    public void WithAnAdLoadedTheReviveRestartsTheWave()
    {
        // Set before Boot so the ad is loaded when the revive is offered.
        GoogleMobileAds.Common.StandInAdClient.SimulateNextLoadSucceeds();
        ActionScene.Boot("W1L1");
        ActionScene.RestHands();
        Assert.True(RunUntil(() => Mode.State == 3));
        Assert.Equal(0, Health);
        Assert.Equal(0f, Time.timeScale);
        // The revive resumes at the index one past the one read at death, with that wave's full
        // WaveTime.
        int wave = Mode.WaveManagerRef.currentWaveIndex + 1;
        JalleTix.Instance.EventManager.FireEvent(BKEventType.ConfirmAds);
        Assert.True(RunUntil(() => Mode.State == 2, limit: 60));
        Assert.Equal(new[] { 3, 2000, 2 }, _states.SkipWhile(s => s != 3).ToArray());
        Assert.Equal(100, Health);
        Assert.False(Mode.lose);
        Assert.Equal(wave, Mode.WaveManagerRef.currentWaveIndex);
        Assert.Equal(JalleTix.Instance.GameManager.levelSelected.Waves[wave].WaveTime, Mode.WaveManagerRef.waveTimer);
        Assert.Equal(Mode.timeScale, Time.timeScale);
    }

    [Fact]
    public void ThePunchAnimationPlaysAndItsEndReturnsTheCharacterToIdle()
    {
        ActionScene.Boot("W1L1");
        ActionScene.RestHands();
        Assert.True(RunUntil(() => Mode.State == 2));
        CharacterCustomAnimator animator = Mode.AlienController.GetComponent<CharacterCustomAnimator>();
        Assert.Equal(ECharacterState.Idle, animator.previousAnim.CharacterState);
        Assert.True(RunUntil(() => animator.previousAnim.CharacterState != ECharacterState.Idle, Fight));
        Assert.Contains(animator.previousAnim.CharacterState, new[] { ECharacterState.FightHigh, ECharacterState.FightLow });
        ActionScene.RestHands();
        float start = Time.time;
        Assert.True(RunUntil(() => animator.previousAnim.CharacterState == ECharacterState.Idle, limit: 60));
        // The punch lasts 0.4 s, within one frame either way.
        Assert.InRange(Time.time - start, 0.4f - Time.deltaTime, 0.4f + Time.deltaTime);
    }
}
