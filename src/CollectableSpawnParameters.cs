/*
 * Bundles the data for spawning collectables: type, amount, origin transform, offsets, scale and a
 * UI-jump flag.
 */
using UnityEngine;

public struct CollectableSpawnParameters
{
    public Vector3 InitialOffset;
    public float EndPointHeightOffset;
    public float ScaleFactor;
    public bool IsUIJump;
    public Transform Origin;

    public eCollectables CollectableType;
    public int Amount;
}
