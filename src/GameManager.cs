/*
 * Runs one shooting level: it finds and scales the HUD textures, keeps the score, shot and target
 * counters and a frame-based countdown, and decides when the level is won or lost. Other scripts
 * reach it through the static instance. Shooting deducts a shot and sends Check, and other callers
 * lower the target counters and raise a "+ 10" popup. Update ticks the timer and runs Check every
 * frame, and CheckforFail runs after each shot. Either can schedule LevelCompleted or LevelFailed,
 * which set a MenuCs flag and load ResultScene. Play stays frozen until Resume sets timeScale back
 * to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Fabric.Answers;
public class GameManager : MonoBehaviour
{
	public GUITexture transp;
	public GameObject ScorePop;
	public Texture2D shootDown;
	public Texture2D shootUp;

	//GUI varibles
	public GUITexture bulletboard;
	public GUITexture bottleboard;
	public GUITexture scoreboard;
	public GUITexture shootbutton;
	public GUITexture timeboard;
	public GUITexture TopImage;
	public GUITexture Touchpad;
	public GUITexture pausebtn;
	public GameObject HUD;
	public int levelno;
	public GUIText scoretext;
	public GUIText Totalscoretext;
	public GUIText	targettext;
	public GUIText	bullettext;
	public GUIText	timetext;
	public GUIText	objectivetargettext;
	public GUIText	targetTxt;
	public GUIText	titleTxt;
	public GUIText	objectivebullettext;
	public GUIText	bulletTxt;
	public GUIText	objectivetimetext;
	public GUIText	timerTxt;

	public GameObject popupGroup;
	public GameObject LevelFail;
	public GameObject LevelComplete;
	public GameObject pausePageCanvas;
	//Levels varibles
	public static int score;
	public static int TotalScore;
	/// <summary>
	/// Tgcount and btscount are the per-level target and shot counts shown on the HUD; when they
	/// reach zero, Check and CheckforFail act on them.
	/// </summary>
	public	int Tgcount;
	public	int btscount;
	/// <summary>
	/// time counts frames while timeScale is 1 and is shown divided by 60, so 3600 displays as 60.
	/// </summary>
	public int time;
	public int[] bullets;
	public int[] targets;

	public static GameManager instance;

	/// <summary>
	/// bulletcount is the static shot count that Shooting reads before firing; it is loaded from
	/// bullets in Start and changes alongside btscount, but only btscount is held at zero or above.
	/// </summary>
	public static int bulletcount;
	public static int Targetcount;
	public static int CurrentLevel;

	#region test
	private float buildTexPageWidth = 1280f;
	private float buildTexPageHeight = 720f;

	public GUITexture[] allTextures;

	/// <summary>
	/// Scales a texture designed for a 1280x720 page to the current screen and moves its offset to
	/// 0,0; for example, a 172x180 button on a 1920x1080 screen becomes 258x270.
	/// </summary>
	void GuiTextureSizer (GUITexture guitextureName, float textureWidth, float textureHeight ) {
		//This function is used to set the width and height of textures. Pass the actual widht and height of the texture according to your resolution buildTextureWidth and buildTextureHeight.
		guitextureName.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}
	#endregion

	void Awake ()
	{
		// After half a second, wait sets timeScale to 0, so the level starts frozen and the timer
		// and shooting stay idle until Resume sets it back to 1.
		Invoke ("wait", 0.5f);
	}
	void wait ()
	{	
		Time.timeScale = 0;
	}
	void Start ()
	{	


		// The RuntimeCanvas prefab from Resources is instantiated before the GameObject.Find
		// lookups below run.
		Instantiate (Resources.Load ("RuntimeCanvas"), Vector3.zero, Quaternion.identity);



		// Other scripts reach this manager through instance, which is only set from here on.
		instance = this;

		ScorePop = GameObject.Find ("ScorePopText");
		scPopRect = ScorePop.GetComponent<RectTransform> ();
		ScorePop.GetComponent<Text> ().text = string.Empty;
		ScorePop.SetActive (false);

		AlertImage = GameObject.Find ("AlertImage");

		pausePageCanvas.SetActive (false);

		score = PlayerPrefs.GetInt ("Score");
		TotalScore = PlayerPrefs.GetInt ("totalScore");

		transp = GameObject.Find ("transp").GetComponent<GUITexture> ();
		// The inset covers 1.2 times the screen, starting half a screen left of and below its
		// anchor; on 1280x720 that is x -640, y -360, size 1536x864.
		transp.pixelInset = new Rect ( -(Screen.width /2), -(Screen.height /2), Screen.width * 1.2f, Screen.height * 1.2f);

		transp.gameObject.SetActive (false);

		pausebtn = GameObject.Find ("Pausebutton").GetComponent<GUITexture> ();

		Touchpad = GameObject.Find ("touchpad").GetComponent<GUITexture> ();
		bulletboard = GameObject.Find ("bullet-board").GetComponent<GUITexture> ();
		scoreboard = GameObject.Find ("score-board").GetComponent<GUITexture> ();
		shootbutton = GameObject.Find ("shoot-button").GetComponent<GUITexture> ();
		bottleboard = GameObject.Find ("bottle-board").GetComponent<GUITexture> ();
		timeboard	= GameObject.Find ("time-board").GetComponent<GUITexture>();
		TopImage = GameObject.Find ("TopImage").GetComponent<GUITexture> ();

		scoretext = GameObject.Find ("ScoreText").GetComponent<GUIText> ();
		Totalscoretext = GameObject.Find ("TotalScoreText").GetComponent<GUIText> ();
		targettext = GameObject.Find ("TargetText").GetComponent<GUIText> ();
		timetext = GameObject.Find ("TimeText").GetComponent<GUIText> ();
		bullettext = GameObject.Find ("BulletText").GetComponent<GUIText> ();


		HUD = GameObject.Find ("HUD");
		// Copies the inspector value levelno into the static CurrentLevel.
		CurrentLevel = levelno;
		print("presentlevel" + CurrentLevel);
		GuiTextureSizer (shootbutton, 172f, 180f);
		GuiTextureSizer (scoreboard, 256f, 64f);
		GuiTextureSizer (bulletboard, 256f, 64f);
		GuiTextureSizer (bottleboard, 256f, 64f);
		GuiTextureSizer (timeboard, 256f, 64f);
		GuiTextureSizer (TopImage, 1280f, 176f);
		GuiTextureSizer (Touchpad, 700f, 800f);
		GuiTextureSizer (pausebtn, 64f, 64f);
		// Every GUITexture under this object is rescaled, with its current inset size treated as
		// its 1280x720 design size.
		allTextures = transform.GetComponentsInChildren<GUITexture> ();
		for (int i = 0; i < allTextures.Length; i++)
		{
		GuiTextureSizer ( allTextures[i] , allTextures[i].pixelInset.width,  allTextures[i].pixelInset.height);
		}
		// LevelSelectionCs.selectedLevel is the 1-based level being played, so bullets needs an
		// entry for every level up to it.
		bulletcount = bullets[LevelSelectionCs.selectedLevel - 1];

		// Font size is 2.8% of screen width, truncated, so a screen 1280 pixels wide gives 35.
		scoretext.fontSize = (int)(Screen.width * 0.028);

		scoretext.text = score.ToString ();

		Totalscoretext.fontSize = (int)(Screen.width * 0.028);
		Totalscoretext.text = TotalScore.ToString ();

		targettext.fontSize = (int)(Screen.width * 0.028);
		targettext.text = Tgcount.ToString ();

		bullettext.fontSize = (int)(Screen.width * 0.028);
		bullettext.text = btscount.ToString ();

		timetext.fontSize = (int)(Screen.width * 0.028);
		timetext.text = time.ToString ();


		ShowAd ();

	}
	void ShowAd()
	{
		// Both the ad call and the Answers level-start event take the number saved under
		// unlockedLevels; the event is named "Level" followed by that number.
		AdManager.instance.RunActions (AdManager.PageType.InGame, PlayerPrefs.GetInt ("unlockedLevels"), 0);
		Answers.LogLevelStart("Level" + PlayerPrefs.GetInt ("unlockedLevels"), null);

	}
	public void ReduceBullets()
	{
		print("reduced");
		// bulletcount gates firing in Shooting, while btscount is the displayed count and is held
		// at zero or above.
		bulletcount -- ;
		btscount -- ;

		if(btscount <= 0)
		{
			btscount = 0;
		}
		bullettext.text = btscount.ToString ();
		Invoke("CheckforFail",0);
	}
	public void IncreaseBullets()
	{
		btscount += 2 ;
		bulletcount += 2;
		bullettext.text = btscount.ToString ();
	}
	public void RefillBullets()
	{
		// Sets only bulletcount, to 6; btscount and the HUD text keep their values.
		bulletcount = 6;
	}
	public void decreasetargetcount()
	{
		Debug.Log ("ScorePop 1");
		Targetcount-- ;
		bullettext.text = btscount.ToString ();

		// The popup is reset to the canvas origin, shown with "+ 10", moved up to y 800 over one
		// second by iTween, and hidden by HideScorePop after one second.
		scPopRect.anchoredPosition = new Vector2(0,0);
		ScorePop.SetActive (true);
		ScorePop.GetComponent<Text>().text = "+ 10";
		iTween.MoveTo(ScorePop, iTween.Hash("y",800 , "time",1, "easetype",iTween.EaseType.easeInBack));
		Invoke("HideScorePop",1f);
	}

	void HideScorePop()
	{
		ScorePop.SetActive (false);
	}

	public void IncreaseScore()
	{
			

		score += 10;

		scoretext.text = score.ToString ();
	}
	public void IncreaseScorebybonus()
	{

		score += 30;

		scoretext.text = score.ToString ();
	}

	public void DecreaseScore()
	{
		score -- ;

		scoretext.text = score.ToString ();
	}

	public void DecreaseTgcount()
	{
		Debug.Log ("ScorePop 2");
		Tgcount -- ;

		targettext.text = Tgcount.ToString ();

		// Cancelling the pending hide and stopping the running tween lets a quick second hit
		// restart the popup from the origin, instead of the earlier timer hiding it.
		CancelInvoke ("HideScorePop");
		iTween.Stop (ScorePop);
		scPopRect.anchoredPosition = new Vector2(0,0);
		ScorePop.SetActive (true);
		ScorePop.GetComponent<Text> ().text = "+ 10";
		iTween.MoveTo (ScorePop, iTween.Hash ("y", 800, "time", 0.8f, "easetype", iTween.EaseType.easeInBack));
		Invoke ("HideScorePop", 1);
	}

	public void increaseTime()
	{
		// Adds 500 frames, about 8.3 displayed units; a time of 100, showing 1, becomes 600,
		// showing 10.
		time += 500 ;
		timetext.text = (time / 60).ToString ();

	}

	void MakeTimeZero()
	{
		Time.timeScale = 0;
	}

	void GamePause()
	{
		HUD.SetActive (false);
		SoundController.Static.PlayClickSound();
		pausePageCanvas.SetActive(true);
		Time.timeScale = 0;		
	}

	public GameObject AlertImage;

	bool Alerted = false;
	void Update ()
	{
		// The alert switches on once, when the displayed time drops below 10, that is when time
		// falls under 600; Alerted keeps it from being enabled again.
		if (!Alerted && time/60 < 10)
		{
			Alerted = true;
			AlertImage.GetComponent<Image> ().enabled = true;
			AlertImage.GetComponent<AudioSource> ().enabled = true;
		}
	
		// Escape pauses only while the game is running and the HUD is shown, so it does nothing on
		// the pause page.
		if(Input.GetKeyUp(KeyCode.Escape) && Time.timeScale == 1 && HUD.activeInHierarchy)
		{
			GamePause();
			
		}
		if(Input.GetMouseButtonDown(0))
		{
			// The pause button is tested by checking whether the mouse position falls inside its
			// screen rectangle.
			if(pausebtn.GetScreenRect().Contains(Input.mousePosition) && pausebtn.isActiveAndEnabled)
			{
				GamePause();
				
			}
		}
		// The countdown moves one step per rendered frame, so its real speed depends on the frame
		// rate.
		if (Time.timeScale == 1)
		{
			time -- ;
		}
		timetext.text = (time / 60).ToString ();
		// Only an exact count of zero schedules LevelFailed, half a second later.
		if (time == 0)
		{
			Invoke ("LevelFailed", 0.5f);
		}
		
		Check();
	}
	void LevelCompleted()
	{
		AlertImage.GetComponent<Image> ().enabled = false;
		AlertImage.GetComponent<AudioSource> ().enabled = false;

		Debug.Log (levelno + "");
		// UnlockTheme1 advances only when it equals the level just won.
		if (PlayerPrefs.GetInt ("UnlockTheme1") == LevelSelectionCs.selectedLevel) {
			PlayerPrefs.SetInt ("UnlockTheme1", LevelSelectionCs.selectedLevel + 1);
		}
		// unlockedLevels rises by one only when the won level is at or past it: with 3 saved,
		// winning level 3 stores 4, while winning level 2 leaves 3.
		if(LevelSelectionCs.selectedLevel >= PlayerPrefs.GetInt ("unlockedLevels")){
			PlayerPrefs.SetInt ("unlockedLevels", PlayerPrefs.GetInt ("unlockedLevels") + 1);
		}
		MenuCs.fromLevelComplete = true;
		Application.LoadLevel ("ResultScene");
	}

	void LevelFailed()
	{
		AlertImage.GetComponent<Image> ().enabled = false;
		AlertImage.GetComponent<AudioSource> ().enabled = false;
		MenuCs.fromLevelFailed = true;
		Application.LoadLevel ("ResultScene");
	}

	/// <summary>
	/// Loads the scene named "LevelSelection" followed by levelno, for example LevelSelection2.
	/// </summary>
	void levelnum()
	{
		string next = "LevelSelection"+levelno;
		Application.LoadLevel(next);
	}

	void lvlFailed()
	{
		MenuCs.fromLevelFailed = true;
		Application.LoadLevel("Menu");
	
	}

	/// <summary>
	/// lvlFailed runs three seconds later, setting the failure flag and loading Menu instead of
	/// ResultScene.
	/// </summary>
	public void LevelFailedCall()
	{
		Invoke ("lvlFailed",3);
	}

	void CheckforFail()
	{
		// A loss needs no shots left while targets remain; once no targets remain, Check reports a
		// win instead.
		if (btscount == 0 && Tgcount > 0)
		{
			Debug.Log ("fail");

			Invoke ("LevelFailed", 0.5f);	
		}
	}

	void Check ()
	{
		// When both counts are used up, the win is delayed one second; otherwise it runs at once
		// as soon as the targets reach zero. The IsInvoking guard stops Update from queuing
		// another LevelCompleted every frame while one is pending.
		if (btscount == 0 && Tgcount <= 0 && !IsInvoking ("LevelCompleted")) {
			Tgcount = 0;
            Debug.Log("Completed");
			Invoke ("LevelCompleted", 1f);
		}
		if (Tgcount <= 0 && !IsInvoking ("LevelCompleted"))
		{
			Tgcount = 0;
            Debug.Log("Completed");
			Invoke ("LevelCompleted", 0); 
		}
	
		
	}


	public void Resume()
	{
		SoundController.Static.PlayClickSound();
		// Restoring timeScale to 1 restarts the countdown and lets Shooting fire again.
		Time.timeScale = 1f;
		pausePageCanvas.SetActive(false);
		HUD.SetActive(true);
	}

	void PopupPage()
	{

	}

	void HomePage()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void ReStart()
	{
		// timeScale is reset first because the scene may have been left paused; LevelToLoad is set
		// after the load call and reads the name of the scene being restarted.
		Time.timeScale = 1;
		Application.LoadLevel ("LoadingScene");
		Loading.LevelToLoad = Application.loadedLevelName;
	}
	public static int adType;
	public static int videoAdType;

	/// <summary>
	/// Cached in Start, so each hit only resets the popup's anchored position.
	/// </summary>
	private RectTransform scPopRect;
}
