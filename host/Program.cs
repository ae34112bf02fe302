// The start: the engine player's part. It builds what the boot scene held, then runs a frame every
// fixed step of real time; each line of standard input, read beside it, names a key (Return,
// Escape, UpArrow …) pressed for one frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;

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
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        Thread reader = new Thread(delegate ()
        {
            string read;
            while ((read = Console.ReadLine()) != null) lines.Enqueue(read);
            lines.Enqueue(null);
        });
        reader.IsBackground = true;
        reader.Start();
        Run(SettleFrames);
        // Once standard input has ended, the settle frames left before the end.
        int left = -1;
        while (!PlayerLoop.QuitRequested && left != 0)
        {
            string line;
            KeyCode key = KeyCode.None;
            if (left < 0 && lines.TryDequeue(out line))
            {
                if (line == null)
                {
                    left = SettleFrames;
                }
                else if (!Enum.TryParse(line.Trim(), true, out key))
                {
                    Debug.LogWarning("[Host] unknown key " + line.Trim());
                }
                else
                {
                    Debug.Log("[Host] key " + key);
                    Input.SimulateKey(key, true);
                }
            }
            Frame();
            if (key != KeyCode.None) Input.SimulateKey(key, false);
            if (left > 0) left--;
        }
        Debug.Log("[Host] end after " + Time.frameCount + " frames");
        return 0;
    }

    private static readonly Stopwatch _clock = Stopwatch.StartNew();
    private static long _frames;

    /// <summary>Runs one frame, then waits until the next fixed step of real time.</summary>
    private static void Frame()
    {
        PlayerLoop.RunFrame();
        _frames++;
        int wait = (int)(_frames * Time.Step * 1000f - _clock.ElapsedMilliseconds);
        if (wait > 0) Thread.Sleep(wait);
    }

    private static void Run(int frames)
    {
        for (int i = 0; i < frames && !PlayerLoop.QuitRequested; i++) Frame();
    }
}
