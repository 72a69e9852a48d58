/*
 * Opens a settings popup: it rescales its child GUITextures to the screen, stretches bg over the
 * screen, scales popbg in and fades in the close button. Pressing Escape, or clicking inside close
 * while it is active, sets timeScale to 1 and deactivates the popup.
 */
using UnityEngine;

public class SettingsNew : MonoBehaviour {

	public GUITexture bg;
	public GameObject popbg;
	public GUITexture close;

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
		bg.pixelInset = new Rect ( -(Screen.width /2), -(Screen.height /2), Screen.width * 1.2f, Screen.height * 1.2f);
		// popbg animates from an x and y scale of -0.2 to its current scale in half a second,
		// while close fades to full alpha over the same time.
		iTween.ScaleFrom(popbg.gameObject, iTween.Hash("x",-0.2f,"y",-0.2f,"time",0.5f));
		iTween.FadeTo (close.gameObject, iTween.Hash("alpha",1,"time",0.5f));
	
	}


	/// <summary>
	/// Each inset value is multiplied by Screen.width over ScreenWidth, or Screen.height over
	/// ScreenHeight, so a design width of 1280 gives a factor of 1.5 on a 1920-wide screen.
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

	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Time.timeScale=1;
			gameObject.SetActive(false);
		}
		if(Input.GetMouseButtonDown(0))
		{
			if(close.GetScreenRect().Contains(Input.mousePosition) && close.gameObject.activeInHierarchy )
			{
				iTween.PunchScale(close.gameObject,iTween.Hash("x",0.02f,"y",0.02f,"time",0.2f));
				Time.timeScale=1;
				gameObject.SetActive(false);
			}
		}
	}
}
