using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

abstract class GameManager : IGameManager
{
    //private
    private readonly float      _baseFixedTime;                         // original fixed timer setting

    /// Games modes
    protected GameMode _currentGameMode = null;
    protected List<GameMode> _gameModes = null;
    protected string _currentGameModeName = null;
    private AsyncOperation _loadingAO = null;

    //constructor
    public GameManager()
    {
        _gameModes = new List<GameMode>();
        // Captured once at construction so the original physics step can be restored later.
        _baseFixedTime = Time.fixedDeltaTime;
    }

    //properties
    internal float BaseFixedTimeScale { get { return _baseFixedTime; } }

    /// <summary>
    /// Get the current game mode name
    /// </summary>
    /// <returns>Current game mode name</returns>
    internal string GetCurrentGameModeName()
    {
        return _currentGameModeName;
    }

    /// <summary>
    /// Get the current game mode
    /// </summary>
    /// <typeparam name="T">Game mode type</typeparam>
    /// <returns>Current game mode</returns>
    internal T GetCurrentGameMode<T>() where T : GameMode
    {
        return (T)_currentGameMode;
    }

    /// <summary>
    /// Register a game mode
    /// </summary>
    /// <param name="gm">Game mode to register</param>
    internal override void RegisterGameMode(GameMode gm)
    {
        _gameModes.Add(gm);
        // Registering makes the mode current and enters it immediately. The previously current
        // mode is not exited here.
        _currentGameMode = gm;

        if (null != _currentGameMode)
        {
            _currentGameMode.Enter();
        }
    }

    /// <summary>
    /// Unregister a game mode
    /// </summary>
    /// <param name="gm">Game mode to unregister</param>
    internal override void UnRegisterGameMode(GameMode gm)
    {
        _gameModes.Remove(gm);
        if (null != gm)
        {
            gm.Exit();
        }

        // Exit runs even for a mode that isn't current. The current reference is cleared only when
        // it matches.
        if (gm == _currentGameMode)
        {
            _currentGameMode = null;
        }
    }

    /// <summary>
    /// Request a game mode by name
    /// </summary>
    /// <param name="gmName">Gamemode name</param>
    /// <param name="a_data">Loading data, to pass parameters through levels</param>
    internal override void RequestGameModeByName(string gmName, LoadingData a_data=null)
    {
        if(a_data == null)
        {
            // Default loading data carries only the mode name.
            a_data = new LoadingData(gmName, string.Empty);
        }

        string[] gameModeNameList = GetGameModeNameList();
        foreach (string name in gameModeNameList)
        {
            // Names missing from GetGameModeNameList are ignored: nothing loads and the current
            // name stays unchanged.
            if (name.CompareTo(gmName) == 0)
            {
                // Stored statically before the loading screen scene starts, so that scene can read
                // it.
                BKLoadingScreen.data = a_data;
                _currentGameModeName = gmName;
                    this.LoadLevel(gmName);
                return;
            }
        }
    }

    /// <summary>
    /// Check if level is fully loaded.
    /// </summary>
    /// <returns>Is loading complete</returns>
    internal bool IsLoadingComplete { get { return (null == _loadingAO) || _loadingAO.isDone; } }

    private void LoadLevel(string _LevelToLoad)
    {
        // The single-mode load replaces everything with the loading screen, then the target loads
        // additively, leaving both scenes loaded together.
        SceneManager.LoadScene("LoadingScreen");
        _loadingAO = SceneManager.LoadSceneAsync(_LevelToLoad, LoadSceneMode.Additive);
    }
}
