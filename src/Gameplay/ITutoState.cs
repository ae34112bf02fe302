/*
 * Contract for a tutorial state with Init, Begin, PlaySequence and End, plus a done flag, fail
 * counts and the current sequence index.
 */
namespace Gameplay
{
	internal interface ITutoState
	{
		bool IsDone { get; set; }
		int MaxFailCount { get; set; }
		int FailCount { get; set; }
		int CurrentSequence { get; set; }

		void Init(TutoBkPanel viewPanel, GameData.ETutoID relatedWidgetGroupId);
		void Begin();
		void PlaySequence(int sequenceIndex);
		void End();
	}
}
