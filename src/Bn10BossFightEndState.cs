/*
 * Plays the end of a boss fight. Enter unfolds all platforms and takes the scene transform. Manage
 * then moves that transform one unit per second along its x axis until its local x is no longer
 * negative, then snaps it to zero. After that it moves to the tutorial boss results or to
 * OutState. For example, a scene starting at x = -2 takes about two seconds.
 */
using UnityEngine;

public class Bn10BossFightEndState : AGameState
{
	private Ben10GameMode _gm;
	#region AState
	internal override int stateID
	{
		get
		{
			return (int)Ben10GameMode.EBen10State.BossFightEnd;
		}
	}

	internal override bool Pausable 
	{ 
		get { return true; } 
	} 

	private bool _next;
	private Transform _sceneTr;


	internal override void Enter ()
	{
		_gm = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
		base.Enter ();
		DoCameraEffect();
		_gm.AlienController.IsFacingToTheRight = false;
	}

	internal override int Manage ()
	{
		if(_sceneTr!=null){
			if(_sceneTr.localPosition.x<0f)
			{
				_sceneTr.Translate(Time.deltaTime,0f,0f);

			}else{
					// Snapping to zero drops any overshoot from the last frame's step.
					_sceneTr.localPosition = Vector2.zero;
					_next=true;
			}
		}


		if (_next) {
			// Tutorial levels go to their own results state; any other level uses OutState, which
			// must be set.
			if (Singleton<JalleTix>.Instance.GameManager.isATutoLevel) {
				return (int)Ben10GameMode.EBen10State.ResultTutoBoss;
			}
			return OutState.stateID;
		}
		return base.Manage();
	}

	internal override void Exit ()
	{
		base.Exit();
	}
	#endregion

	#region CameraZoom

	private void DoCameraEffect()
	{
		_sceneTr = GameObject.FindGameObjectWithTag("Scene").transform;
		_gm.PlatFormsManagerRef.UnfoldAllPlatforms();
	}
	#endregion
}
