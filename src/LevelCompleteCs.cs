/*
 * Sets up the level-complete screen. It slides the title and buttons in, looks up the reward for
 * LevelSelectionCs.selectedLevel, adds it to both totalScore and totalmoney in PlayerPrefs, and
 * shows the results. It also advances the GameManager.adType counter it shares with LevelFailedCs,
 * alternating between an AdManager ad and the video path.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteCs : MonoBehaviour {
	private int levelScore;
	public Text scoreTxt;
	public Text totalScoreTxt;
	public Text moneyTxt;
	public GameObject lcTitle;
	public GameObject nextBtn;
	public GameObject homeBtn;
	public GameObject shareBtn;
	public GameObject mgBtn;
	/// <summary>
	/// Set in Start; GiftPage uses it to refresh moneyTxt.
	/// </summary>
	public static LevelCompleteCs _instance;
	private int currentLevel;

	void Start () {
		_instance = this;

		currentLevel = LevelSelectionCs.selectedLevel;
		UiTween ();
		AssignCurrentScore ();
		// The reward is credited each time Start runs, and the same amount counts toward both
		// score and coins.
		PlayerPrefs.SetInt ("totalScore", PlayerPrefs.GetInt ("totalScore") + levelScore);
		PlayerPrefs.SetInt ("totalmoney", PlayerPrefs.GetInt ("totalmoney") + levelScore);

		scoreTxt.text = levelScore.ToString ();
		totalScoreTxt.text = PlayerPrefs.GetInt ("totalScore").ToString ();
		moneyTxt.text = PlayerPrefs.GetInt ("totalmoney").ToString ();
		GameManager.adType++;
		CheckAdType ();
		Invoke ("Check", .3f);
	}//void
	public void ShareOnFB()
	{
	}
	void Check()
	{
	}
	/// <summary>
	/// Start increments adType first, so the counter alternates. 0 becomes 1 and shows an ad after
	/// 1.2 seconds; the next screen takes it to 2, runs the else branch and resets it to 0.
	/// </summary>
	void CheckAdType()
	{
		if (GameManager.adType == 1) 
		{
			print ("+++ show normal ad here");
			Invoke ("ShowAd", 1.2f);
		} 
		else 
		{
			print ("+++ show unity ad now");
			GameManager.videoAdType = 1;
			Invoke ("NormalVideo", 1);
			GameManager.adType = 0;
		}
	}//void

	void ShowAd()
	{
		AdManager.instance.RunActions (AdManager.PageType.LC, PlayerPrefs.GetInt("unlockedLevels"), 2000);
	}
	public void ShareOnFb()
	{
	}

	public void NormalVideo()
	{
	}
	public void UnlockAllGuns()
	{
	}
	public void WatchVideoForReward()
	{
	}

	void AssignCurrentScore()
	{
		print ("selected level is "+currentLevel);
		// Levels 1 to 20 have fixed rewards, for example level 5 gives 2000; any other value,
		// including 0, falls to 12000.
		switch (currentLevel) 
		{
		case 1:
			levelScore = 500;
			break;
		case 2:
			levelScore = 600;
			break;
		case 3:
			levelScore = 800;
			break;
		case 4:
			levelScore = 1000;
			break;
		case 5:
			levelScore = 2000;
			break;
		case 6:
			levelScore = 2500;
			break;
		case 7:
			levelScore = 3000;
			break;
		case 8:
			levelScore = 3500;
			break;
		case 9:
			levelScore = 4000;
			break;
		case 10:
			levelScore = 4500;
			break;
		case 11:
			levelScore = 5000;
			break;
		case 12:
			levelScore = 5000;
			break;
		case 13:
			levelScore = 5000;
			break;
		case 14:
			levelScore = 5000;
			break;
		case 15:
			levelScore = 6000;
			break;
		case 16:
			levelScore = 5500;
			break;
		case 17:
			levelScore = 5500;
			break;
		case 18:
			levelScore = 6000;
			break;
		case 19:
			levelScore = 7000;
			break;
		case 20:
			levelScore = 10000;
			break;

		default:
			levelScore = 12000;
			break;
		}


	}
	void UiTween()
	{
		// MoveFrom starts each element at the given y offset and slides it back to its placed
		// position; the rising delays stagger the buttons.
		iTween.MoveFrom (lcTitle.gameObject, iTween.Hash ("y", 700,"time", 1,  "delay", .1, "easetype", "easeOutExpo", "islocal", true));
		iTween.MoveFrom (nextBtn.gameObject, iTween.Hash ("y", -700, "time", 1, "delay", .1, "easetype", "easeOutExpo", "islocal", true));
		iTween.MoveFrom (homeBtn.gameObject, iTween.Hash ("y", -700, "time", 1, "delay", .8, "easetype", "easeOutExpo", "islocal", true));
		iTween.MoveFrom (shareBtn.gameObject, iTween.Hash ("y", -700, "time", 1, "delay", 1, "easetype", "easeOutExpo", "islocal", true));
		iTween.MoveFrom (mgBtn.gameObject, iTween.Hash ("y", -700, "time", 1, "delay", 1.2, "easetype", "easeOutExpo", "islocal", true));

	}

}
