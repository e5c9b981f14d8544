/*
 * Marks a typed spawn location and hides its children on wake.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public SpawnType SpawnType;

    private void Awake()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
