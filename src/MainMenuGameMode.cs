/*
 * Main menu game mode. On Enter it caches the game manager and, only while lockedLevels is null,
 * fills it from LevelData, so lock state set later is not overwritten on later entries. OnGoTo
 * maps button strings to menu state requests.
 */
using UnityEngine;

class MainMenuGameMode : BKMenuGameMode
{
    public enum ERequestedWebVew
    {
        TOS,
        Privacy,
        ADS,
        AMT
    }

    public LevelSelectionData LevelData;

	public Ben10GameManager gm;

    internal ERequestedWebVew requestedWebVew;

    #region Registering System Methods
    internal override void Enter()
    {
        base.Enter();
        gm = JalleTix.Instance.GameManager;
		InitLevelsValue();
	}

    #endregion

    #region Event Callback Methods

    protected override void OnGoTo(BKEventParameter a_args)
    {
        // "Private" and "MoreCN" only log a message, and unknown strings do nothing.
        switch (a_args.strArgs)
        {
            case "Credits":
				GetCurrentState().RequestState((int) EMenuStateID.Credits);
                break;
            case "Private":
                Debug.Log("Private policy");
                break;
            case "MoreCN":
                Debug.Log("more about CN");
                break;
			case "AdvancedMenu":
				GetCurrentState().RequestState((int) EMenuStateID.SecondaryMenu);
				break;
			case "Settings":
				GetCurrentState().RequestState((int) EMenuStateID.NewSettings);
				break;
			case "Gallery":
				GetCurrentState().RequestState((int) EMenuStateID.Gallery);
				break;
            case "PrivacyPolicy":
                GetCurrentState().RequestState((int)EMenuStateID.PrivacyPolicy);
                break;
        }
    }


	#endregion


	void InitLevelsValue()
	{
		if (gm.lockedLevels == null)
		{
            // Same length and order as LevelData.Levels, which LevelSelectionHUB and
            // LevelSelectionPanel then search by name.
            gm.lockedLevels = new Level[LevelData.Levels.Length];
            for (int i = 0; i < LevelData.Levels.Length; i++)
            {
                gm.lockedLevels[i] = LevelData.Levels[i];
            }
        }
    }
}
