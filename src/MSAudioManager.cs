/*
 * Two plain records, each pairing a sound ID with either a name or a GameObject.
 */
using UnityEngine;

public class FxLoopEntry {
    internal int   soundID;
    internal string soundName;
};

public class Fx3DLinkEntry {
    internal int soundID;
    internal GameObject  go;
};
