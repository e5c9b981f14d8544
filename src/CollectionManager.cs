/*
 * Keeps pools of the crates and destinations found in the scene and picks one random crate and
 * destination pair at a time as the current quest. Start first initializes spawners that are not
 * yet initialized, so their objects exist before the scene is scanned. It then builds the pools
 * and opens the first quest. Each accepted handover ends the loop through GameManager, which asks
 * for a new quest, and when either pool is empty the game ends as won.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectionManager : MonoBehaviour {
    List<ICollectible> collectibles;
    List<ICollectibleDestination> destinations;

    public ObjectsSpawner[] spawners;

    public ICollectibleDestination colDest;
    public ICollectible col;

    public static CollectionManager instance;
    void Awake() {
        // A second instance logs an error but still replaces the static reference.
        if (instance != null) Debug.LogError("Singleton Violation!");
        instance = this;
    }

    /// <summary>
    /// Picks uniformly among the remaining destinations. Random.Range with int bounds excludes the
    /// upper one, so the index runs from 0 to Count-1.
    /// </summary>
    ICollectibleDestination CreateRandomCollectibeDestination(ICollectible request) {
        int rand = Random.Range(0, destinations.Count);
        return destinations[rand];
    }

    ICollectible CreateRandomCollectible() {
        int rand = Random.Range(0, collectibles.Count);
        return collectibles[rand];
    }

    void Start() {
        InitializeAllDeactivatedSpawners();
        GetAllDestsAndCollectibles();
        CreateNewQuest();
        print("Col manager is inited");
    }

    private void InitializeAllDeactivatedSpawners() {
        for (int i = 0; i < spawners.Length; i++) {
            if (!spawners[i].initialized) {
                spawners[i].Initialize();
            }
        }
    }

    private void GetAllDestsAndCollectibles() {
        collectibles = new List<ICollectible>();
        destinations = new List<ICollectibleDestination>();

        var allGos = FindObjectsOfType<GameObject>();

        for (int i = 0; i < allGos.Length; i++) {
            // FindObjectsOfType returns only active objects, so inactive ones are not pooled.
            // Because of the else branch, an object that is a crate is never also listed as a
            // destination.
            var collectibleThing = allGos[i].GetComponent<ICollectibleObject>();
            if (collectibleThing != null) {
                if (collectibleThing is ICollectible) {
                    collectibles.Add(collectibleThing as ICollectible);
                }
                else if (collectibleThing is ICollectibleDestination) {
                    destinations.Add(collectibleThing as ICollectibleDestination);
                }
            }
        }
    }

    public void DestinationAccepted() {
        print("win");
        GameManager.instance.Play("success");
        GameManager.instance.LoopEnded();
    }

    public void CreateNewQuest() {
        // The previous pair is removed before a new one is picked, so it can't come up again, and
        // its survivor's request is withdrawn. On the first call both are null and nothing is removed.
        if (col != null) {
            collectibles.Remove(col);
        }
        if (colDest != null) {
            colDest.CreateRequest(null);
            destinations.Remove(colDest);
        }
        // Example: with three crates and one destination, the first accepted handover removes that
        // destination, and the next call ends the game as won.
        if (destinations.Count < 1 || collectibles.Count < 1) {
            GameManager.instance.EndGame(true);
            UIManager.instance.UpdateDebug("YOU WON! (no more pairs to generate)");
            return;
        }
        col = CreateRandomCollectible();
        colDest = CreateRandomCollectibeDestination(col);

        colDest.CreateRequest(col);
        col.GameObject.GetComponent<BasicCollectible>().SetMapIcon(true);
        colDest.GameObject.GetComponent<BasicDestination>().SetMapIcon(true);

        UIManager.instance.UpdateDebug($"Give { col.CollectibleName } to { colDest.CollectibleName }");
        print($"Give { col.CollectibleName } to { colDest.CollectibleName }");
    }
}
