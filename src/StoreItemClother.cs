/*
 * Adds no members, so it behaves as a plain StoreItem.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreItemClother : StoreItem
{
}
