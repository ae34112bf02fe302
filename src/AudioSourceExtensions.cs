/*
 * Adds internal category helpers to AudioSource. GetCategory returns AudioCategory.None for every
 * source.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public static class AudioSourceExtensions
{
    internal static void ApplyCategoryVolume(this AudioSource src, AudioCategory cat)
    {
    }
    internal static void ApplyCategoryVolume(this AudioSource src)
    {
    }

    internal static void SetCategory(this AudioSource clip, AudioCategory cat)
    {
    }

    internal static AudioCategory GetCategory(this AudioSource clip)
    {
        return AudioCategory.None;
    }

}
