using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Video;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroManager : MonoBehaviour {
	public VideoClip clip;
	public VideoPlayer vPlayer;

	public int sceneBuildNumNext;

	void Start() {
		StartCoroutine(PlayMovie(clip));
	}

	void Update() {
	}

	/// <summary>
	/// Waits for a player, then for the clip to prepare, then for playback to end. A negative
	/// sceneBuildNumNext quits, and any other value loads that build index.
	/// </summary>
	IEnumerator PlayMovie(VideoClip clip) {
		yield return new WaitWhile(() => vPlayer == null);
		vPlayer.clip = clip;
		vPlayer.Prepare();
		yield return new WaitUntil(() => vPlayer.isPrepared);
		vPlayer.Play();
		yield return new WaitWhile(() => vPlayer.isPlaying);
		if (sceneBuildNumNext < 0) {
			Application.Quit();

		}
		else {
			SceneManager.LoadScene(sceneBuildNumNext);
		}
	}
}
