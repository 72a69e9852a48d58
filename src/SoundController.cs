using UnityEngine;

/// <summary>
/// Plays the click sound in a level; GameManager reaches it through Static.
/// </summary>
public class SoundController : MonoBehaviour {

	public static SoundController Static;

	void Awake () {
		Static = this;
	}

	public void PlayClickSound () {
		// A soundKey of 0 means sound is on.
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GetComponent<AudioSource> ().Play ();
		}
	}
}
