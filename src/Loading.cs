using UnityEngine;

/// <summary>
/// The loading scene's script: loads the scene named in LevelToLoad when it starts.
/// </summary>
public class Loading : MonoBehaviour {

	public static string LevelToLoad;

	void Start () {
		Application.LoadLevel (LevelToLoad);
	}
}
