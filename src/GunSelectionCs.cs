/*
 * Drives the gun-selection page. A single index picks which gun, name and stats object is shown,
 * and the same index, saved 1-based as SelectedGunNumber, keys the gununlockedN purchase flags in
 * PlayerPrefs. Next and previous, whether from UI buttons or from colliders clicked in Update,
 * wrap the index and then refresh visibility, the saved selection and the cost and button labels,
 * in that order. Buying subtracts gunsCosts from totalmoney and sets the unlock flag; with too
 * little money the player goes to the store or a buy popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelectionCs : MonoBehaviour
{
	/// <summary>
	/// guns, gunNames, GunStats, gunsCosts and gunsCostsString are all indexed by indx, so each
	/// needs at least guns.Length entries.
	/// </summary>
	public GameObject[] guns;
	public int[] gunsCosts;
	public string[] gunsCostsString;
	public GameObject nextBtn,preBtn;
	public static int selectedGun;
	public Text gunCost;
	public Text continueTxt;
	public Text totalMoneyTxt;
	public GameObject costBtn;
	public GameObject sharebtn;
	public GameObject continueBtn;
	/// <summary>
	/// Zero-based index of the shown gun; SelectedGunNumber stores it plus one.
	/// </summary>
	private int indx;
	public static GunSelectionCs _instance;

	public GameObject[] gunNames;

	//new  work on gun stats ^_^
	public GameObject[] GunStats;
	public Image Power;
	public Image EffectiveRange;
	public Image Stebility;
	public Image FiringRange;
	[Range(0f,1f)]
	public float power;
	[Range(0f,1f)]
	public float efr;
	[Range(0f,1f)]
	public float stb;
	[Range(0f,1f)]
	public float fr;


	void Start ()
	{
		_instance = this;
		totalMoneyTxt.text = PlayerPrefs.GetInt("totalmoney").ToString();
		// Gun 0 is always unlocked, so it shows as FREE.
		PlayerPrefs.SetString ("gununlocked0" ,"true");
        // GetInt returns 0 for a missing key, so 0 is treated as no saved gun and replaced with
        // the first.
        if (PlayerPrefs.GetInt("SelectedGunNumber") == 0)
        {
            PlayerPrefs.SetInt("SelectedGunNumber",1);
        }

        indx = PlayerPrefs.GetInt("SelectedGunNumber") - 1;

			// Visibility is set first, then the selection is saved, then the labels read the
			// unlock flag for the same index.
			CheckGunsVisibleIndx ();
			SelectCurrentGun ();
			CheckGunIndx ();

	}//void
	void OnEnable()
	{
		MenuCs.lastLoadedPage = "gunselection";
	}

	void LockGuns()
	{
		PlayerPrefs.SetString("gununlocked1","false");
		PlayerPrefs.SetString("gununlocked2","false");
		PlayerPrefs.SetString("gununlocked3","false");
		PlayerPrefs.SetString("gununlocked4","false");
		PlayerPrefs.SetString("gununlocked5","false");
		PlayerPrefs.SetString("gununlocked6","false");
		PlayerPrefs.SetString("gununlocked7","false");
		PlayerPrefs.SetString("gununlocked8","false");
		PlayerPrefs.SetString("gununlocked9","false");

	}
	public void UnlockAllGunsTest()
	{
	}
	void UnLockAllGuns()
	{
		PlayerPrefs.SetString("gununlocked1","true");
		PlayerPrefs.SetString("gununlocked2","true");
		PlayerPrefs.SetString("gununlocked3","true");
		PlayerPrefs.SetString("gununlocked4","true");
		PlayerPrefs.SetString("gununlocked5","true");
		PlayerPrefs.SetString("gununlocked6","true");
		PlayerPrefs.SetString("gununlocked7","true");
		PlayerPrefs.SetString("gununlocked8","true");
		PlayerPrefs.SetString("gununlocked9","true");


	}
	void CheckGunsVisibleIndx ()
	{
		// Hides every entry and shows only the one at indx, so exactly one gun is visible.
		for (int i = 0; i < guns.Length; i++) 
		{
			guns [i].SetActive (false);
			gunNames [i].SetActive (false);
			GunStats [i].SetActive (false);
		}
		guns [indx].SetActive (true);
		gunNames [indx].SetActive (true);
		GunStats [indx].SetActive (true);
	}
	void CheckNextPreBtns()
	{
		// Dims the button that cannot move further to 0.4 alpha.
		if (indx <= 0) 
		{
			iTween.FadeTo (preBtn.gameObject, iTween.Hash ("alpha", .4, "time", .2, "delay", 0, "easetype", "linear", "islocal", true));
			iTween.FadeTo (nextBtn.gameObject, iTween.Hash ("alpha", 1, "time", .2, "delay", 0, "easetype", "linear", "islocal", true));
		}
		else if (indx >= guns.Length - 1) 
		{
			iTween.FadeTo (preBtn.gameObject, iTween.Hash ("alpha", 1, "time", .2, "delay", 0, "easetype", "linear", "islocal", true));
			iTween.FadeTo (nextBtn.gameObject, iTween.Hash ("alpha", .4, "time", .2, "delay", 0, "easetype", "linear", "islocal", true));
		} 
		else 
		{
			iTween.FadeTo (preBtn.gameObject, iTween.Hash ("alpha", 1, "time", .2, "delay", 0, "easetype", "linear", "islocal", true));
			iTween.FadeTo (nextBtn.gameObject, iTween.Hash ("alpha", 1, "time", .2, "delay", 0, "easetype", "linear", "islocal", true));
		}
		
	}//void

	public void FbShareToUnlock()
	{
	
	}
	public void CheckGunIndx()
	{
		gunCost.text = gunsCostsString[indx].ToString();
		print ("indx in gun "+indx);
		if (PlayerPrefs.GetString("gununlocked"+indx) == "true")
		{
			continueTxt.text = "CONTINUE";
			continueBtn.SetActive (false);
			// An owned gun 0 is labelled FREE and any other owned gun PURCHASED.
			if (indx > 0) {
				gunCost.text = "PURCHASED";
			} else {
				gunCost.text = "FREE";
			}
			print ("this one is purchased");
		}
		else 
		{
			print ("in buy");
			continueBtn.SetActive (true);
			continueTxt.text = "BUY";
		}
		sharebtn.SetActive (false);
		costBtn.SetActive (true);
	}

	void LerpStats()
	{
		// Each bar eases toward indx times its own factor, closing part of the gap each frame; at
		// indx 3, Power heads toward 0.09.
		if(Power)
			Power.fillAmount = Mathf.Lerp (Power.fillAmount, ((indx * .03f)), Time.deltaTime * 3);
	
		if(EffectiveRange)
			EffectiveRange.fillAmount = Mathf.Lerp (EffectiveRange.fillAmount, ((indx * .07f)), Time.deltaTime * 3);

		if(Stebility)
			Stebility.fillAmount = Mathf.Lerp (Stebility.fillAmount, ((indx * .04f)), Time.deltaTime * 3);
		if(FiringRange)
			FiringRange.fillAmount = Mathf.Lerp (FiringRange.fillAmount, ((indx * .085f)), Time.deltaTime * 3);

	}
	public void AfterSharedSuccessfully()
	{
		PlayerPrefs.SetString ("gununlocked1" ,"true");
		continueBtn.SetActive (true);
		sharebtn.SetActive (false);
		continueTxt.text = "CONTINUE";
		continueBtn.SetActive (false);
	}
	void SelectCurrentGun()
	{
		// Stored 1-based, so the gun at indx 2 is saved as 3.
		PlayerPrefs.SetInt ("SelectedGunNumber", indx + 1);
	}
	public void OnNextBtn()
	{
		// Wraps forward: with 5 guns, indx 4 becomes 5, which is reset to 0.
		if (indx < guns.Length) {
			indx++;
		}
		if (indx >= guns.Length) 
		{
			indx = 0;

		}
		CheckGunsVisibleIndx ();
		SelectCurrentGun ();
		CheckGunIndx ();

	}
	public void OnPreBtn()
	{
		// Wraps backward: from 0, indx is set to guns.Length and then decremented to the last gun.
		if (indx <= 0) {
			indx = guns.Length;
		}
		if (indx > 0) {
			indx--;
		}
		CheckGunsVisibleIndx ();
		SelectCurrentGun ();
		CheckGunIndx ();
	}
	public void ContinueToGame()
	{
		if (PlayerPrefs.GetString ("gununlocked" + indx) == "true") {
			MenuCs._instance.ShowPage ("levelselection");
		}
		else 
		{
			// A locked gun here goes to AdManager.BuyItem with 1 and true instead of the coin
			// check.
			AdManager.instance.BuyItem (1,true);
		}
	}
	public void ContinueBtnFun()
	{
		if (PlayerPrefs.GetInt("soundKey") == 0) {

			MenuCs._instance.buttonSnd.Play ();
		}
		if (PlayerPrefs.GetString ("gununlocked" + indx) == "true") 
		{
			MenuCs._instance.ShowPage ("levelselection");	
		}
		else
		{
			// Purchase path: the cost is deducted and the gun unlocked and selected in one step;
			// with too little money the store page opens instead.
			if (PlayerPrefs.GetInt ("totalmoney") >= gunsCosts [indx]) 
			{
				print ("buy gun");
				PlayerPrefs.SetInt ("totalmoney", PlayerPrefs.GetInt ("totalmoney") - gunsCosts [indx]);
			
				totalMoneyTxt.text = PlayerPrefs.GetInt("totalmoney").ToString();
				PlayerPrefs.SetString ("gununlocked" + indx, "true");
				PlayerPrefs.SetInt ("SelectedGunNumber",indx+1);
				continueTxt.text = "CONTINUE";
				continueBtn.SetActive (false);
				gunCost.text = "PURCHASED";
			} 
			else 
			{
				print ("no money go to store");
				MenuCs._instance.ShowPage ("store");	
			}
		}

	}
	public void NormalVideo()
	{
	}

	void Update ()
	{
		// Mirrors the UI buttons for clicks on world colliders, matched by collider name within
		// 100 units of the camera.
		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit,100)) {
			if (Input.GetMouseButtonDown (0)) {
				if (hit.collider.name == "nextBtnGun") {
					if (indx < guns.Length) {
						indx++;
					}
					if (indx >= guns.Length) 
					{
						indx = 0;
						
					}
					CheckGunsVisibleIndx ();
					SelectCurrentGun ();
					CheckGunIndx ();
				}//next
				if (hit.collider.name == "prevBtnGun") {
					if (indx <= 0) {
						indx = guns.Length;
					}
					if (indx > 0) {
						indx--;
					}
					CheckGunsVisibleIndx ();
					SelectCurrentGun ();
					CheckGunIndx ();
				}//prev
				if (hit.collider.name == "gunBtn") 
				{
					if (PlayerPrefs.GetString ("gununlocked" + indx) == "true") {
						if (PlayerPrefs.GetString ("gununlocked" + indx) == "true") {
							Menu._instance.ShowLevelSelection ();
						}
					}
				}
				// Same purchase as ContinueBtnFun, but it also refreshes the level-selection money
				// text and opens a buy popup through Menu instead of the store page.
				if (hit.collider.name == "continueGsBtn") {
					if (PlayerPrefs.GetString ("gununlocked" + indx) == "true") {
						Menu._instance.ShowLevelSelection ();
					} 
					else {
						if (PlayerPrefs.GetInt ("totalmoney") >= gunsCosts [indx]) {
							print ("buy gun");
							PlayerPrefs.SetInt ("totalmoney", PlayerPrefs.GetInt ("totalmoney") - gunsCosts [indx]);
							
							totalMoneyTxt.text = PlayerPrefs.GetInt ("totalmoney").ToString ();
							LevelSelectionCs._instance.totalMoneyTxt.text = PlayerPrefs.GetInt ("totalmoney").ToString ();
							PlayerPrefs.SetString ("gununlocked" + indx, "true");
							PlayerPrefs.SetInt ("SelectedGunNumber",indx+1);

							continueTxt.text = "CONTINUE";
							continueBtn.SetActive (false);
							gunCost.text = "PURCHASED";

						} else {
							Menu._instance.blackBg.SetActive (true);
							Menu._instance.buyPopUp.SetActive (true);
							print ("no money go to store");
						}
					}}
			}
		}
	}//void update
}
