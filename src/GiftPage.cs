/*
 * Slides a gift popup into view on start. When its claimBtn collider is clicked, it adds random
 * coins to totalmoney, slides the popup away, refreshes the level-complete money text, and clears
 * FreeGiftTimer.FreeGiftWon.
 */
using UnityEngine;

public class GiftPage : MonoBehaviour 
{
	public static bool GiftPageIsShowing;
	public TextMesh giftText;
	private int randomCoins;
	void Start () 
	{
		OpenPopUp ();
	}
	public void GiveRandomGift ()
	{
		// Integer Random.Range excludes the upper bound, so this picks 10 to 39; times 5 that
		// gives 50 to 195 coins.
		randomCoins = Random.Range (10, 40);
		PlayerPrefs.SetInt ("totalmoney", PlayerPrefs.GetInt ("totalmoney") + 5 *randomCoins);
		giftText.text = "Congratulations! \n You Earned \n" + 5 * randomCoins + " Free Coins \n (keep playing to earn free coins \n every 10 minutes)";
	}
	public void ClaimReward()
	{
		GiveRandomGift ();
		ClosePopUp ();
		// Needs a LevelCompleteCs in the scene so that _instance is set.
		LevelCompleteCs._instance.moneyTxt.text = PlayerPrefs.GetInt ("totalmoney").ToString ();
		FreeGiftTimer.FreeGiftWon = false;

	}
	public void OpenPopUp ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("y", 0, "time", .8f, "delay", 0, "easetype", iTween.EaseType.easeOutExpo, "islocal", true));
	}
	public void ClosePopUp ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("y", 1.5, "time", .5f, "delay", 0, "easetype", iTween.EaseType.easeOutExpo, "islocal", true));
	}
	void Update ()
	{
		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit,100)) {
			if (Input.GetMouseButtonDown (0)) {
				if (hit.collider.name == "claimBtn") {
					ClaimReward ();
				}
	
				
			}//if  
		}
	}//void update
}
