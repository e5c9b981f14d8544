/*
 * Shared base giving every collectible object a name and its Unity GameObject.
 */
using UnityEngine;

public interface ICollectibleObject
{
    string CollectibleName { get; }
    GameObject GameObject { get; }
}
