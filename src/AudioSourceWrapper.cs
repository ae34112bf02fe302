/*
 * Pairs an AudioSource with its AudioData, a pause flag and a fade volume factor.
 */
using UnityEngine;

class AudioSourceWrapper
{
    internal AudioData data;
    internal AudioSource src;
    internal bool paused;
    internal float baseVolume = 1f;
}
