/*
 * Each test drives the game through text commands (send, tap, key, hit, wait) and then checks
 * scene names, active pages, text labels, transforms, PlayerPrefs and the captured log. Several
 * tests call Host.Start partway through to restart the game; the constructor's static reset
 * doesn't run again then. Tuples let one Assert.Equal compare several values at once. The third
 * argument of a float Assert.Equal is the number of decimal places compared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of ../shared/jobs.md, run as a player would from the example.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void MainMenuOpens ()
	{
		Play ("wait 2.5");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Assert.Equal (new[] { "MenuPage" }, Pages);
		// There are four sounds, and only the first is audible at the start.
		Assert.Equal (new[] { 1f, 0, 0, 0 }, MenuCs._instance.allSounds.Select (s => s.volume));
		Assert.Contains ("[ad] Menu ad request", log.ToString ());
		// The buttons' position and the icon's scale are checked only after 2.5 s, once their
		// movement has ended.
		Assert.Equal (-2f, Find ("playBtn").transform.localPosition.y, 3);
		Assert.Equal (-2f, Find ("storeBtn").transform.localPosition.y, 3);
		Assert.Equal (1f, Find ("ach_btn").transform.localScale.x, 3);
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal ("menu", Menu.currentPage);
	}

	[Fact]
	public void PageButtons ()
	{
		Play ("send Canvas CheckButtonEvent settingsBtn");
		Assert.Equal (new[] { "SettingsPage" }, Pages);
		Play ("send Canvas CheckButtonEvent settingsBackBtn", "send Canvas CheckButtonEvent storeBtn");
		Assert.Equal (new[] { "StorePage" }, Pages);
		Play ("send Canvas CheckButtonEvent storeBackBtn");
		Assert.Equal (new[] { "MenuPage" }, Pages);
		// Back from the store returns to the page that opened it: the menu the first time, gun
		// selection here.
		Play (WeaponPage, "send Canvas CheckButtonEvent storeBtn", "send Canvas CheckButtonEvent storeBackBtn");
		Assert.Equal (new[] { "GunSelectionPage" }, Pages);
		// The unknown name "nothing" still plays the button sound, so four clicks give four
		// sounds, and the page stays as it was.
		string log = Play ("send Canvas CheckButtonEvent mgBtn", "send Canvas CheckButtonEvent ach", "send Canvas CheckButtonEvent lb", "send Canvas CheckButtonEvent nothing");
		Assert.Contains ("[ad] more games\n[sound] ButtonSound\n[ad] achievements\n[sound] ButtonSound\n[ad] leaderboards", log);
		Assert.Equal (4, Count (log, "[sound] ButtonSound"));
		Assert.Equal (new[] { "GunSelectionPage" }, Pages);
	}

	[Fact]
	public void CameraMenu ()
	{
		Animator camera = Camera.main.GetComponent<Animator> ();
		string log = Play ("wait 2", "tap playBtn", "wait 1.5");
		Assert.Equal (("gunSelectionCam", "gunselection"), (camera.state, Menu.currentPage));
		log += Play ("tap gunSelBack", "wait 1.5");
		Assert.Equal ("menu", Menu.currentPage);
		log += Play ("tap storeBtn", "wait 3.5");
		Assert.Equal ((Find ("StoreCamPosition").transform.position.ToString (), "store"), (Camera.main.transform.position.ToString (), Menu.currentPage));
		log += Play ("tap storeBack", "wait 3.5");
		Assert.Equal ("menu", Menu.currentPage);
		log += Play ("tap settingBtn", "wait 2");
		Assert.Equal (Find ("SettingsCamPosition").transform.position.ToString (), Camera.main.transform.position.ToString ());
		// The five taps (playBtn, gunSelBack, storeBtn, storeBack, settingBtn) give five sounds,
		// written lowercase here.
		Assert.Equal (5, Count (log, "[sound] buttonSound"));
		Play ("send Menu MenuFromSettings", "tap playBtn", "wait 1.5");
		Assert.Equal ("gunselection", Menu.currentPage);
		Play ("tap gunSelBack", "wait 1.5", "tap settingBtn", "wait 2");

		// OnNextBtn shows gun 2, which is locked, so continuing opens the buy popup over a
		// backdrop. The no button closes both, while the yes button goes to the store, and back
		// from there returns to gun selection.
		Play ("key Escape", "wait 3.5", "tap playBtn", "wait 1.5", WeaponPage, "send GunSelectionPage OnNextBtn", "tap continueGsBtn");
		Assert.True (Find ("BuyPopUp") && Find ("BlackBackdrop"));
		Play ("tap noBtnBuy", "wait 0.2");
		Assert.False (Find ("BuyPopUp") || Find ("BlackBackdrop"));
		Play ("tap continueGsBtn", "tap yesBtnBuy", "wait 3.5");
		Assert.False (Find ("BuyPopUp"));
		Assert.Equal ((Find ("StoreCamPosition").transform.position.ToString (), "store"), (Camera.main.transform.position.ToString (), Menu.currentPage));
		Play ("tap storeBack", "wait 3.5");
		Assert.Equal ("gunselection", Menu.currentPage);
	}

	[Fact]
	public void BackKeyAndQuit ()
	{
		// Escape on the menu opens the quit popup, and a second Escape closes it.
		Play ("wait 2", "key Escape");
		Assert.True (Find ("QuitPage") && Find ("BlackBackdrop"));
		Play ("key Escape");
		Assert.False (Find ("QuitPage") || Find ("BlackBackdrop"));
		Play ("key Escape", "tap noBtnQuit", "wait 0.5");
		Assert.False (Find ("QuitPage"));
		// On the gun and level pages, Escape steps back one page at a time.
		Play ("tap playBtn", "wait 1.5", WeaponPage, "tap gunBtn", "wait 1.5", "key Escape", "wait 1.5");
		Assert.Equal ("gunselection", Menu.currentPage);
		Play ("key Escape", "wait 1.5");
		Assert.Equal ("menu", Menu.currentPage);
		Play ("tap storeBtn", "wait 3.5", "key Escape", "wait 3.5");
		Assert.Equal ("menu", Menu.currentPage);
		Play ("key Escape", "tap yesBtnQuit");
		Assert.True (Engine.quit);

		// After a restart, Escape on the level-complete screen leads to the menu's gun selection
		// page.
		Host.Start ();
		Play (Level1, ClearLevel);
		Play ("key Escape", "wait 1.5");
		Assert.Equal (("Menu", "gunselection"), (Application.loadedLevelName, Menu.currentPage));
	}

	[Fact]
	public void WeaponSelection ()
	{
		Play ("wait 2", WeaponPage);
		// Gun 1 is free and selected first, with no coins.
		Assert.Equal (("FREE", "CONTINUE", "0"), (Text ("GunCostText"), Text ("GunContinueText"), Text ("GunCoinsText")));
		Play ("send GunSelectionPage OnNextBtn");
		Assert.Equal (("Gun2", "500", "BUY"), (Find ("Gun2")?.name, Text ("GunCostText"), Text ("GunContinueText")));
		// Continuing with the locked gun 2 logs "unpaid" and leaves it locked. ContinueBtnFun then
		// opens the store.
		string log = Play ("send GunSelectionPage ContinueToGame");
		Assert.Contains ("unpaid", log);
		Assert.NotEqual ("true", PlayerPrefs.GetString ("gununlocked1"));
		Play ("send GunSelectionPage ContinueBtnFun");
		Assert.Equal (new[] { "StorePage" }, Pages);
		// Stepping back twice from Gun2 passes Gun1 and wraps to Gun3, and next from Gun3 wraps to
		// Gun1.
		Play (WeaponPage, "send GunSelectionPage OnPreBtn", "send GunSelectionPage OnPreBtn");
		Assert.True (Find ("Gun3") && !Find ("Gun1"));
		Play ("send GunSelectionPage OnNextBtn");
		Assert.True (Find ("Gun1") && !Find ("Gun3"));
		Play ("tap prevBtnGun");
		Assert.True (Find ("Gun3"));
		Play ("tap nextBtnGun", "tap nextBtnGun");
		Assert.True (Find ("Gun2"));

		// Exactly 500 coins buy gun 2 (key index 1): the coins drop to 0 and gun number 2 is
		// selected. A second ContinueBtnFun then goes to level selection.
		PlayerPrefs.SetInt ("totalmoney", 500);
		Play ("send GunSelectionPage ContinueBtnFun");
		Assert.Equal (("0", "PURCHASED", "true", 2), (Text ("GunCoinsText"), Text ("GunCostText"), PlayerPrefs.GetString ("gununlocked1"), PlayerPrefs.GetInt ("SelectedGunNumber")));
		Play ("send GunSelectionPage ContinueBtnFun");
		Assert.Equal (new[] { "LevelSelectionPage" }, Pages);

		Host.Start ();
		// On the locked gun 2, fbShare also sets gununlocked1 to "true".
		Play ("wait 2", "tap playBtn", "wait 1.5", WeaponPage, "send GunSelectionPage OnNextBtn", "tap fbShare", "wait 0.2");
		Assert.Equal ("true", PlayerPrefs.GetString ("gununlocked1"));
		Play ("tap gunBtn", "wait 1.5");
		Assert.Equal ("levelselection", Menu.currentPage);
	}

	[Fact]
	public void LevelSelection ()
	{
		Play ("wait 2", WeaponPage, "send GunSelectionPage ContinueBtnFun");
		Assert.Equal (new[] { "LevelSelectionPage" }, Pages);
		Assert.Equal (("1/100", "0"), (Text ("LevelsUnlockedText"), Text ("LevelCoinsText")));
		Assert.True (!Find ("LockIcon1") && Find ("LockIcon2"));
		// The first twenty level labels read 1 to 20.
		Assert.Equal (Enumerable.Range (1, 20).Select (i => i.ToString ()), Enumerable.Range (1, 20).Select (i => Text ("LvText" + i)));
		// Locked level 3 and the secret level each log "unpaid", which gives two, and neither
		// leaves the menu nor unlocks a level.
		string log = Play ("send Lv(3) OnCurrentLevelLoad", "send LevelSelectionPage SecretLevelPlayclick", "wait 0.5");
		Assert.Equal (2, Count (log, "unpaid"));
		Assert.Equal (("Menu", 1), (Application.loadedLevelName, PlayerPrefs.GetInt ("unlockedLevels")));
		// Next slides the icon row 2 units left and scales icon 2 to 1 while icon 1 shrinks to
		// 0.7. Prev reverses this.
		Play ("tap nextBtn", "wait 1");
		Assert.Equal (1f, Find ("LevelIcon2").transform.localScale.x, 3);
		Assert.Equal (-2f, Find ("LevelIcons").transform.localPosition.x, 3);
		Assert.Equal (0.7f, Find ("LevelIcon1").transform.localScale.x, 3);
		Play ("tap prevBtn", "wait 1");
		Assert.Equal (1f, Find ("LevelIcon1").transform.localScale.x, 3);
		// Continue passes through LoadingScene before Level1 and records level 1 as selected.
		log = Play ("tap continueBtn", "wait 0.5");
		Assert.Contains ("[scene] LoadingScene\n[scene] Level1", log);
		Assert.Equal (1, LevelSelectionCs.selectedLevel);
	}

	[Fact]
	public void LoadingScene ()
	{
		string log = Play ("wait 2", WeaponPage, "send GunSelectionPage ContinueBtnFun", "send Lv(1) OnCurrentLevelLoad", "wait 0.1");
		Assert.Contains ("[scene] LoadingScene\n[scene] Level1", log);
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void PlayALevel ()
	{
		PlayerPrefs.SetInt ("totalScore", 700);
		Play ("wait 2", WeaponPage, "send GunSelectionPage ContinueBtnFun", "send Lv(1) OnCurrentLevelLoad", "wait 1");
		// The level opens with time stopped, so a shot fires no bullet until Resume.
		Assert.Equal (0, Time.timeScale);
		Play ("tap shoot-button");
		Assert.Null (Find ("Bullet(Clone)"));
		Play ("send GameManager Resume");
		Assert.True (Time.timeScale == 1 && Find ("HUD"));
		Assert.Equal ("700", Text ("TotalScoreText"));
		Play ("tap shoot-button");
		// A shot plays the "shoot" clip and the bullet label drops from 5 to 4.
		Assert.Equal (("shoot", "4"), (Find ("Gun").GetComponent<Animation> ().clip, Text ("BulletText")));
		Assert.True (Find ("Bullet(Clone)"));
		Play ("hit Bottle1");
		// Each hit removes the bottle, lowers the target label by one (3 to 2), adds 10 to the
		// score and shows "+ 10".
		Assert.Equal (("2", "10", "+ 10"), (Text ("TargetText"), Text ("ScoreText"), Text ("ScorePopText")));
		Assert.Null (Find ("Bottle1"));
		Play ("tap shoot-button", "hit Bottle2", "tap shoot-button", "hit Bottle3", "wait 0.5");
		// Clearing all three bottles goes to ResultScene and raises unlockedLevels from 1 to 2.
		Assert.Equal (("ResultScene", 2), (Application.loadedLevelName, PlayerPrefs.GetInt ("unlockedLevels")));
		Assert.Equal (new[] { "LevelCompletePage" }, Pages);
	}

	[Fact]
	public void Pause ()
	{
		Play ("wait 2");
		string log = Play (Level1, "key Escape");
		Assert.True (Find ("PausePage") && !Find ("HUD") && Time.timeScale == 0);
		// Only the text after the last "Resume" is searched, or the whole log if that word is
		// absent.
		Assert.Contains ("[sound] SoundController", log.Split ("Resume").Last ());
		Play ("send GameManager Resume");
		Assert.True (Time.timeScale == 1 && !Find ("PausePage"));
		Play ("tap Pausebutton");
		Assert.True (Find ("PausePage") && Time.timeScale == 0);
		log = Play ("send PausePage RestartGame", "wait 0.1");
		Assert.Contains ("[scene] LoadingScene\n[scene] Level1", log);
		// Restart reloads Level1 through LoadingScene with the target count back at 3.
		Assert.Equal ("3", Text ("TargetText"));
		Play ("send GameManager Resume", "tap Pausebutton", "send PausePage GoToHome", "wait 0.1");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Assert.Equal (new[] { "MenuPage" }, Pages);
	}

	[Fact]
	public void LevelComplete ()
	{
		string log = Play (Level1, ClearLevel);
		Assert.Equal (new[] { "LevelCompletePage" }, Pages);
		// One clear of level 1 shows 500 for the score, the total score and the coins.
		Assert.Equal (("500", "500", "500"), (Text ("LcScoreText"), Text ("LcTotalScoreText"), Text ("LcCoinsText")));
		Assert.Contains ("+++ show normal ad here", log);
		Assert.Contains ("[ad] LC ad request", log);
		// Next sent through the canvas returns to the menu's gun selection page.
		Play ("send Canvas CheckButtonEvent lcNext", "wait 0.1");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Assert.Equal (new[] { "GunSelectionPage" }, Pages);
		log = Play (Level1, ClearLevel);
		// The second clear in this test logs the other ad line.
		Assert.Contains ("+++ show unity ad now", log);
		Play ("tap homeBtnLc", "wait 0.2");
		Assert.Equal (("Menu", "MenuPage"), (Application.loadedLevelName, Pages.Single ()));
		Play (Level1, ClearLevel);
		Play ("send Canvas CheckButtonEvent retryBtn", "wait 0.1");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Play ("send GameManager Resume", "wait 0.1");
		Play (ClearLevel);
		// Both homeBtnLc (tapped) and homeBtnLC (sent) lead to the menu page.
		Play ("send Canvas CheckButtonEvent homeBtnLC", "wait 0.1");
		Assert.Equal (("Menu", "MenuPage"), (Application.loadedLevelName, Pages.Single ()));
		Play (Level1, ClearLevel);
		// Tapping lcNext instead lands the camera menu on gunselection.
		Play ("tap lcNext", "wait 1.5");
		Assert.Equal (("Menu", "gunselection"), (Application.loadedLevelName, Menu.currentPage));
	}

	[Fact]
	public void LevelFailed ()
	{
		PlayerPrefs.SetInt ("totalScore", 1200);
		// Five shots with no hit end the level on the failed page, which shows the stored total of
		// 1200.
		string log = Play (Level1, FailLevel);
		Assert.Equal (new[] { "LevelFailedPage" }, Pages);
		Assert.Equal ("1200", Text ("LfTotalScoreText"));
		Assert.Contains ("[ad] LF ad request", log);
		// lFNext replays Level1 rather than returning to the menu.
		Play ("tap lFNext", "wait 0.3");
		Assert.Equal ("Level1", Application.loadedLevelName);
		log = Play ("wait 1", "send GameManager Resume", "wait 0.1");
		log += Play (FailLevel);
		Assert.Contains ("+++ show unity ad now", log);
		Play ("send Canvas CheckButtonEvent retryBtn", "wait 0.1");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Play ("wait 1", "send GameManager Resume");
		Play (FailLevel);
		Play ("tap homeBtnLf", "wait 0.2");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void FreeGift ()
	{
		Play ("wait 2");
		// Two seconds after start, the gift timer reads 9:59, and a 600 s wait logs "Time Up".
		Assert.Equal ("9:59", Text ("FreeGiftTimerText"));
		Assert.Contains ("Time Up", Play ("wait 600"));
		Play (Level1, ClearLevel);
		GameObject gift = Find ("GiftPage(Clone)");
		Assert.Equal (0f, gift.transform.localPosition.y, 3);
		Play ("tap claimBtn", "wait 1");
		int coins = PlayerPrefs.GetInt ("totalmoney");
		// If a clear adds the 500 coins seen in LevelComplete, the gift's share lies between 50
		// and 195.
		Assert.InRange (coins, 550, 695);
		Assert.StartsWith ("Congratulations!", Text ("GiftText"));
		// Claiming moves the gift page from y 0 to y 1.5. The next clear shows no gift page.
		Assert.Equal (1.5f, gift.transform.localPosition.y, 3);
		Assert.Equal (coins.ToString (), Text ("LcCoinsText"));
		Play (Level1, ClearLevel);
		Assert.Null (Find ("GiftPage(Clone)"));
	}

	[Fact]
	public void SettingsPanel ()
	{
		Host.Start (1920, 1080);
		Play ("wait 2", "send Canvas CheckButtonEvent settingsBtn");
		// On a 1920×1080 screen, the close button is a 96 px square centred on its anchor.
		Assert.Equal (new Rect (-48, -48, 96, 96), Find ("close").GetComponent<GUITexture> ().pixelInset);
		// The backdrop is 1.2 times the screen (1920×1.2 = 2304, 1080×1.2 = 1296), offset by half
		// the screen size.
		Assert.Equal (new Rect (-960, -540, 2304, 1296), Find ("SettingsBg").GetComponent<GUITexture> ().pixelInset);
		// The panel scales up from below 1 and reaches full size within 0.5 s.
		Assert.True (Find ("SettingsPanel").transform.localScale.x < 1);
		Play ("wait 0.5");
		Assert.Equal (1f, Find ("SettingsPanel").transform.localScale.x, 3);
		Play ("tap close");
		// Closing removes the page and leaves time running at scale 1. Escape also closes it.
		Assert.True (!Find ("SettingsPage") && Time.timeScale == 1);
		Play ("send Canvas CheckButtonEvent settingsBtn", "key Escape");
		Assert.False (Find ("SettingsPage"));
	}

	[Fact]
	public void GuiLevelScreen ()
	{
		Host.Start (1920, 1080);
		Play ("wait 2", WeaponPage, "send GunSelectionPage ContinueBtnFun");
		// The inset's corner sits at the screen centre, 960, 540.
		Assert.Equal (new Rect (960, 540, 192, 96), Find ("LevelGuiTexture").GetComponent<GUITexture> ().pixelInset);
		// global:: is needed because inside this class the test method LevelSelection hides the
		// type of the same name.
		Assert.True (PlayerPrefs.GetInt ("UnlockedLevels") >= 1 && global::LevelSelection.level >= 1);
	}

	[Fact]
	public void MovingProps ()
	{
		Play ("wait 2");
		float turn = Find ("Title").transform.eulerAngles.y;
		Play ("wait 1");
		// Over one second, the title turns 30 degrees about y.
		Assert.Equal (turn + 30, Find ("Title").transform.eulerAngles.y, 2);

		Play (Level1);
		Transform bottle = Find ("Bottle3").transform;
		// Bottle3 starts above y 1 and tilted, and its thrust is 0 after 2 s.
		Assert.True (bottle.position.y > 1 && bottle.eulerAngles.x > 0);
		Play ("wait 2");
		Assert.Equal (0f, bottle.GetComponent<BottleThrow> ().thrust);

		Play ("tap shoot-button");
		Rigidbody bullet = Find ("Bullet(Clone)").GetComponent<Rigidbody> ();
		float before = bullet.velocity.z;
		Play ("wait 0.02");
		float push = bullet.velocity.z - before;
		Time.timeScale = 0.5f;
		before = bullet.velocity.z;
		Play ("wait 0.02");
		// The change in velocity z over the second 0.02 s wait, at time scale 0.5, must be 120 ×
		// 0.5 times the change over the first wait.
		Assert.Equal (120 * 0.5f, (bullet.velocity.z - before) / push, 2);
	}

	[Fact]
	public void CameraFit ()
	{
		Host.Start (1024, 768);
		Play ("wait 0.1");
		// A 1024×768 screen widens the field of view to 70. The default size keeps 60.
		Assert.Equal (70, Camera.main.fieldOfView);
		Host.Start ();
		Play ("wait 0.1");
		Assert.Equal (60, Camera.main.fieldOfView);
	}

	[Fact]
	public void StoredSoundSwitches ()
	{
		// With both keys set to 1, nothing logs a sound through the menu, gun page, level and
		// pause.
		PlayerPrefs.SetInt ("musicKey", 1);
		PlayerPrefs.SetInt ("soundKey", 1);
		string log = Play ("wait 2", "tap playBtn", "wait 0.2", "send GunSelectionPage ContinueBtnFun");
		log += Play (Level1, "key Escape");
		Assert.DoesNotContain ("[sound]", log);
		Host.Start ();
		// With only musicKey set, the music source is muted while every menu sound keeps volume 1.
		PlayerPrefs.SetInt ("musicKey", 1);
		Application.LoadLevel ("Menu");
		Play ("wait 2");
		Assert.True (Find ("Music").GetComponent<AudioSource> ().mute);
		Assert.All (MenuCs._instance.allSounds, s => Assert.Equal (1, s.volume));
	}

	[Fact]
	public void LevelBonusCalls ()
	{
		Play (Level1);
		int time = int.Parse (Text ("TimeText"));
		Play ("send GameManager IncreaseBullets", "send GameManager increaseTime", "send GameManager IncreaseScorebybonus");
		// With no shot fired, bullets go from 5 to 7 and the bonus adds 30 to the score.
		// increaseTime raises the clock by 8 or 9.
		Assert.Equal (("7", "30"), (Text ("BulletText"), Text ("ScoreText")));
		Assert.InRange (int.Parse (Text ("TimeText")) - time, 8, 9);
		Play ("send GameManager DecreaseScore", "send GameManager RefillBullets", "send GameManager decreasetargetcount");
		// DecreaseScore takes one point (30 to 29), and RefillBullets leaves the count at 6.
		Assert.Equal (("29", 6, "+ 10"), (Text ("ScoreText"), GameManager.bulletcount, Text ("ScorePopText")));
		// After a failure call the level is still shown at 2.9 s, and by 3.1 s the menu shows only
		// the failed page.
		Play ("send GameManager LevelFailedCall", "wait 2.9");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Play ("wait 0.2");
		Assert.Equal (("Menu", "LevelFailedPage"), (Application.loadedLevelName, Pages.Single ()));
	}
}
