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
        MobController target = Mobs(EMobState.Run, EMobState.Idle, EMobState.Slapped).Where(m => m.Type != EMobType.Hostage)
            .OrderBy(m => Vector3.Distance(m.transform.position, hero)).FirstOrDefault();
        if (target != null) ActionScene.Reach(target.transform.position); else ActionScene.RestHands();
    }

    /// <summary>Runs frames, moving the hand before each, until the condition holds (false after the limit).</summary>
    private bool RunUntil(Func<bool> done, Action hand = null, int limit = 3000)
    {
        for (int i = 0; i < limit; i++)
        {
            if (Mode != null && _states.LastOrDefault() != Mode.State) _states.Add(Mode.State);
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
        Action<MobController> escaping = m => before = Mode.scoreData.score;
        Action<MobController> escaped = m => { if (m.Type == EMobType.Hostage) bonus = Mode.scoreData.score - before; };
        WaveManagerNew.OnWaveBegan += began;
        MobController.OnTriggerCollision += escaping;
        MobController.OnMobReachItsGoal += escaped;
        ActionScene.Boot("W1L1");
        ActionScene.RestHands();
        LevelData level = JalleTix.Instance.GameManager.levelSelected;

        Assert.True(RunUntil(() => Mobs(EMobState.Run).Any()));
        MobController first = Mobs(EMobState.Run).First();
        Vector3 spot = Mode.PlatFormsManagerRef.GetNextSpawningPlatform(first.spawnSport).SpawnTransform.position;
        Assert.InRange(Vector3.Distance(spot, first.transform.position), 0f, 0.2f);
        Assert.InRange(int.Parse(ActionScene.Hud.MonsterCountLabel.text), (int)level.Waves[0].WaveTime - 3, (int)level.Waves[0].WaveTime - 1);

        Assert.True(RunUntil(() => Health < 100));
        Assert.Equal(EMobType.Minion, first.Type);
        Assert.Equal(100 - level.MinionDamage, Health);
        Assert.Equal(0.9f, ActionScene.Hud.HealthBar.fillAmount, 3);

        Assert.True(RunUntil(() => Mode.scoreData.score > 0, Fight));
        Assert.Equal(Mode.ValuesManager.MinionScore, Mode.scoreData.score);
        Assert.Equal(Mode.ValuesManager.MinionGainPower, Mode.power);
        Assert.Equal("500", ActionScene.Hud.ScoreLabel.text);

        Assert.True(RunUntil(() => bonus != 0f, Fight));
        Assert.Equal(Mode.ValuesManager.HosatageBonusScore, bonus);

        Assert.True(RunUntil(() => Object.FindObjectsOfType<Traps>().Any(), Fight));
        Assert.Equal(2, Object.FindObjectsOfType<UIFloatingText>().Count(t => t.name.StartsWith("TrapWarning")));
        Traps trap = Object.FindObjectOfType<Traps>();
        int health = Health;
        Assert.True(RunUntil(() => Mode.AlienController.IsStuck, () => ActionScene.Reach(trap.transform.position), 60));
        Assert.Equal(health, Health);

        Assert.True(RunUntil(() => Mode.State == 4, Fight));
        Assert.Equal(2, waves);
        Assert.Equal(new[] { 2, 2017, 2, 2017, 2, 14, 4 }, _states.SkipWhile(s => s != 2).ToArray());
        WaveManagerNew.OnWaveBegan -= began;
        MobController.OnTriggerCollision -= escaping;
        MobController.OnMobReachItsGoal -= escaped;
    }

    [Fact]
    public void AFullGaugeAndTwoTouchesFireTheBlastThatClearsTheMobs()
    {
        ActionScene.Boot("W1L1");
        ActionScene.RestHands();
        Assert.True(RunUntil(() => Mode.power >= Mode.maxPower, Fight));
        Assert.True(RunUntil(() => Mobs(EMobState.Run).Count(m => m.Type != EMobType.Hostage) >= 2));
        MobController[] targets = Mobs(EMobState.Run, EMobState.Idle).Where(m => m.Type != EMobType.Hostage).ToArray();
        float score = Mode.scoreData.score;
        Vector3 button = ActionScene.Hud.SmachSuperpower.transform.position;
        Assert.True(RunUntil(() => Mode.AlienController.IsInSuperPower, () => ActionScene.Reach(button), 150));
        ActionScene.RestHands();
        RunFrames(2);
        Assert.All(targets, m => Assert.Contains(m.currentState, new[] { EMobState.Ejected, EMobState.Destroyed }));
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
        Assert.True(RunUntil(() => (level = Object.FindObjectOfType<ScriptedLevel>()).TutoState == ETutoState.PunchMinions));
        Assert.Equal(8, Mode.State);
        TutorialSettings settings = JalleTix.Instance.GameManager.TutorialSettings;
        Assert.False(settings.IsTutoValidated(ETutoID.Punch));

        Assert.True(RunUntil(() => level.TutoState != ETutoState.PunchMinions, Fight));
        Assert.Equal(ETutoState.SuperPower, level.TutoState);
        RunFrames(1);
        Assert.True(settings.IsTutoValidated(ETutoID.Punch));
        Assert.Equal(Mode.maxPower, Mode.power);

        Vector3 button = ActionScene.Hud.SmachSuperpower.transform.position;
        Assert.True(RunUntil(() => level.TutoState != ETutoState.SuperPower, () => ActionScene.Reach(button), 600));
        ActionScene.RestHands();
        Assert.Equal(ETutoState.Traps, level.TutoState);
        Assert.True(RunUntil(() => Object.FindObjectsOfType<Traps>().Any()));
        Assert.Equal(Mode.trapManageur.trapPos[(int)InstanceTrapSide.Right].transform.position, Object.FindObjectOfType<Traps>().transform.position);
        Assert.True(RunUntil(() => level.TutoState == ETutoState.LeftTrap));
        Assert.True(RunUntil(() => Mode.State == 11));
        Assert.Equal(ETutoState.End, level.TutoState);
        Assert.True(settings.IsLevelTutoDisabled);
        Assert.Equal(JalleTix.Instance.GameManager.levelSelected.getStar(Mode.scoreData.score), JalleTix.Instance.HighScoreManager.tmpStarForTuto);
    }

    [Fact]
    public void SkippingTheTutorialStartsTheLevel()
    {
        ActionScene.Boot("W1L1", "Ben10TutoGameMode");
        Assert.True(RunUntil(() => Mode.State == 8));
        JalleTix.Instance.EventManager.FireEvent(BKEventType.Decline);
        Assert.True(RunUntil(() => Mode.State == 2, limit: 30));
        Assert.Equal(new[] { 8, 2002, 1, 2 }, _states.SkipWhile(s => s != 8).ToArray());
        Assert.True(JalleTix.Instance.GameManager.TutorialSettings.IsLevelTutoDisabled);
        Assert.Equal(0, Mode.WaveManagerRef.currentWaveIndex);
    }

    [Fact]
    public void Explore()
    {
        ActionScene.Boot("W1L1", "Ben10TutoGameMode");
        ActionScene.RestHands();
        ScriptedLevel sl = null;
        for (int i = 0; i < 1500; i++)
        {
            if (Mode != null && Mode.State == 8) Fight();
            RunFrames(1);
            if (Mode == null) continue;
            if (sl == null) sl = Object.FindObjectOfType<ScriptedLevel>();
            if (i % 30 == 0) Console.WriteLine(i + " st=" + Mode.State + " tuto=" + (sl == null ? "-" : sl.TutoState.ToString()) + " ts=" + Time.timeScale + " pow=" + Mode.power + " hp=" + Health + " mobs=" + string.Join(",", Mobs(EMobState.Run, EMobState.Idle).Select(m => m.Type + "@" + m.transform.position.x.ToString("0.0"))) + " traps=" + Object.FindObjectsOfType<Traps>().Length);
        }
    }
}
