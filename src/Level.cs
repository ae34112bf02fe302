/*
 * Serializable level records, printed by ToString as name@locked (e.g. "A@False"), plus an array
 * wrapper.
 */
using UnityEngine;
using System;

/*
 * level data structure 
 */

[Serializable]
public struct Level {
    public string name;

    public bool locked;

    public override string ToString() {
        return name + "@" + locked;
    }
}


[Serializable]
public class LevelSelectionData {
    public Level[] Levels;
}
