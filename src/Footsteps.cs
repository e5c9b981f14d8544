/*
 * Plays a random footstep clip every footstepInterval seconds while movement input is held. The
 * countdown restarts whenever input stops.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Footsteps : MonoBehaviour {
    public AudioClip[] footsteps;
    public float footstepInterval = 1;

    AudioSource source;
    float timer;

    void Start() {
        source = GetComponent<AudioSource>();
        timer = footstepInterval;
    }

    void Update() {
        if (IsMoving()) {
            timer -= Time.deltaTime;
        }
        else {
            timer = footstepInterval;
        }
        // Example: with an interval of 1 at 60 fps, the first step plays after about 60 moving
        // frames and then repeats at that pace.
        if (timer <= 0) {
            timer = footstepInterval;
            PlayFootstep();
        }
    }

    void PlayFootstep() {
        if (footsteps.Length == 0) return;

        AudioClip step = footsteps[Random.Range(0, footsteps.Length)];
        source.PlayOneShot(step);
    }

    bool IsMoving() {
        return Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0;
    }
}
