/*
 * Checks game rules end to end. Each test passes scripted steps (taps, hits, sends and waits) to
 * Play, then asserts on the loaded scene, the open pages, on-screen text, static game fields or
 * saved PlayerPrefs. Play returns a log that some tests search for messages. State read by the
 * game is seeded before the steps that use it, and Host.Start comes before a later run within the
 * same test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void LevelEndsOnItsLastShot ()
	{
		// Both runs fire five shots: two bottle hits end in failure, three in completion.
		Play (Level1, "tap shoot-button", "hit Bottle1", "tap shoot-button", "tap shoot-button", "tap shoot-button", "tap shoot-button", "hit Bottle2", "wait 2");
		Assert.Equal (("ResultScene", "LevelFailedPage"), (Application.loadedLevelName, Pages.Single ()));
		Host.Start ();
		Play (Level1, "tap shoot-button", "tap shoot-button", "hit Bottle1", "tap shoot-button", "hit Bottle2", "tap shoot-button", "tap shoot-button", "hit Bottle3", "wait 2");
		Assert.Equal (("ResultScene", "LevelCompletePage"), (Application.loadedLevelName, Pages.Single ()));
	}

	[Fact]
	public void EachLevelGetsItsOwnShots ()
	{
		PlayerPrefs.SetInt ("unlockedLevels", 3);
		// Unlocking three levels lets Level3 be picked, which must start with 7 bullets both in
		// GameManager and on screen.
		Play ("wait 0.5", WeaponPage, "send GunSelectionPage ContinueBtnFun", "send Lv(3) OnCurrentLevelLoad", "wait 1");
		Assert.Equal (("Level3", 7, "7"), (Application.loadedLevelName, GameManager.bulletcount, Text ("BulletText")));
	}

	[Fact]
	public void LevelTimeRunsOutWithAnAlert ()
	{
		// At 49 seconds the alert sound is still off, at 51 it and the alert image are on, and by
		// 61 the level has failed.
		Play (Level1, "wait 49");
		Assert.False (Find ("AlertImage").GetComponent<AudioSource> ().enabled);
		Play ("wait 2");
		Assert.True (Find ("AlertImage").GetComponent<UnityEngine.UI.Image> ().enabled && Find ("AlertImage").GetComponent<AudioSource> ().enabled);
		Play ("wait 10");
		Assert.Equal (("ResultScene", "LevelFailedPage"), (Application.loadedLevelName, Pages.Single ()));
	}

	[Fact]
	public void LevelScoreTable ()
	{
		// Each pass loads ResultScene directly as a completed level: level 20 shows 10000 and
		// level 21 shows 12000.
		foreach ((int level, string score) in new[] { (20, "10000"), (21, "12000") }) {
			Host.Start ();
			LevelSelectionCs.selectedLevel = level;
			MenuCs.fromLevelComplete = true;
			Application.LoadLevel ("ResultScene");
			Play ("wait 0.1");
			Assert.Equal (score, Text ("LcScoreText"));
		}
	}

	[Fact]
	public void AdTurnAlternatesAcrossResultScreens ()
	{
		// Clear, fail, clear: each result screen must log a different ad message.
		Assert.Contains ("+++ show normal ad here", Play (Level1, ClearLevel));
		Assert.Contains ("+++ show unity ad now", Play (Level1, FailLevel));
		Assert.Contains ("[ad] LC ad request", Play (Level1, ClearLevel));
	}

	[Fact]
	public void GiftTimerTextAndRestart ()
	{
		// The timer counts down, showing 9:05 at 55.1 seconds and 9:00 at 60.1; by 600.1 the gift
		// is won, and a second later the timer restarts at 9:59.
		Play ("wait 55.1");
		Assert.Equal ("9:05", Text ("FreeGiftTimerText"));
		Play ("wait 5");
		Assert.Equal ("9:00", Text ("FreeGiftTimerText"));
		Play ("wait 540");
		Assert.True (FreeGiftTimer.FreeGiftWon);
		Play ("wait 1");
		Assert.Equal ("9:59", Text ("FreeGiftTimerText"));
	}

	[Fact]
	public void ButtonPressEffectWaits ()
	{
		Play ("wait 0.5");
		Find ("Canvas").GetComponent<ButtonEvents> ().buttonPressEffect = true;
		// With the press effect on, the settings page opens between 0.2 and 0.3 seconds after the
		// event.
		Play ("send Canvas CheckButtonEvent settingsBtn", "wait 0.2");
		Assert.Equal (new[] { "MenuPage" }, Pages);
		Play ("wait 0.1");
		Assert.Equal (new[] { "SettingsPage" }, Pages);
	}

	[Fact]
	public void LevelIconsStopAtTheLast ()
	{
		PlayerPrefs.SetInt ("unlockedLevels", 20);
		// Twenty-two taps go past the twentieth unlocked level, yet nothing throws and the last
		// icon keeps scale 1.
		string log = Play (new[] { "wait 0.5", WeaponPage, "send GunSelectionPage ContinueBtnFun" }.Concat (Enumerable.Repeat ("tap nextBtn", 22)).Append ("wait 1").ToArray ());
		Assert.DoesNotContain ("Exception", log);
		Assert.Equal (1f, Find ("LevelIcon20").transform.localScale.x, 3);
	}

	[Fact]
	public void LevelSetsShowOneAtATimeWrapping ()
	{
		Play ("wait 0.5", WeaponPage, "send GunSelectionPage ContinueBtnFun");
		GameObject[] sets = LevelSelectionCs._instance.LevelSets;
		// With two sets, each Next click swaps the active one (0, 1, 0), and Prev from set 0 wraps
		// to set 1.
		foreach (int shown in new[] { 0, 1, 0 }) {
			Play ("send LevelSelectionPage NextBtnClick");
			Assert.Equal (new[] { shown == 0, shown == 1 }, sets.Select (s => s.activeInHierarchy));
		}
		Play ("send LevelSelectionPage PrevBtnClick");
		Assert.Equal (new[] { false, true }, sets.Select (s => s.activeInHierarchy));
	}

	[Fact]
	public void GunBoughtByTheContinueButton ()
	{
		// Starting from 2000 coins, buying the second gun leaves 1500.
		PlayerPrefs.SetInt ("totalmoney", 2000);
		Play ("wait 2", "tap playBtn", "wait 1.5", WeaponPage, "send GunSelectionPage ContinueBtnFun", WeaponPage, "send GunSelectionPage OnNextBtn", "tap continueGsBtn");
		Assert.Equal (("1500", "PURCHASED", "true"), (Text ("GunCoinsText"), Text ("GunCostText"), PlayerPrefs.GetString ("gununlocked1")));
		Assert.False (Find ("BuyPopUp"));
	}
}
