using UnityEngine;

public class MapController : MonoBehaviour {

    Animator anim;
    // Start is called before the first frame update
    void Start() {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update() {
        
        // The map stays pulled up only while the right mouse button is held down.
        if (Input.GetMouseButtonDown(1)) {
            anim.SetBool("Pullup", true);
        }
        else if (Input.GetMouseButtonUp(1)) {
            anim.SetBool("Pullup", false);
        }
    }
}
