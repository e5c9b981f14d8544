using UnityEngine;

public class BasicDestination : MonoBehaviour, ICollectibleDestination {
	private ICollectible myCollectible;
	public bool isServed;
	public string myName;

    public SpriteRenderer mapIcon;

    GameObject ICollectibleObject.GameObject { get { return gameObject; } }
    string ICollectibleObject.CollectibleName { get { return myName; } }

    void Awake() {
        myName = NameMaker.Instance.SurvivorName;
        SetMapIcon(false);
    }

    /// <summary>
    /// Once served, this hides the first sprite found on this object or its children, every frame.
    /// </summary>
    void Update() {
        if (isServed) {
            gameObject.GetComponentInChildren<SpriteRenderer>().enabled = false;

        }
    }

	public void CreateRequest(ICollectible requested) {
		myCollectible = requested;
	}

	/// <summary>
	/// Matches only the exact crate object that was requested, not just a crate with the same name.
	/// With no request set, or with nothing held, nothing is accepted.
	/// </summary>
	public bool Accept(ICollectible collectible) {
		print($"Collectible = {collectible} myCol = {myCollectible}");
		if (myCollectible == null || collectible == null) {
			return false;
		}
		else {
			return myCollectible.GameObject == collectible.GameObject;
		}
	}

	public void SetMapIcon(bool active) {
		mapIcon.enabled = active;
	}
}
