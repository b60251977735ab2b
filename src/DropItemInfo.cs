/*
 * Serializable pairing of a dropped item's transform with an integer type id.
 */
using System;
using UnityEngine;

[Serializable]
public class DropItemInfo
{
    public Transform dropItem;
    /// <summary>
    /// Starts at 1 unless serialized data overrides it.
    /// </summary>
    public int typeid = 1;
}
