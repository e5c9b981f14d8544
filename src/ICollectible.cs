/*
 * Contract for items that can be picked up and given to destinations.
 */
using UnityEngine;

public interface ICollectible : ICollectibleObject
{
    void PickUp();

    void Give(ICollectibleDestination to);
}
