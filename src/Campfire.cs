/*
 * Refills health every physics step while a Player-tagged collider stays inside.
 */
using UnityEngine;

public class Campfire : MonoBehaviour {
    private void OnTriggerStay(Collider other) {
        if (other.gameObject.tag == "Player") {
            GameManager.instance.RechargeHealth();
        }
    }
}
