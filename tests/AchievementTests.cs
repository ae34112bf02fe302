using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
    private static BKSessionAchievementManager Manager { get { return Singleton<JalleTix>.Instance.AchievementManager; } }

    /// <summary>A scene's achievement object, registered when it starts.</summary>
    private static T Build<T>(bool repeatable, int sessionLimit) where T : TargetAchievement
    {
        GameObject go = new GameObject("Achievement");
        // Inactive while its fields are filled in, so that on activation the achievement registers
        // with its key, target, reward and session limit already set.
        go.SetActive(false);
        T ach = go.AddComponent<T>();
        ach.key = EAchievementKey.AchievementTest;
        ach.isRepeatable = repeatable;
        ach.baseTargetScore = 10f;
        ach.reward = go.AddComponent<BKCoinsReward>();
        if (sessionLimit > 0)
        {
            go.AddComponent<AchievementSessionConstraint>().maxUnlockPerSession = sessionLimit;
        }
        go.SetActive(true);
        // One frame lets the object start and register before the test uses the manager.
        RunFrames(1);
        return ach;
    }

    [Fact]
    public void AchievementProgressesUnlocksWithinItsSessionLimitIsClaimedAndIsReadBackFromTheProfile()
    {
        List<BKEventType> events = new List<BKEventType>();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.AchievementUnlocked, e => events.Add(e.type));
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.AchievementClaimed, e => events.Add(e.type));
        Build<AccumulationAchievement>(true, 1);
        Manager.StartSession();
        // 4 of the target of 10 gives no unlock, but the progress is kept and saved.
        Assert.False(Manager.TryUnlockAchievement(EAchievementKey.AchievementTest, 4f));
        Singleton<JalleTix>.Instance.ProfileManager.Save();

        Singleton<JalleTix>.Instance.Initialize();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.AchievementUnlocked, e => events.Add(e.type));
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.AchievementClaimed, e => events.Add(e.type));
        AccumulationAchievement ach = Build<AccumulationAchievement>(true, 1);
        // The 4 is read back from the saved profile after Initialize.
        Assert.Equal(4f, ach.Data<AccumulationAchievementData>().totalAccumulation);
        Manager.StartSession();
        Assert.True(Manager.TryUnlockAchievement(EAchievementKey.AchievementTest, 6f));
        // The session limit of 1 blocks a second unlock in the same session even at the full
        // target.
        Assert.False(Manager.TryUnlockAchievement(EAchievementKey.AchievementTest, 10f));
        Assert.Equal(1, Manager.SessionUnlockCount(EAchievementKey.AchievementTest));
        Manager.ClaimReward(EAchievementKey.AchievementTest);
        // A second claim of the same unlock raises no event, so the list holds only one
        // AchievementClaimed.
        Manager.ClaimReward(EAchievementKey.AchievementTest);
        Manager.StartSession();
        Assert.True(Manager.TryUnlockAchievement(EAchievementKey.AchievementTest, 10f));
        Assert.Equal(new[] { BKEventType.AchievementUnlocked, BKEventType.AchievementClaimed, BKEventType.AchievementUnlocked }, events);

        // No Save comes before this Initialize, so the asserts below need the unlocks and the
        // claim to have reached the profile on their own.
        Singleton<JalleTix>.Instance.Initialize();
        ach = Build<AccumulationAchievement>(true, 1);
        Assert.True(Manager.IsAchieved(EAchievementKey.AchievementTest));
        Assert.Equal(2, ach.data.completionCount);
        Assert.Equal(1, ach.data.claimedCount);
    }

    [Fact]
    public async Task StageAchievementsCompleteOnceEachRaisedTargetAndStop()
    {
        StageAchievement stage = Build<StageAchievement>(false, 0);
        await UnlockWithin2s(500f);
        Assert.Equal(1, stage.data.completionCount);
        Assert.False(await UnlockWithin2s(500f));

        // Deleting the profile lets the next achievement start from zero progress.
        System.IO.File.Delete(System.IO.Path.Combine(DataDir, "Profile0.sav"));
        Singleton<JalleTix>.Instance.Initialize();
        AccumulationStageAchievement accumulation = Build<AccumulationStageAchievement>(true, 0);
        accumulation.onCompletionFlatModifier = 10f;
        // The target starts at 10 and is raised by 10 after each completion. A score of 25 passes
        // 10 and 20 but not 30, so there are two completions.
        Assert.True(Manager.TryUnlockAchievement(EAchievementKey.AchievementTest, 25f));
        Assert.Equal(2, accumulation.data.completionCount);

        System.IO.File.Delete(System.IO.Path.Combine(DataDir, "Profile0.sav"));
        Singleton<JalleTix>.Instance.Initialize();
        accumulation = Build<AccumulationStageAchievement>(false, 0);
        await UnlockWithin2s(500f);
        Assert.Equal(1, accumulation.data.completionCount);
    }

    /// <summary>A loop that never ends fails the test instead of hanging it.</summary>
    private static Task<bool> UnlockWithin2s(float score)
    {
        // WaitAsync throws TimeoutException after two seconds. The work started by Task.Run is not
        // stopped by it.
        return Task.Run(() => Manager.TryUnlockAchievement(EAchievementKey.AchievementTest, score)).WaitAsync(System.TimeSpan.FromSeconds(2));
    }
}
