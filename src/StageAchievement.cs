using UnityEngine;

internal class StageAchievement : TargetAchievement {

    public float onCompletionFlatModifier = 100;
    public float onCompletionMultiplier = 1;

    internal override float TargetScore() {
        // Basic TargetScore = baseScore. If we want to get a desired progress(complete a stage/cycle), we need to
        // COMPLETE it atleast one time, and will only need one more apart from the completing-one
        return (baseTargetScore + (onCompletionFlatModifier * data.claimedCount) + (baseTargetScore * Mathf.Pow(onCompletionMultiplier, data.claimedCount))) - baseTargetScore;
    }
    
    /// <summary>
    /// Target for the next completion, from completionCount; TargetScore uses claimedCount instead.
    /// With base 100, flat 100, multiplier 1 and 2 completions: 100 + 200 + 100 - 100 = 300.
    /// </summary>
    internal virtual float RealTargetScore() {
        return baseTargetScore + (onCompletionFlatModifier * data.completionCount) + (baseTargetScore * Mathf.Pow(onCompletionMultiplier, data.completionCount)) - baseTargetScore;
    }

    internal override bool TryUnlock(float a_newScore) {
        TargetAchievementData td = _data as TargetAchievementData;
        bool un = false;
        if (a_newScore > td.bestShot) {
            td.bestShot = a_newScore;
        }

        // One high score can clear several raised targets at once. The loop ends when the target
        // rises past the score or Complete refuses (a non-repeatable achievement already complete).
        if (a_newScore >= RealTargetScore()) {
            while (a_newScore >= RealTargetScore() && base.Complete())
                un = true;
        }
        return un;
    }
}
