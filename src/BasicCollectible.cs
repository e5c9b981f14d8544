/*
 * A pickup crate that takes a random crate name on wake and starts with its map icon hidden. Give
 * hands it to a destination and reports an accepted handover to the collection manager.
 */
using UnityEngine;

public class BasicCollectible : MonoBehaviour, ICollectible {
    public bool disableCollectableOnPickup;
    public bool isServed;

    GameObject ICollectibleObject.GameObject { get { return gameObject; } }
    public string myName;
    string ICollectibleObject.CollectibleName { get { return myName; } }

    public SpriteRenderer mapIcon;

    void Awake() {
        myName = NameMaker.Instance.CrateName;
        SetMapIcon(false);
    }

    public void PickUp() {

        Debug.LogFormat("{0} picked up", gameObject.name);
        // Without an Animator, pickup only logs, and isServed, the sprite and the map icon stay as
        // they are.
        if (GetComponent<Animator>() != null) {
            GetComponent<Animator>().SetTrigger("Open");
            if (disableCollectableOnPickup) isServed = true;
            gameObject.GetComponentInChildren<SpriteRenderer>().enabled = false;
            SetMapIcon(false);

        }
    }

    public void Give(ICollectibleDestination to) {
        if (to.Accept(this)) {
            CollectionManager.instance.DestinationAccepted();
        }
    }

    public void SetMapIcon(bool active) {
        mapIcon.enabled = active;
    }
}
