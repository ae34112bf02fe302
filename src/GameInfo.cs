using System;
using UnityEngine;

//<PRIROLOR>
#pragma warning disable 0168 // variable is declared but never used

/// <summary>
/// Stores the game ID and provides a means to 
/// apply the test ID only in test builds.
/// </summary>
[System.Serializable]
public class GameInfo
{
    [SerializeField]
    string _gameID;

    [SerializeField]
    string _testGameID;

    public string GetGameID()
    {
        // The test ID is used only in development builds or the editor, and only when it is
        // non-empty.
        return Debug.isDebugBuild && !String.IsNullOrEmpty(_testGameID) ? _testGameID : _gameID;
    }
}
//</PRIROLOR>
