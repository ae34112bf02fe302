/*
 * Serializable pair of a Spine skeleton data asset and a projectile prefab.
 */
using UnityEngine;

[System.Serializable]
public struct AlienAnimData
{
    public Spine.Unity.SkeletonDataAsset Skeleton;
    public GameObject Projectile;
}
