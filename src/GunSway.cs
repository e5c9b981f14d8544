/*
 * Offsets the object from its starting local position by this frame's mouse movement.
 */
using UnityEngine;

public class GunSway : MonoBehaviour {
	Vector3 orig;
	Vector3 target;

	float swayX;
	float swayY;

	public float swayMultiplyer = 2f;
	public float swayTime = 5f;

	void Start() {
		orig = transform.localPosition;
	}

	void Update() {
		swayX = (Input.GetAxis("Mouse X") * swayMultiplyer) * Time.deltaTime;
		swayY = (Input.GetAxis("Mouse Y") * swayMultiplyer) * Time.deltaTime;

		target = new Vector3(orig.x + swayX, orig.y + swayY, orig.z);
		// Lerping by deltaTime times swayTime covers part of the gap each frame, so the sway
		// eases.
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, Time.deltaTime * swayTime);
	}
}
