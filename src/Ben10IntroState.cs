/*
 * Starts the level's music and intro, then routes play. On boss levels it stops the current music,
 * plays bossMusicName and takes introDuration from the BossIntroPanel animation. Manage then
 * returns BossFightStart once timer reaches it. On other levels it plays the world's music and
 * immediately requests Tutorial or Come, depending on the tutorial setting. The first entry of the
 * instance also releases the object pool.
 */
#region

using UnityEngine;

#endregion

internal class Ben10IntroState : AGameState
{
    public UITweener[] hudBackgroundTweener;

    #region Public Config

    public float introDuration = 3f;
    public string musicName = "MUS_Game";
    public string bossMusicName = "MUS_Boss_Game";

    #endregion Public Config

    private float timer;
    private Ben10GameMode gm;
    private bool firstTime = true;

    internal override int stateID => (int)EState.Intro;

    internal override bool Pausable => false;

    internal override void Enter()
    {
        base.Enter();

        timer = 0f;

        gm = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();

        if (JalleTix.Instance.GameManager.levelSelected.IsBossFightLevel)
        {
            // The boss music starts after stopping gm.musicID, like the normal branch.
            if (gm.musicID != -1)
            {
                JalleTix.Instance.AudioManager.StopSound(gm.musicID);
            }

            gm.musicID = JalleTix.Instance.AudioManager.Play2DSound(bossMusicName, true);
        }
        else
        {
            // An empty musicName leaves the current music untouched.
            if (musicName != string.Empty)
            {
                if (gm.musicID != -1)
                {
                    JalleTix.Instance.AudioManager.StopSound(gm.musicID);
                }

                // Writes the world's track into the first clip of the shared audio entry, so
                // musicName plays that world's music.
                JalleTix.Instance.AudioManager.AudioDB.GetAudioData(musicName).clips[0] =
                    JalleTix.Instance.GameManager.currentWorld.WorldMusic;

                gm.musicID = JalleTix.Instance.AudioManager.Play2DSound(musicName, true);
            }
        }

        JalleTix.Instance.AudioManager.Play2DSound("SFX_GameStart");

        if (firstTime)
        {
            Gameplay.ObjectsPoolerNew.Instance.ReleasePool();
        }

        if (!JalleTix.Instance.GameManager.levelSelected.IsBossFightLevel)
        {
            if (JalleTix.Instance.GameManager.TutorialSettings.IsLevelTutoDisabled)
            {
                JalleTix.Instance.GameManager.isATutoLevel = false;
                RequestState((int)Ben10GameMode.EBen10State.Come);
            }
            else
            {
                JalleTix.Instance.GameManager.isATutoLevel = true;
                RequestState((int)Ben10GameMode.EBen10State.Tutorial);
            }
        }
        else
        {
            // Overwrites the configured introDuration and needs at least one BossIntroPanel to
            // exist.
            introDuration = JalleTix.Instance.UIManager.GetPanel<BossIntroPanel>()[0].GetAnimTime();
        }

        firstTime = false;
    }

    internal override int Manage()
    {
        // Only boss levels leave from here; on other levels the state change was already requested
        // in Enter.
        if (timer >= introDuration && JalleTix.Instance.GameManager.levelSelected.IsBossFightLevel)
        {
            return (int)Ben10GameMode.EBen10State.BossFightStart;
        }

        timer += Time.deltaTime;
        return base.Manage();
    }


    internal override void Exit()
    {
        base.Exit();
    }
}
