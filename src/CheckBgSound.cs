/*
 * Unmutes the attached AudioSource when musicKey is 0 and mutes it for any other value.
 */
using UnityEngine;

public class CheckBgSound : MonoBehaviour {
	void Start () {
        if (PlayerPrefs.GetInt ("musicKey") == 0) {
			gameObject.GetComponent<AudioSource> ().mute = false;
		} else {
			gameObject.GetComponent<AudioSource> ().mute = true;
		}
	}


}
