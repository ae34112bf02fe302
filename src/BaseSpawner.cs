/*
 * Declares the spawner contract and a base class that records occupied spots in a list. Init
 * creates the list, Spawn records any spot other than None, GetActivity reports whether a spot is
 * free, and Clear empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

internal interface ISpawner
{
    void Init(GameData.WorldData WaveData);

    bool GetActivity(ESpot spot);

    Gameplay.TouchableObject Spawn(ESpot spot);

    void Clear();
}

/// <summary>
/// Base object for spawning minions, monsters, hostages and traps.
/// </summary>
internal abstract class BaseSpawner : ISpawner
{

    /// <summary>
    /// Created only in Init, so calling Spawn, GetActivity or Clear before Init throws on a null
    /// list.
    /// </summary>
    protected List<ESpot> ActiveSpots;

    public virtual void Init(GameData.WorldData WaveData)
    {
        ActiveSpots = new List<ESpot>();
    }


    public virtual Gameplay.TouchableObject Spawn(ESpot spot)
    {
        if (spot != ESpot.None)
            ActiveSpots.Add(spot);

        return null;
    }

    /// <summary>
    /// Returns false as soon as the spot is found, so true means the spot is free.
    /// </summary>
    public virtual bool GetActivity(ESpot spot)
    {
        for (int i = 0; i < ActiveSpots.Count; ++i)
        {
            if (ActiveSpots[i] == spot)
                return (false);
        }

        return (true);
    }

    public virtual void Clear()
    {
        ActiveSpots.Clear();
    }
}
