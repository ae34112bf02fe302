/*
 * Pauses between waves, then chooses where play continues. Enter puts the alien in its idle
 * animation and sets levelend when no waves remain. It then builds a congratulation message from
 * the current wave index. After pauseTime seconds, Manage returns BossFightStart if the wave
 * manager reports a boss-fight level, otherwise Play.
 */
#region

using UnityEngine;

#endregion

internal class Ben10EndWaveState : AGameState
{
    public GameObject TitleFloatingTextPrefab;

    #region Public Config

    public float pauseTime = 8f;

    #endregion Public Config

    #region Private Interface

    #region Var

    private float actualTime;
    private float finalTime;
    private Ben10GameMode gm;

    #endregion Var

    #endregion Private Interface

    internal override int stateID => (int)EState.EndWave;

    internal override void Enter()
    {
        base.Enter();
        gm = JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();

       gm.AlienController.SwitchAnimation(GameData.ECharacterState.Idle);

        // actualTime starts at Time.time and Manage adds scaled deltaTime to it. For example,
        // entering at Time.time 20 with pauseTime 8 gives finalTime 28, reached after 8 s of
        // accumulated frame time.
        finalTime = Time.time + pauseTime;
        actualTime = Time.time;

        string message;
        // Zero remaining waves marks the level as finished before Play is entered again.
        if (gm.WaveManagerRef.GetRemainingWaveCount() == 0)
        {
            message = "Great!" + '\n' + "You completed" + '\n' + "the last wave!";

            gm.levelend = true;
        }
        else
        {
            // Indexes 0 to 5 have their own wording; any higher index uses the generic message.
            switch (JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>()
                .WaveManagerRef.currentWaveIndex)
            {
                case 0:
                    message = "Great!" + '\n' + "You completed" + '\n' + "the first wave!";
                    break;

                case 1:
                    message = "Great!" + '\n' + "You completed" + '\n' + "the second wave!";

                    break;

                case 2:
                    message = "Great!" + '\n' + "You completed" + '\n' + "the third wave!";

                    break;

                case 3:
                    message = "Great!" + '\n' + "You completed" + '\n' + "the fourth wave!";

                    break;

                case 4:
                    message = "Great!" + '\n' + "You completed" + '\n' + "the fifth wave!";

                    break;

                case 5:
                    message = "Great!" + '\n' + "You completed" + '\n' + "the sixth wave!";

                    break;

                default:
                    message = "Wow!" + '\n' + "You completed" + '\n' + "so many waves!";

                    break;
            }
        }
    }

    internal override int Manage()
    {
        actualTime += Time.deltaTime;

        if (actualTime >= finalTime)
        {
            // The boss check comes first, so a boss level never goes back to Play from here.
            if (gm.WaveManagerRef.IsCurrentLevelBossFight())
            {
                Debug.Log("Boss Fight ! Exit to " + (int)Ben10GameMode.EBen10State.BossFightStart);
                return (int)Ben10GameMode.EBen10State.BossFightStart;
            }
            
            Debug.Log("Next Wave ! Exit to " + (int)Ben10GameMode.EBen10State.Play);
            return (int)Ben10GameMode.EBen10State.Play;
        }

        return base.Manage();
    }
}
