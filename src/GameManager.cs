using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public static GameManager instance;

    public float maxHealth = 100.0f;
    public float healthDrainPerSecond = 1.0f;
    private float hp;
    private int score;
    private bool warningOn;

    public AudioSource source;
    public AudioClip success;
    public AudioClip darbuka;

    private void Awake() {
        hp = maxHealth;
        instance = this;
    }

    void Start() {
        StartCoroutine(DrainHealth());
    }

    /// <summary>
    /// Runs every frame. At 25 health or below the warning sound keeps restarting, and once health
    /// rises above that the source is stopped.
    /// </summary>
    void Update() {
        if (hp <= 0) {
            EndGame(false);
        }
        if (hp <= 25) {
            warningOn = true;
            Play("darbuka");
        }
        else if (warningOn) {
            warningOn = false;
            Play(string.Empty);
        }
    }

    public void RechargeHealth() {
        if (hp <= maxHealth) {
            // Each call adds 1.25 times the drain, up to maxHealth, and a campfire calls this once
            // per physics step. Example: a drain of 1 gives 1.25 per step.
            hp = System.Math.Min(hp + healthDrainPerSecond * 1.25f, maxHealth);
        }

        UIManager.instance.UpdateHealth(hp);
    }

    IEnumerator DrainHealth() {

        // The slider setup and the first drain happen one second after Start.
        yield return new WaitForSeconds(1.0f);
        UIManager.instance.InitHealthSlider(maxHealth);
        while (true) {
            if (hp <= 0) {
                yield return null;
            }
            hp -= healthDrainPerSecond;
            UIManager.instance.UpdateHealth(hp);
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void LoopEnded() {
        score++;
        CollectionManager.instance.CreateNewQuest();
    }

    public void EndGame(bool gameWon) {
        // Loads build index 2 on a win and 3 on a loss.
        SceneManager.LoadScene(gameWon ? 2 : 3);
    }

    internal void Play(string clipName) {
        if (clipName == string.Empty) {
            source.Stop();
        }
        // While any sound is playing, no new one starts.
        if (source.isPlaying) {
            return;
        }
        if (clipName == "success") {
            source.PlayOneShot(success);
        }
        else if (clipName == "darbuka") {
            source.PlayOneShot(darbuka);
        }
    }
}
