/*
 * Base for the job tests. It snapshots every writable static field of the game's assembly once,
 * and each test's constructor puts those values back, points engine output at a fresh log and
 * starts the host. Play feeds commands to the host and returns only the log text they added.
 * Because the statics are shared, the assembly turns off parallel tests.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's game afresh: a reset engine, the game's statics as they first
/// were, the printed log captured. Commands are the example's.
/// </summary>
public abstract class GameTest
{
	/// <summary>
	/// Const and readonly fields are skipped, because SetValue can't write them.
	/// </summary>
	static readonly FieldInfo[] statics = typeof (GameManager).Assembly.GetTypes ()
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly).ToArray ();
	static readonly object[] initial = statics.Select (f => f.GetValue (null)).ToArray ();
	protected readonly StringWriter log = new StringWriter ();

	protected const string WeaponPage = "send Canvas CheckButtonEvent playBtn";
	protected static readonly string[] Level1 = { "wait 0.5", WeaponPage, "send GunSelectionPage ContinueBtnFun", "send Lv(1) OnCurrentLevelLoad", "wait 1", "send GameManager Resume" };
	protected static readonly string[] ClearLevel = { "tap shoot-button", "hit Bottle1", "tap shoot-button", "hit Bottle2", "tap shoot-button", "hit Bottle3", "wait 1.5" };
	protected static readonly string[] FailLevel = Enumerable.Repeat ("tap shoot-button", 5).Append ("wait 2").ToArray ();

	protected GameTest ()
	{
		// Statics are restored before Host.Start, so startup reads their first values.
		for (int i = 0; i < statics.Length; i++)
			statics [i].SetValue (null, initial [i]);
		Engine.output = log;
		Host.Start ();
	}

	/// <summary>Runs the commands; returns what the game printed meanwhile.</summary>
	protected string Play (params string[] commands)
	{
		// With 40 characters already logged, for example, the result is the text from index 40 on.
		int start = log.GetStringBuilder ().Length;
		foreach (string command in commands)
			Host.Run (command);
		return log.ToString ().Substring (start);
	}

	protected string Play (string[] first, params string[] then) { return Play (first.Concat (then).ToArray ()); }

	protected static GameObject Find (string name) { return GameObject.Find (name); }

	protected static string Text (string name)
	{
		return Find (name).GetComponent<Text> ()?.text ?? Find (name).GetComponent<GUIText> ()?.text ?? Find (name).GetComponent<TextMesh> ().text;
	}

	protected static string[] Pages { get { return MenuCs._instance.allPages.Where (p => p.activeInHierarchy).Select (p => p.name).ToArray (); } }

	/// <summary>
	/// Counts the pieces after a split, less one: "aXbX" split on "X" gives three pieces, so the
	/// count is 2.
	/// </summary>
	protected static int Count (string log, string part) { return log.Split (part).Length - 1; }
}
