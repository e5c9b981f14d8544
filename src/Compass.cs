/*
 * Turns the needle transform toward a NORTH object and keeps only its local yaw, negated.
 */
using UnityEngine;

public class Compass : MonoBehaviour {
	Transform north;
	public Transform handles;

	void Start() {
		north = GameObject.Find("NORTH")?.transform;
		if (north == null) {
			Debug.LogWarning("NO NORTH FOUND!!!");
			return;
		}
	}

	void Update() {
		handles.LookAt(
			north,
			Vector3.back);
		
		handles.localEulerAngles = new Vector3(
			0,
			-handles.localEulerAngles.y,
			0);
	}
}
