/*
 * Menu mode that keeps a stack of visited menu state IDs so the player can step back. On entry a
 * state is pushed unless a back step is underway. On exit it is popped unless the state asks to
 * stay. Going back pops the current ID and assigns the one below it to State.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

class BKMenuGameMode : GameMode
{
    protected bool _goingBack = false;
    protected Stack<int> _stateHistory = new Stack<int>();

    internal override int gameMode
    {
        get
        {
            return (int)EDefaultGameMode.Menu;
        }
    }

    internal override void Enter()
    {
        base.Enter();
        // Keeps the device screen from dimming while in the menus.
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
    }

    protected override void Update()
    {
        base.Update();
    }

    internal override void Exit()
    {
        base.Exit();
    }

    internal void StateEnter(BKMenuState state)
    {
        //every gesture or input we have in the mother ship should be clear in the new menu state
        Singleton<JalleTix>.Instance.GestureManager.TearDown();

        Input.gyro.enabled = false;

        //put current state in history
        if (!_goingBack)
        {
            _stateHistory.Push(state.stateID);
        }
        // _goingBack stays set from GoBackToPreviousState until this line, so during a back step
        // neither StateEnter pushes nor StateExit pops.
        _goingBack = false;

        // Only the first panel of the current state is checked. The back button shows only when
        // the state wants it and an earlier entry exists.
        BKMenuPanel menuPan = Singleton<JalleTix>.Instance.UIManager.GetPanel(GetCurrentState().panelsToShow[0]) as BKMenuPanel;
        //Go back button
        if (menuPan != null)
        {
            if (state.needsBackButton && _stateHistory.Count > 1)
            {
                menuPan.ShowBackButton();
            }
            else
            {
                menuPan.HideBackButton();
            }
        }
    }

    internal void StateExit(BKMenuState state)
    {
        if (!_goingBack && !state.shouldStayInStack)
        {
            _stateHistory.Pop();
        }
    }

    private int GetPreviousStateId()
    {
        if (_stateHistory.Count > 1)
        {
            // Example: with history 3, 5, 8 and 8 on top, this pops 8 and returns 5, which stays
            // on the stack as the new top.
            _stateHistory.Pop();
            return _stateHistory.Peek();
        }
        else
            return -1;
    }

    internal bool HasPreviousState()
    {
        return (_stateHistory.Count > 1);
    }

    internal void GoBackToPreviousState()
    {
        if (this.HasPreviousState())
        {
            _goingBack = true;
            this.State = this.GetPreviousStateId();
        }
    }
}
