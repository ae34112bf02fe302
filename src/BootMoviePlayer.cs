/*
 * When the video closes, sends NotifyNextBootScene to this object and its ancestors.
 */
using UnityEngine;
using System.Reflection;

public class BootMoviePlayer : VideoPlayer {
    [Obfuscation(Exclude = true)]
    protected override void OnVideoClose() {
        SendMessageUpwards("NotifyNextBootScene");
    }
}
