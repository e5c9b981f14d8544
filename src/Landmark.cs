/*
 * Places a labelled landmark at a random point on the X and Z axes and keeps its mesh hidden for a
 * short delay. Staying in another Landmark-tagged trigger re-rolls its position and resets the
 * timer.
 */
using UnityEngine;

public class Landmark : MonoBehaviour {
	[Tooltip("Name of Landmark, to appear in the map.")]
	public string landmarkName;
	[Tooltip("Text mesh acting as a map label.")]
	public TextMesh mapLabel;

	[Tooltip("Randomize location of landmark every playthrough?")]
	public bool randomizeLocation = true;

	MeshRenderer mesh;
	float timer;

	float minX = 50;
	float minY = 100;
	float maxX = 850;
	float maxY = 900;

	void Start() {
		gameObject.tag = "Landmark";
		if (mapLabel != null) {
			mapLabel.text = landmarkName;
		}
		mesh = GetComponent<MeshRenderer>();
		Randomize();

		if (mesh != null) {
			mesh.enabled = false;
		}

		timer = 0.25f;
	}

	private void Update() {
		if (timer > 0) {
			timer -= Time.deltaTime;
		}
		// The mesh is shown once the 0.25 second delay passes, and it is disabled only in Start.
		if (timer <= 0 && mesh != null) {
			mesh.enabled = true;
		}
	}

	void Randomize() {
		if (!randomizeLocation) return;
		float x = UnityEngine.Random.Range(minX, maxX);
		float y = UnityEngine.Random.Range(minY, maxY);
		// The random y value becomes the world z, and the height stays unchanged.
		transform.position = new Vector3(x, transform.position.y, y);
	}

	private void OnTriggerStay(Collider other) {
		if (other.tag == "Landmark") {
			timer = 1.0f;
			Randomize();
		}
	}
}
