// The start: the engine player's part. It builds what the boot scene held, then runs frames; each
// line of standard input names a key (Return, Escape, UpArrow …) pressed for one frame.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Boot
{
    /// <summary>Frames run after the boot and after each key, so that the game settles.</summary>
    public const int SettleFrames = 30;

    /// <summary>Builds the boot scene's EntryPoint object with the fields its scene set.</summary>
    public static GameObject BuildEntryPoint()
    {
        GameObject go = new GameObject("EntryPoint");
        go.SetActive(false);
        EntryPoint entry = go.AddComponent<EntryPoint>();
        go.AddComponent<CoroutineScheduler>();
        go.AddComponent<DebugSettings>();
        entry.networkManager = go.AddComponent<NetworkManager>();
        entry.GameModeToStart = "BKMenuGameMode";
        entry.BootSceneSequence = new List<string>();
        go.SetActive(true);
        return go;
    }

    public static int Main()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Directory.GetCurrentDirectory(), "persistent"));
        }
        MotionCapture.SimulatedTracker.Install();
        Debug.Log("[Host] boot");
        BuildEntryPoint();
        Run(SettleFrames);
        string line;
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            KeyCode key;
            if (!Enum.TryParse(line.Trim(), true, out key))
            {
                Debug.LogWarning("[Host] unknown key " + line.Trim());
                continue;
            }
            Debug.Log("[Host] key " + key);
            Input.SimulateKey(key, true);
            PlayerLoop.RunFrame();
            Input.SimulateKey(key, false);
            Run(SettleFrames);
        }
        Debug.Log("[Host] end after " + Time.frameCount + " frames");
        return 0;
    }

    private static void Run(int frames)
    {
        for (int i = 0; i < frames && !PlayerLoop.QuitRequested; i++) PlayerLoop.RunFrame();
    }
}
