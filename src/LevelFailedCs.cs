/*
 * Sets up the level-failed screen with a staggered slide-in of the title and buttons and the saved
 * totalScore. It uses the same adType alternation as LevelCompleteCs, showing an AdManager ad with
 * page type LF when the shared counter reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelFailedCs : MonoBehaviour {

	public Text totalScoreTxt;
	public GameObject lcTitle;
	public GameObject nextBtn;
	public GameObject homeBtn;
	public GameObject mgBtn;
	
	void Start ()
	{
		UiTween ();
		totalScoreTxt.text = PlayerPrefs.GetInt ("totalScore").ToString ();
		GameManager.adType++;
		CheckAdType ();
	}
	void CheckAdType()
	{
		// Both screens share GameManager.adType, so a failure right after a level-complete ad
		// takes the video branch and resets the counter.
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
	}
	public void UnlockAllLevels()
	{
		print ("unlocke all levels");
	}
	public void NormalVideo()
	{
	}
	void ShowAd ()
	{
		AdManager.instance.RunActions (AdManager.PageType.LF, PlayerPrefs.GetInt ("unlockedLevels"), 2000);
	}
	void UiTween()
	{
		iTween.MoveFrom (lcTitle.gameObject, iTween.Hash ("y", 700,"time", 1,  "delay", .1, "easetype", "easeOutExpo", "islocal", true));
		iTween.MoveFrom (nextBtn.gameObject, iTween.Hash ("y", -700, "time", 1, "delay", .1, "easetype", "easeOutExpo", "islocal", true));
		iTween.MoveFrom (homeBtn.gameObject, iTween.Hash ("y", -700, "time", 1, "delay", .8, "easetype", "easeOutExpo", "islocal", true));
		iTween.MoveFrom (mgBtn.gameObject, iTween.Hash ("y", -700, "time", 1, "delay", 1.2, "easetype", "easeOutExpo", "islocal", true));
	}

}
