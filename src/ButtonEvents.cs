/*
 * Maps a UI button name to a menu action. CheckButtonEvent plays the click sound, records the
 * name, then runs ButtonClickEvents either at once or after 0.3 seconds. ButtonClickEvents
 * switches MenuCs pages, calls AdManager, or sets Loading.LevelToLoad and loads a scene through
 * LoadingScene.
 */
using UnityEngine;

public class ButtonEvents : MonoBehaviour
{
	/// <summary>
	/// Set by CheckButtonEvent and read by ButtonClickEvents, so the delayed Invoke still sees the
	/// name that was passed in.
	/// </summary>
	private string currentButtonName;
	public bool buttonPressEffect;

	void Start ()
	{
		
	}

	void ButtonClickEvents()
	{
		if (currentButtonName == "playBtn")
		{
			MenuCs._instance.ShowPage("gunselection");
		}
		if (currentButtonName == "mgBtn")
		{
			AdManager.instance.ShowMoreGames();
		}
		if (currentButtonName == "settingsBtn")
		{
			MenuCs._instance.ShowPage("settings");
		}
		if (currentButtonName == "storeBtn")
		{
			MenuCs._instance.ShowPage("store");
		}
		if (currentButtonName == "settingsBackBtn")
		{
			MenuCs._instance.ShowPage("menu");
		}
		if (currentButtonName == "ach")
		{
			AdManager.instance.ShowAchievements();
		}
		if (currentButtonName == "lb")
		{
			AdManager.instance.ShowLeaderBoards();
		}
		if (currentButtonName == "lsBackBtn")
		{
			MenuCs._instance.ShowPage("gunselection");
		}
		if (currentButtonName == "homeBtn")
		{
			MenuCs.fromLevelComplete = false;
			MenuCs.fromLevelFailed = false;
			MenuCs._instance.ShowPage("menu");
		}
		// Leaves the level-complete screen for the menu scene with showWS false; lcNext below does
		// the same but sets showWS true.
		if (currentButtonName == "homeBtnLC")
		{
			MenuCs.fromLevelComplete = false;
			MenuCs.fromLevelFailed = false;
			MenuCs.showWS = false;
			Loading.LevelToLoad = "Menu";
			Application.LoadLevel("LoadingScene");
		}
		if (currentButtonName == "storeBackBtn")
		{
			if (MenuCs.lastLoadedPage == "levelselection")
			{
				MenuCs._instance.ShowPage("levelselection");
			}
			else if (MenuCs.lastLoadedPage == "gunselection")
			{
				MenuCs._instance.ShowPage("gunselection");
			}
			else
			{
				MenuCs._instance.ShowPage("menu");
			}
		}
		if (currentButtonName == "lcNext")
		{
			MenuCs.fromLevelComplete = false;
			MenuCs.fromLevelFailed = false;
			MenuCs.showWS = true;
			Loading.LevelToLoad = "Menu";
			Application.LoadLevel("LoadingScene");
		}
		if (currentButtonName == "retryBtn")
		{
			// selectedLevel counts from 1, so level 3 reloads LevelNames[2].
			Loading.LevelToLoad = LevelSelectionCs._instance.LevelNames[LevelSelectionCs.selectedLevel - 1];
			Application.LoadLevel("LoadingScene");
		}
	}

	public void CheckButtonEvent(string buttonName)
	{
		// A soundKey of 0, which GetInt also returns when the key was never saved, means sound is
		// on.
		if (PlayerPrefs.GetInt("soundKey") == 0)
		{
			if (MenuCs._instance.buttonSnd != null)
			{
				MenuCs._instance.buttonSnd.Play();
			}
		}
		currentButtonName = buttonName;
		if (buttonPressEffect)
		{
			Invoke("ButtonClickEvents", 0.3f);
		}
		else
		{
			ButtonClickEvents();
		}
	}
}
