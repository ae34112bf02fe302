using UnityEngine;

/// <summary>
/// Windows are signed second offsets from TrackEventTime, tested from tightest to widest: Mellatro,
/// then Hot, then Nice. A window that opens before the event needs a negative Before value.
/// </summary>
public class TrackAction : TrackEvent
{
	public delegate void ActionScoreHandler(EScore _Score, int _ActionId, float _Time);

	public static event ActionScoreHandler OnActionScore;

	public static float NiceBeforeSec;
	public static float HotBeforeSec;
	public static float MellatroBeforeSec;
	public static float MellatroAfterSec;
	public static float HotAfterSec;
	public static float NiceAfterSec;

	public int EvalDuration
	{
		get;
		set;
	}

	public int TrackCounterEventId { get; set; }

	public int TrackSecondaryEventId { get; set; }

	public TrackAction(float _eventTime, int _id) : base (_eventTime, _id){
		EvalDuration = 0;
	}
	
	public override float ActivationTime
	{
		get
		{
			// Activates at the start of the Nice window: an event at 10.0 s with NiceBeforeSec
			// -0.3 activates at 9.7 s.
			return TrackEventTime + NiceBeforeSec;
		}
	}
	
	public override void OnActivate(float _trackTime) {

	}
	
	public override bool ActiveUpdate(float _trackTime) {

		float timeA = .0f;

		if (timeA < 0.0f)
		{
			// Miss event
			OnActionScore(EScore.Miss, TrackEventId, _trackTime);
			return true;
		}
		// Past the end of the Nice window the event always scores and closes.
		if(_trackTime >= (TrackEventTime + NiceAfterSec))
		{
			// After the missing time
			if (timeA > 0.2f)
			{
				OnActionScore(EScore.Nice, TrackEventId, _trackTime);
			}
			else{
				OnActionScore(EScore.Miss, TrackEventId, _trackTime);
			}
			return true;
		}

		if(timeA > 0.2f)
		{
			// Otherwise we received an action event
			float deltaTime = _trackTime - TrackEventTime;

			// Mellatro also needs timeA above 0.9. Inside the Hot window, timeA above 0.4 scores
			// Hot, otherwise Nice.
			if(deltaTime >= MellatroBeforeSec && deltaTime <= MellatroAfterSec && timeA > 0.9f)
			{
				OnActionScore(EScore.Mellatro, TrackEventId, _trackTime);
				return true;
			}
			if(deltaTime >= HotBeforeSec && deltaTime <= HotAfterSec)
			{
				if(timeA > 0.4f)
				{
					OnActionScore(EScore.Hot, TrackEventId, _trackTime);
				}
				else{
					OnActionScore(EScore.Nice, TrackEventId, _trackTime);
				}
				return true;
			}
			if(deltaTime >= NiceBeforeSec && deltaTime <= NiceAfterSec)
			{
				OnActionScore(EScore.Nice, TrackEventId, _trackTime);
				return true;
			}
		}
		// false keeps the event active for the next update.
		return false;
	}
}
