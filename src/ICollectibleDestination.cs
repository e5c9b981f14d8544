using UnityEngine;

/// <summary>
/// A destination shares name and GameObject with items through ICollectibleObject.
/// </summary>
public interface ICollectibleDestination : ICollectibleObject
{
    // Request a collectionDestination for the item
    void CreateRequest(ICollectible requested);
    // Accept the collectible
    bool Accept(ICollectible collectible);
}
