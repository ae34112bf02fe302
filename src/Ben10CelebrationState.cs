/*
 * Plays a timed celebration. For stateTime seconds it spawns a hostage at a random corner every
 * hostageTimer seconds and takes one screenshot halfway through, then returns OutState.
 */
using Gameplay;
using UnityEngine;
internal class Ben10CelebrationState : AGameState
{
    internal override int stateID { get { return (int)Ben10GameMode.EBen10State.Celebration; } }
    public float stateTime = 5f;
    private HostageSpawner hostageSpaneur;
    private float stateTimer;
    private float timer;
    public float hostageTimer = 0.5f;
    private Ben10GameMode _gm;
    private bool screenTacked;
    internal override void Enter() {
        base.Enter();
        screenTacked = false;
        _gm = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        if (hostageSpaneur == null)
        {
            hostageSpaneur = new HostageSpawner();
            hostageSpaneur.Init(Singleton<JalleTix>.Instance.GameManager.currentWorld);
        }
        // timer is not reset here, so the first entry spawns a hostage on its first frame, while
        // later entries continue from the leftover value.
        stateTimer = stateTime;
    }
    internal override int Manage() {

        stateTimer -= Time.deltaTime;
        timer -= Time.deltaTime;
        
        if(timer <= 0)
        {
            // The integer overload excludes the upper bound, so the values run from 0 to 3 and
            // each picks one of the four corners.
            switch (Random.Range(0, 4))
            {
                case 0: hostageSpaneur.Spawn(ESpot.BottomLeft); break;
                case 1: hostageSpaneur.Spawn(ESpot.BottomRight); break;
                case 2: hostageSpaneur.Spawn(ESpot.TopLeft); break;
                case 3: hostageSpaneur.Spawn(ESpot.TopRight); break;
                default: Debug.Log("bug rand"); break;
                

            }
            timer = hostageTimer;
        }
        

        // With stateTime 5 the screenshot happens once stateTimer drops to 2.5; screenTacked
        // limits it to one per entry.
        if (!screenTacked && stateTimer <= (stateTime / 2))
        {
            ScreenshotManager.TackScreenshot(new Rect());
            screenTacked = true;
        }

        if (stateTimer <= 0)
        {
            return OutState.stateID;
        }
        return base.Manage();
    }

}
