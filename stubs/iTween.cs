// Stand-in for iTween, the tween plug-in: real tweens of position, euler angles and scale, linear,
// in scaled time, as components on the object as the plug-in has them. FadeTo changes nothing: the
// engine stand-in draws nothing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, easeInBack, easeOutElastic }

	string kind;
	bool local;
	Vector3 from, to;
	float time, delay, elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, "move", args, false); }
	public static void MoveFrom (GameObject target, Hashtable args) { Launch (target, "move", args, true); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, "rotate", args, false); }
	public static void RotateFrom (GameObject target, Hashtable args) { Launch (target, "rotate", args, true); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, "scale", args, false); }
	public static void ScaleFrom (GameObject target, Hashtable args) { Launch (target, "scale", args, true); }
	public static void FadeTo (GameObject target, Hashtable args) { }

	/// <summary>Shakes the scale by the given amounts and ends where it began.</summary>
	public static void PunchScale (GameObject target, Hashtable args) { Launch (target, "punch", args, false); }

	/// <summary>Ends the object's tweens where they stand.</summary>
	public static void Stop (GameObject target)
	{
		foreach (Component c in target.components.ToArray ())
			if (c is iTween)
				Destroy (c);
	}

	/// <summary>A new tween of a kind replaces the one running; the From forms jump at once.</summary>
	static void Launch (GameObject target, string kind, Hashtable args, bool reverse)
	{
		foreach (Component c in target.components.ToArray ())
			if (c is iTween running && running.kind == kind)
				Destroy (c);
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.local = args ["islocal"] is bool islocal && islocal;
		tween.time = Number (args, "time", 1);
		tween.delay = Number (args, "delay", 0);
		Vector3 now = tween.Value ();
		Vector3 given = new Vector3 (Number (args, "x", now.x), Number (args, "y", now.y), Number (args, "z", now.z));
		if (kind == "punch") {
			tween.from = now;
			tween.to = new Vector3 (Number (args, "x", 0), Number (args, "y", 0), Number (args, "z", 0));
		} else if (reverse) {
			tween.from = given;
			tween.to = now;
			tween.Apply (given);
		} else {
			tween.from = now;
			tween.to = given;
		}
	}

	static float Number (Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise;
	}

	Vector3 Value ()
	{
		if (kind == "move")
			return local ? transform.localPosition : transform.position;
		return kind == "rotate" ? transform.eulerAngles : transform.localScale;
	}

	void Apply (Vector3 value)
	{
		if (kind == "move" && local)
			transform.localPosition = value;
		else if (kind == "move")
			transform.position = value;
		else if (kind == "rotate")
			transform.eulerAngles = value;
		else
			transform.localScale = value;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float k = time > 0 ? Math.Min ((elapsed - delay) / time, 1) : 1;
		if (kind == "punch")
			Apply (from + to * (MathF.Sin (k * 2 * MathF.PI) * (1 - k)));
		else
			Apply (from + (to - from) * k);
		if (k >= 1)
			Destroy (this);
	}
}
