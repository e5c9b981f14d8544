/*
 * In debug builds, or with isDebug set, keys reload scene 0, add health, or quit.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {
	public bool isDebug;

	private void Awake() {
		if (Debug.isDebugBuild) {
			isDebug = true;
		}
	}

	private void Update() {
		if (isDebug) {
			// Only one key is acted on per frame, checked in this order.
			if (Input.GetKeyDown(KeyCode.Alpha0)) {
				SceneManager.LoadScene(0);

			}
			else if (Input.GetKeyDown(KeyCode.Alpha9)) {

				GameManager.instance.RechargeHealth();
			}
			else if (Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit();
			}
		}
	}
}
