/*
 * Runs a countdown that survives scene loads, ticking once a second through a self-restarting
 * coroutine. When it reaches zero it resets to 10:00, sets FreeGiftWon, and spawns the GiftPage
 * prefab on ResultScene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class FreeGiftTimer : MonoBehaviour {

	public Text TimerGui;
	
	public float Minutes;
	public float Seconds;
	public static bool FreeGiftWon;

	void Start () {
		DontDestroyOnLoad (transform.gameObject);
		StartCoroutine (Wait ());

	}
	void OnLevelWasLoaded()
	{
		if (Application.loadedLevelName == "ResultScene") 
		{
			ShowFreeGift ();
		}
	}//void


	public void MinusMinute ()
	{
		Minutes--;
	}
	public void MinusSeconds ()
	{
		Seconds--;
		// Pads single-digit seconds, so 7 seconds left in minute 4 shows as 4:07.
		if (Seconds < 10) 
		{
			TimerGui.text = Minutes + ":0" + Seconds;
		}
		if (Seconds > 9) 
		{
			TimerGui.text = Minutes + ":" + Seconds;
		}
	}
	public IEnumerator Wait ()
	{
		yield return new WaitForSeconds (1);
		CountDown ();
		StartCoroutine (Wait ());
	}
	public void StopTimer()
	{
		Seconds = 0;
		Minutes = 0;
	}
	public void CountDown ()
	{
		// A spent minute rolls over: at 1:00, Minutes becomes 0 and Seconds 60, then MinusSeconds
		// shows 0:59.
		if (Seconds <= 0) 
		{
			MinusMinute ();
			Seconds = 60;		
		}
		if (Minutes >= 0) 
		{
			MinusSeconds ();
		}
		if (Minutes <= 0 && Seconds <= 0) 
		{
			Debug.Log ("Time Up");
			Minutes = 10;
			Seconds = 0;
			FreeGiftWon = true;
			if (Application.loadedLevelName == "ResultScene") 
			{
				ShowFreeGift ();
			}
		}
	}//void countdown

	void ShowPopUp()
	{
		Instantiate (Resources.Load ("GiftPage"));
	}
	void ShowFreeGift()
	{
		if (FreeGiftWon) 
		{
			print ("you won free gift");
			Invoke("ShowPopUp",0.5f);
		}
	}

}
