/*
 * Instantiates a prefab at spawn points of the matching type, either at a random subset of them or
 * at all of them. Both Start and CollectionManager check the initialized flag before calling
 * Initialize, so neither one spawns a second time.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsSpawner : MonoBehaviour {
	public GameObject objectToSpawn;
	public int numberOfSpawns;
	public SpawnType spawnerOf;
	public bool initialized = false;

	List<Transform> spawnPoints;

	void Start() {
		if (!initialized) {
			Initialize();
		}
	}

	public void Initialize() {
		print($"Spawner of {spawnerOf} is inited");
		initialized = true;
		spawnPoints = FindAllTransforms(spawnerOf);
		Spawn();
	}

	static List<Transform> FindAllTransforms(SpawnType spawnerOf) {
		var sps = FindObjectsOfType<SpawnPoint>();
		List<Transform> rslt = new List<Transform>();

		for (int i = 0; i < sps.Length; i++) {
			if (sps[i].SpawnType == spawnerOf) {
				rslt.Add(sps[i].transform);
			}
		}

		return rslt;
	}

	void Update() {

	}

	public void Spawn() {
		// Example: 3 spawns over 5 points places 3 at distinct random points, while 5 or more
		// spawns over 5 points fills all 5.
		if (numberOfSpawns < spawnPoints.Count) {
			List<int> usedIndices = new List<int>();
			for (int i = 0; i < numberOfSpawns; i++) {

				SpawnOneRandom(usedIndices);
			}
		}
		else {
			for (int i = 0; i < spawnPoints.Count; i++) {
				Instantiate(i);
			}
		}

	}

	void Instantiate(int i) {
		Instantiate(
			objectToSpawn,
			spawnPoints[i].position,
			spawnPoints[i].rotation);
	}

	void SpawnOneRandom(List<int> usedIndices) {
		int randomIndex;
		do {
			randomIndex = Random.Range(0, spawnPoints.Count);
		} while (usedIndices.Contains(randomIndex));
		usedIndices.Add(randomIndex);
        Instantiate(randomIndex);
    }
}
