/*
 * Remembers the object the player's trigger last entered, and shows a crosshair and prompt for it
 * every frame. It also handles the Interact button, which either stores a crate as the inventory
 * or gives it to a destination that accepts it. Each trigger enter and exit shifts the map by
 * offset.
 */
using UnityEngine;

public class CollectablesControl : MonoBehaviour {
    public bool disableCollectableOnPickup;
    /// <summary>
    /// Set on trigger enter and cleared on exit, so only the latest entered object is remembered.
    /// Leaving any trigger clears it.
    /// </summary>
    GameObject vincinityCollidedGo;
    public Transform map;
    public Vector3 offset;
    /// <summary>
    /// mapOn flips on every enter and on every exit, whichever it is, so the map only returns to
    /// its start after an even number of these events.
    /// </summary>
    bool mapOn;

    [SerializeField]
    public ICollectible inventory;

    bool VincinityCollide(out ICollectibleObject collectibleThing) {
        if (vincinityCollidedGo == null) {
            collectibleThing = null;
            return false;
        }
        else {
            collectibleThing = vincinityCollidedGo.GetComponent<ICollectibleObject>();
            return collectibleThing is ICollectible || collectibleThing is ICollectibleDestination;
        }
    }

    private void OnTriggerEnter(Collider other) {
        vincinityCollidedGo = other.gameObject;
        ToggleMap();
    }

    void ToggleMap() {
        if (mapOn) {
            map.localPosition -= offset;
        }
        else {
            map.localPosition += offset;
        }
        mapOn = !mapOn;
    }

    private void OnTriggerExit() {
        vincinityCollidedGo = null;
        ToggleMap();
    }

    void Update() {
        if (VincinityCollide(out ICollectibleObject collectibleThing)) {
            UIManager.instance.ChangeCrosshair(1);

            if (collectibleThing.GameObject.GetComponent<BasicDestination>() != null) {

                // With empty hands at a destination, the crosshair is reset and the message
                // depends on whether that survivor is already served.
                if (inventory == null) {
                    UIManager.instance.ChangeCrosshair(0);
                    if (collectibleThing.GameObject.GetComponent<BasicDestination>().isServed) {
                        UIManager.instance.ChangePickupMessage("'THANK YOU, BUT MORE SURVIVORS NEED HELP! CHECK YOUR MAP.'");
                    }
                    else {
                        UIManager.instance.ChangePickupMessage("'I DIDN'T CALL YOU. OR MAYBE YOU HAVE A WRONG PACKAGE?'");
                    }
                }
                else if (collectibleThing.GameObject.GetComponent<BasicDestination>().Accept(inventory)) {
                    UIManager.instance.ChangePickupMessage("[E/RMB] GIVE " + inventory.CollectibleName.ToUpper() + " TO " + collectibleThing.CollectibleName.ToUpper());
                }
                else {
                    UIManager.instance.ChangePickupMessage("'THIS IS NOT MY PACKAGE. THERE ARE OTHERS NEARBY!'");

                }

            }
            else if (collectibleThing.GameObject.GetComponent<BasicCollectible>() != null && !collectibleThing.GameObject.GetComponent<BasicCollectible>().isServed) {
                UIManager.instance.ChangePickupMessage("[E/RMB] TAKE " + collectibleThing.CollectibleName.ToUpper());
            }
            else {
                UIManager.instance.ChangeCrosshair(0);
                UIManager.instance.ChangePickupMessage(string.Empty);
            }
        }
        else {
            UIManager.instance.ChangeCrosshair(0);
            UIManager.instance.ChangePickupMessage(string.Empty);
        }


        if (Input.GetButtonDown("Interact") && VincinityCollide(out ICollectibleObject col)) {
            print("is in vicinity and e");
            if (col is ICollectible) {
                (col as ICollectible).PickUp();
                // Taking a crate overwrites the inventory, even when another crate is held or the
                // taken crate is served.
                inventory = col as ICollectible;
            }
            else if (col is ICollectibleDestination) {
                print("is dest");
                if ((col as ICollectibleDestination).Accept(inventory)) {
                    print("dest accepted");
                    CollectionManager.instance.DestinationAccepted();
                    // DestinationAccepted has already started the next quest through LoopEnded, so
                    // these steps run after the new pair is chosen and its icons are shown.
                    inventory = null;
                    col.GameObject.GetComponent<BasicDestination>().SetMapIcon(false);
                    col.GameObject.GetComponent<BasicDestination>().isServed = true;
                }
            }

        }
    }
}
