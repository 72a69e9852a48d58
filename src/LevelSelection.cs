/*
 * Rescales the child GUITextures from a design size of ScreenWidth by ScreenHeight to the real
 * screen. It then loads the count of unlocked levels into the static level, seeding it with 1 when
 * none is saved or the saved count is not positive.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public GUITexture[] leveltex;
	public int[] target;
	public static int level = 1;
	float DivideX;
	float DivideY;
	float DivideWidth;
	float DivideHeight;
	public float ScreenWidth;
	public float ScreenHeight;

	public GUITexture[] allTextures;

	void Start () {

		allTextures = transform.GetComponentsInChildren<GUITexture> ();
		SetUIResolution ();
	
		if (PlayerPrefs.GetInt ("UnlockedLevels") <= 0) {
			PlayerPrefs.SetInt ("UnlockedLevels", 1);
		}
		level = PlayerPrefs.GetInt("UnlockedLevels");
	}

	/// <summary>
	/// Each value becomes value times Screen.width over ScreenWidth (or Screen.height over
	/// ScreenHeight); with ScreenWidth 1280, an x of 100 becomes 150 on a 1920-wide screen, and a
	/// zero value stays zero.
	/// </summary>
	void SetUIResolution(){	
		foreach (GUITexture texture in allTextures) {
			DivideX = ScreenWidth / texture.pixelInset.x;
			DivideY = ScreenHeight / texture.pixelInset.y;
			DivideWidth = ScreenWidth / texture.pixelInset.width;
			DivideHeight = ScreenHeight / texture.pixelInset.height;
			texture.pixelInset = new Rect(Screen.width / DivideX, Screen.height / DivideY, Screen.width / DivideWidth, Screen.height / DivideHeight);
		}
	}

	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			
		}

		
	}
}
