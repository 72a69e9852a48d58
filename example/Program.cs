// The start: plays the host's part for the game's scripts. It builds the scenes and resources in
// code (no scene files), creates the AdManager object, loads "Menu", then turns typed commands into
// the player's taps and keys and runs the frames. See ../shared/design.md, "The example".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Optional arguments give the screen size in pixels, width first: "800 600" starts with an
	/// 800×600 screen. A single argument is ignored and the 1280×720 default is used, and int.Parse
	/// throws on text that is not a whole number.
	/// </summary>
	public static void Main (string[] args)
	{
		if (args.Length >= 2)
			Start (int.Parse (args [0]), int.Parse (args [1]));
		else
			Start ();
		string line;
		// Commands are read until input ends or a script calls Application.Quit, which sets
		// Engine.quit; a quit raised during one command stops the loop before the next line is
		// read.
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Start (int width = 1280, int height = 720)
	{
		// Reset must come first because it clears the scenes, resources, objects and prefs of any
		// earlier run and puts the screen back to 1280×720; the size given here is set only after
		// it.
		Engine.Reset ();
		Screen.width = width;
		Screen.height = height;
		// Resources are built once, outside every scene, so reloading Menu later does not make a
		// second AdManager.
		Engine.Build (Resources);
		Engine.AddScene ("Menu", BuildMenu);
		// ResultScene uses the same builder as Menu, so loading it gives a fresh copy of the menu
		// scene.
		Engine.AddScene ("ResultScene", BuildMenu);
		Engine.AddScene ("LoadingScene", () => Make ("Loading").AddComponent<Loading> ());
		for (int i = 1; i <= 20; i++) {
			// This copy is needed because a lambda capturing the loop variable would see its value
			// after the loop, so every LevelN would build level 21.
			int level = i;
			Engine.AddScene ("Level" + level, () => BuildLevel (level));
		}
		// LoadLevel only records the name. The first Frame builds Menu at its end, after Awake and
		// OnEnable, and the second Frame runs Start and then Update on the new scene's components.
		Application.LoadLevel ("Menu");
		Engine.Frame ();
		Engine.Frame ();
	}

	/// <summary>Runs one typed command.</summary>
	public static void Run (string line)
	{
		// Splitting drops empty entries, so a blank or all-space line does nothing.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// For "send" and for one-word commands, the name is the second word or null. Otherwise it
		// is the rest of the line, so "tap Main Camera" looks up "Main Camera"; for "wait 1.5" the
		// name "1.5" is looked up but not used.
		string name = words [0] == "send" || words.Length < 2 ? words.ElementAtOrDefault (1) : line.Trim ().Substring (words [0].Length).Trim ();
		// Find returns only active objects still in the scene, so templates and hidden pages give
		// null here.
		GameObject target = name == null ? null : GameObject.Find (name);
		if (words [0] == "tap" && target != null) {
			// Tap sets the input for the next frame, so this one Frame delivers OnMouseDown, the
			// touch and the mouse click.
			Engine.Tap (target);
			Engine.Frame ();
		} else if (words [0] == "send" && target != null && words.Length > 2) {
			// Only the fourth word is passed, as a string, so an argument cannot contain spaces or
			// be a number.
			target.SendMessage (words [2], words.Length > 3 ? words [3] : null);
			Engine.Frame ();
		} else if (words [0] == "key" && words.Length == 2 && Enum.TryParse (words [1], out KeyCode key)) {
			Engine.Press (key);
			Engine.Frame ();
			Engine.Frame ();
		} else if (words [0] == "hit" && target != null && Engine.Objects.Any (o => o.GetComponent<BulletNew> () != null)) {
			// Objects keeps creation order, so Last picks the newest bullet copy and earlier shots
			// are ignored. The bullet template is out of the scene, so "hit" needs at least one
			// shot.
			Engine.Collide (Engine.Objects.Last (o => o.GetComponent<BulletNew> () != null), target);
			Engine.Frame ();
		} else if (words [0] == "wait" && words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			// At 60 frames a second, "wait 1.5" runs Math.Round(90) = 90 frames, and a zero or
			// negative value runs none. InvariantCulture makes the dot the decimal sign whatever
			// the locale. While timeScale is 0, frames pass but scaled time, Invoke and
			// WaitForSeconds do not move.
			for (int i = 0; i < Math.Round (seconds * 60) && !Engine.quit; i++)
				Engine.Frame ();
		} else if (words [0] == "show" && words.Length == 1)
			Show ();
		else if (words [0] == "show")
			Show (target ?? Engine.Objects.LastOrDefault (o => o.name == name));
		else
			Engine.Log ("not a command, or no active object of that name: " + line);
	}

	static void Show ()
	{
		// Only pages that are active are listed, by name.
		Engine.Log ("scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale + ", Menu.currentPage " + Menu.currentPage);
		if (MenuCs._instance)
			Engine.Log ("pages: " + string.Join (", ", MenuCs._instance.allPages.Where (p => p.activeInHierarchy).Select (p => p.name)));
		foreach (GameObject go in Engine.Objects.Where (o => o.activeInHierarchy)) {
			// The ?. chain takes the first of Text, GUIText and TextMesh that exists and has
			// non-null text; an object with none of these is skipped. Newlines are printed as \n
			// so each entry stays on one line.
			string text = go.GetComponent<Text> ()?.text ?? go.GetComponent<GUIText> ()?.text ?? go.GetComponent<TextMesh> ()?.text;
			if (text != null)
				Engine.Log ("  " + go.name + ": \"" + text.Replace ("\n", "\\n") + "\"");
		}
		// Prefs come out in key order because they are held in a sorted dictionary.
		Engine.Log ("prefs: " + string.Join (", ", Engine.Prefs.Select (p => p.Key + "=" + p.Value)));
	}

	static void Show (GameObject go)
	{
		if (go == null) {
			Engine.Log ("no object of that name");
			return;
		}
		Transform t = go.transform;
		Engine.Log (go.name + ": active " + go.activeInHierarchy + ", position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale);
		// GetComponentsInChildren also gathers active descendants, so the filter keeps just this
		// object's own components, minus the Transform already printed. It skips inactive objects,
		// so for an inactive object only the first line appears.
		foreach (Component c in t.GetComponentsInChildren<Component> ().Where (c => c.gameObject == go && !(c is Transform))) {
			// Only public instance fields of value type or string are printed; references, arrays
			// and properties are left out.
			IEnumerable<string> state = c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)
				.Where (f => f.FieldType.IsValueType || f.FieldType == typeof (string))
				.Select (f => f.Name + " " + f.GetValue (c));
			Engine.Log ("  " + c.GetType ().Name + ": " + string.Join (", ", state));
		}
	}

	/// <summary>
	/// The position is local to the parent, or world when there is none; it is set after SetParent
	/// so it is not shifted to keep the old world position.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform);
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static T Add<T> (string name, GameObject parent) where T : Component, new()
	{
		return Make (name, parent).AddComponent<T> ();
	}

	static GameObject[] Row (string name, int count, GameObject parent)
	{
		// Names are numbered from 1: Row("Gun", 3, p) makes Gun1, Gun2 and Gun3.
		return Enumerable.Range (1, count).Select (i => Make (name + i, parent)).ToArray ();
	}

	/// <summary>A GUITexture placed at screen fractions (x, y) with its inset.</summary>
	static GUITexture Texture (string name, GameObject parent, float x, float y, Rect inset)
	{
		GUITexture texture = Add<GUITexture> (name, parent);
		// Setting the world position keeps the fractions absolute under any parent. For example,
		// Pausebutton at (0.92, 0.85) on 1280×720 gets a screen rect at x 1177.6, y 612, 64×64,
		// and a tap puts the mouse at its centre, (1209.6, 644).
		texture.transform.position = new Vector3 (x, y, 0);
		texture.pixelInset = inset;
		return texture;
	}

	static void Resources ()
	{
		// DontDestroyOnLoad marks the root object, so AdManager survives every scene load.
		UnityEngine.Object.DontDestroyOnLoad (Make ("AdManager").AddComponent<AdManager> ());

		GameObject canvas = Make ("RuntimeCanvas");
		GameObject pop = new GameObject ("ScorePopText");
		// The RectTransform is added before SetParent because adding a Transform replaces the
		// plain one, and a replacement made after parenting would lose the link to the canvas.
		pop.AddComponent<RectTransform> ();
		pop.transform.SetParent (canvas.transform);
		pop.AddComponent<Text> ();
		GameObject alert = Make ("AlertImage", canvas);
		alert.AddComponent<Image> ().enabled = false;
		alert.AddComponent<AudioSource> ().enabled = false;
		// AddResource takes the canvas and its children out of the scene, so they are neither
		// found nor updated and serve only as a template.
		Engine.AddResource ("RuntimeCanvas", canvas);

		GameObject gift = Make ("GiftPage", null, 0, 1.5f);
		gift.AddComponent<GiftPage> ().giftText = Add<TextMesh> ("GiftText", gift);
		Make ("claimBtn", gift).AddComponent<Collider> ();
		Engine.AddResource ("GiftPage", gift);
		// An AudioClip is not a GameObject, so it goes only into the resource table.
		Engine.AddResource ("buttonSound", new AudioClip { name = "buttonSound" });
	}

	static void BuildMenu ()
	{
		// The camera starts at the same point as MenuCamPosition, (0, 1, -10).
		GameObject cam = Make ("Main Camera", null, 0, 1, -10);
		cam.AddComponent<Camera> ();
		Animator animator = cam.AddComponent<Animator> ();
		animator.state = "defaultCam";
		// Keys are the trigger names scripts pass to SetTrigger, and values are the states they
		// test with IsName; note that "gunSelectionTomenu" leads to "gunSelectionToMenu".
		// SetTrigger ignores triggers missing from this table.
		animator.triggers = new Dictionary<string, string> {
			{ "gunSelectionCam", "gunSelectionCam" }, { "gunSelectionTomenu", "gunSelectionToMenu" },
			{ "gunSelToLs", "GunSelectionToLs" }, { "levelSelectionToGs", "LevelSelToGs" } };
		cam.AddComponent<CameraFit> ();

		Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject> ();
		foreach (string name in new[] { "playBtn", "storeBtn", "settingBtn", "ach_btn", "lb_btn", "mgBtn", "gunSelBack", "levelSelBack", "storeBack", "fbShare", "lcNext", "homeBtnLc", "homeBtnLf", "lFNext", "nextBtnGun", "prevBtnGun", "gunBtn", "continueGsBtn", "nextBtn", "prevBtn", "continueBtn" }) {
			// x is the count before insertion, so playBtn sits at x 0, storeBtn at 1, and so on,
			// all at y -2.
			buttons [name] = Make (name, null, buttons.Count, -2);
			buttons [name].AddComponent<Collider> ();
			// The count after insertion is used here, so the first 14 names, playBtn through
			// lFNext, get OnMouseDownBtns, and nextBtnGun through continueBtn get only a Collider.
			// A tap reaches OnMouseDown only on objects with a Collider.
			if (buttons.Count <= 14)
				buttons [name].AddComponent<OnMouseDownBtns> ();
		}

		GameObject canvas = Make ("Canvas");
		MenuCs menuCs = canvas.AddComponent<MenuCs> ();
		canvas.AddComponent<ButtonEvents> ();
		menuCs.buttonSnd = Add<AudioSource> ("ButtonSound", canvas);
		menuCs.allSounds = new[] { "MenuMusic", "SelectionMusic", "CompleteMusic", "FailedMusic" }.Select (n => Add<AudioSource> (n, canvas)).ToArray ();
		GameObject[] pages = new[] { "MenuPage", "SettingsPage", "StorePage", "GunSelectionPage", "LevelSelectionPage", "LevelCompletePage", "LevelFailedPage" }
			.Select (n => Make (n, canvas)).ToArray ();
		// The order is relied on below: index 0 is MenuPage through 6 for LevelFailedPage.
		menuCs.allPages = pages;

		MenuUiAnimation ui = pages [0].AddComponent<MenuUiAnimation> ();
		ui.playBtn = buttons ["playBtn"];
		ui.setBtn = buttons ["settingBtn"];
		ui.storeBtn = buttons ["storeBtn"];
		ui.achBtn = buttons ["ach_btn"];
		ui.lbBtn = buttons ["lb_btn"];
		ui.titleParent = Make ("TitleParent", pages [0]);
		Add<ObjectRotateTo> ("Title", ui.titleParent).ySpeed = 30;

		SettingsNew settings = pages [1].AddComponent<SettingsNew> ();
		// These are fixed at 1280×720 even when Main was given another screen size.
		settings.ScreenWidth = 1280;
		settings.ScreenHeight = 720;
		settings.bg = Texture ("SettingsBg", pages [1], 0, 0, new Rect (0, 0, 1280, 720));
		settings.popbg = Make ("SettingsPanel", pages [1]);
		Texture ("SoundSwitch", settings.popbg, 0.5f, 0.5f, new Rect (-128, -32, 256, 64));
		settings.close = Texture ("close", settings.popbg, 0.8f, 0.8f, new Rect (-32, -32, 64, 64));

		GunSelectionCs guns = pages [3].AddComponent<GunSelectionCs> ();
		guns.guns = Row ("Gun", 3, pages [3]);
		guns.gunNames = Row ("GunName", 3, pages [3]);
		guns.GunStats = Row ("GunStats", 3, pages [3]);
		// Costs and their labels are parallel arrays, one entry per gun.
		guns.gunsCosts = new[] { 0, 500, 2000 };
		guns.gunsCostsString = new[] { "FREE", "500", "2000" };
		guns.nextBtn = buttons ["nextBtnGun"];
		guns.preBtn = buttons ["prevBtnGun"];
		guns.gunCost = Add<Text> ("GunCostText", pages [3]);
		guns.continueTxt = Add<Text> ("GunContinueText", pages [3]);
		guns.totalMoneyTxt = Add<Text> ("GunCoinsText", pages [3]);
		guns.costBtn = Make ("GunCostImage", pages [3]);
		guns.sharebtn = Make ("GunShareImage", pages [3]);
		guns.continueBtn = Make ("GunBuyImage", pages [3]);

		LevelSelectionCs levels = pages [4].AddComponent<LevelSelectionCs> ();
		levels.levelsObj = Make ("LevelIcons", pages [4]);
		levels.continueBtn = Make ("LevelContinueImage", pages [4]);
		levels.allLevelIcons = Row ("LevelIcon", 20, levels.levelsObj);
		foreach (GameObject icon in levels.allLevelIcons)
			for (int part = 1; part <= 5; part++)
				Add<Image> (icon.name + "Part" + part, icon);
		levels.allLevelLockIcons = Row ("LockIcon", 20, pages [4]);
		// The offsets are 0, -2, -4, … -38, one per icon.
		levels.levelsObjPositions = Enumerable.Range (0, 20).Select (i => -2f * i).ToArray ();
		levels.totalMoneyTxt = Add<Text> ("LevelCoinsText", pages [4]);
		levels.levelsRemaing = Add<Text> ("LevelsUnlockedText", pages [4]);
		levels.LevelsParent = Make ("LevelSets", pages [4]);
		levels.LevelSets = Row ("LevelSet", 2, levels.LevelsParent);
		levels.LevelNames = Enumerable.Range (1, 20).Select (i => "Level" + i).ToArray ();
		levels.nexT = Make ("LevelSetNext", pages [4]);
		levels.PreV = Make ("LevelSetPrev", pages [4]);
		for (int i = 1; i <= 20; i++)
			Add<LoadCurrentLevel> ("Lv(" + i + ")", levels.LevelSets [(i - 1) / 10]).LevelText = Add<Text> ("LvText" + i, levels.LevelSets [(i - 1) / 10]);
		LevelSelection gui = pages [4].AddComponent<LevelSelection> ();
		gui.ScreenWidth = 1280;
		gui.ScreenHeight = 720;
		// With the position at the origin, the inset alone places this rect's corner at the centre
		// of a 1280×720 screen.
		Texture ("LevelGuiTexture", pages [4], 0, 0, new Rect (640, 360, 128, 64));

		LevelCompleteCs complete = pages [5].AddComponent<LevelCompleteCs> ();
		complete.scoreTxt = Add<Text> ("LcScoreText", pages [5]);
		complete.totalScoreTxt = Add<Text> ("LcTotalScoreText", pages [5]);
		complete.moneyTxt = Add<Text> ("LcCoinsText", pages [5]);
		complete.lcTitle = Make ("LcTitle", pages [5]);
		complete.nextBtn = Make ("LcNextImage", pages [5]);
		complete.homeBtn = Make ("LcHomeImage", pages [5]);
		complete.shareBtn = Make ("LcShareImage", pages [5]);
		complete.mgBtn = Make ("LcMoreGamesImage", pages [5]);

		LevelFailedCs failed = pages [6].AddComponent<LevelFailedCs> ();
		failed.totalScoreTxt = Add<Text> ("LfTotalScoreText", pages [6]);
		failed.lcTitle = Make ("LfTitle", pages [6]);
		failed.nextBtn = Make ("LfNextImage", pages [6]);
		failed.homeBtn = Make ("LfHomeImage", pages [6]);
		failed.mgBtn = Make ("LfMoreGamesImage", pages [6]);
		// The pages are deactivated while building, so Build skips them and their scripts get no
		// Awake or OnEnable until a page is shown.
		foreach (GameObject page in pages)
			page.SetActive (false);

		GameObject menuObj = Make ("Menu");
		Menu menu = menuObj.AddComponent<Menu> ();
		menu.menuCamPos = Make ("MenuCamPosition", menuObj, 0, 1, -10);
		menu.gsCamPos = Make ("GunCamPosition", menuObj, 0, 1, 10);
		menu.storeCamPos = Make ("StoreCamPosition", menuObj, 10, 1, -10);
		// The store and settings viewpoints face sideways, turned +90° and -90° about y.
		menu.storeCamPos.transform.eulerAngles = new Vector3 (0, 90, 0);
		menu.settingCamePos = Make ("SettingsCamPosition", menuObj, -10, 1, -10);
		menu.settingCamePos.transform.eulerAngles = new Vector3 (0, -90, 0);
		menu.blackBg = Make ("BlackBackdrop", menuObj);
		menu.buyPopUp = Make ("BuyPopUp", menuObj);
		foreach (string name in new[] { "yesBtnBuy", "noBtnBuy" }) {
			GameObject button = Make (name, menu.buyPopUp);
			button.AddComponent<Collider> ();
			// The buy pop-up buttons get OnMouseDownBtns, unlike the quit buttons below, which get
			// only a Collider.
			button.AddComponent<OnMouseDownBtns> ();
		}
		menu.menuBg = Add<AudioSource> ("MenuBgSound", menuObj);
		menu.freeGiftObj = Make ("FreeGift");
		FreeGiftTimer timer = menu.freeGiftObj.AddComponent<FreeGiftTimer> ();
		timer.Minutes = 10;
		timer.TimerGui = Add<Text> ("FreeGiftTimerText", menu.freeGiftObj);
		// FreeGift is taken out of the scene after it is built, so its FreeGiftTimer is not woken
		// or updated. Copies made from it carry Minutes and the copied TimerGui.
		Engine.Asset (menu.freeGiftObj);
		menuObj.AddComponent<NavigationBack> ();
		QuitPageCs quit = menuObj.AddComponent<QuitPageCs> ();
		quit.quitPage = Make ("QuitPage", menuObj);
		Make ("yesBtnQuit", quit.quitPage).AddComponent<Collider> ();
		Make ("noBtnQuit", quit.quitPage).AddComponent<Collider> ();

		GameObject music = Make ("Music");
		music.AddComponent<AudioSource> ();
		music.AddComponent<CheckBgSound> ();
	}

	/// <summary>Level n: three bottles, 4 + n shots, a minute of play (time counts frames).</summary>
	static void BuildLevel (int level)
	{
		GameObject cam = Make ("Main Camera", null, 0, 1, -10);
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraFit> ();

		GameObject hud = Make ("HUD");
		// An empty inset makes a zero-size rect, so a tap puts the mouse at (640, 360) on the
		// default screen.
		Texture ("transp", hud, 0.5f, 0.5f, new Rect ());
		Texture ("Pausebutton", hud, 0.92f, 0.85f, new Rect (0, 0, 64, 64));
		Texture ("touchpad", hud, 0.1f, 0.1f, new Rect (0, 0, 700, 800));
		Texture ("bullet-board", hud, 0.02f, 0.9f, new Rect (0, 0, 256, 64));
		Texture ("score-board", hud, 0.25f, 0.9f, new Rect (0, 0, 256, 64));
		GUITexture shoot = Texture ("shoot-button", hud, 0.85f, 0.05f, new Rect (0, 0, 172, 180));
		Texture ("bottle-board", hud, 0.48f, 0.9f, new Rect (0, 0, 256, 64));
		Texture ("time-board", hud, 0.71f, 0.9f, new Rect (0, 0, 256, 64));
		Texture ("TopImage", hud, 0, 0.85f, new Rect (0, 0, 1280, 176));
		foreach (string name in new[] { "ScoreText", "TotalScoreText", "TargetText", "TimeText", "BulletText" })
			Add<GUIText> (name, hud);

		GameObject pause = Make ("PausePage");
		pause.AddComponent<PauseGame> ();

		GameObject manager = Make ("GameManager");
		GameManager gm = manager.AddComponent<GameManager> ();
		gm.levelno = level;
		gm.Tgcount = 3;
		gm.bullets = Enumerable.Range (5, 20).ToArray ();
		// bullets holds 5 through 24, so level n gets n + 4 shots; for example, level 3 gets
		// bullets[2] = 7.
		gm.btscount = gm.bullets [level - 1];
		// 3600 is one minute at 60 frames a second.
		gm.time = 60 * 60;
		gm.pausePageCanvas = pause;
		Texture ("LevelBanner", manager, 0.3f, 0.4f, new Rect (0, 0, 512, 128));

		GameObject shooter = Make ("Shooter", null, 0, 1, -9);
		Shooting shooting = shooter.AddComponent<Shooting> ();
		GameObject bullet = Make ("Bullet");
		bullet.AddComponent<Rigidbody> ();
		bullet.AddComponent<BulletNew> ();
		// The bullet is a template out of the scene. Shots are copies of it with their own
		// Rigidbody and BulletNew, and those copies are what "hit" uses.
		Engine.Asset (bullet);
		shooting.rocketPrefab = bullet;
		// BarrelEnd is one unit ahead of the shooter, at world (0, 1, -8).
		shooting.barrelEnd = Make ("BarrelEnd", shooter, 0, 0, 1).transform;
		shooting.button = shoot;
		shooting.gun = Make ("Gun", shooter);
		shooting.gun.AddComponent<Animation> ();

		GameObject sound = Make ("SoundController");
		sound.AddComponent<AudioSource> ();
		sound.AddComponent<SoundController> ();

		for (int i = 1; i <= 3; i++) {
			// x = 2i - 4 places the bottles at -2, 0 and 2, 20 units down the z axis.
			GameObject bottle = Make ("Bottle" + i, null, 2 * i - 4, 1, 20);
			bottle.AddComponent<Collider> ();
			bottle.AddComponent<Bottle> ();
		}
		// Find works during the build because Bottle3 is active and in the scene. Only this bottle
		// gets a Rigidbody, so only it falls under gravity.
		GameObject thrown = GameObject.Find ("Bottle3");
		thrown.AddComponent<Rigidbody> ();
		BottleThrow bottleThrow = thrown.AddComponent<BottleThrow> ();
		bottleThrow.thrust = 1000;
		bottleThrow.rotationSpeed = 90;
	}
}
