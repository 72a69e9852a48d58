// Stand-in for the Unity engine (namespace UnityEngine): only the types and members that the game's
// scripts call, run by Engine (Engine.cs) the way the engine runs them. Not Unity's code; see
// ../shared/design.md, "The engine stand-in".
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>False when null or destroyed, as the engine's objects test.</summary>
		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>
		/// Only a GameObject can be copied here, and passing a component throws
		/// InvalidCastException; Unity copies the component's object and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate (Object original) { return Engine.Clone ((GameObject)original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone ((GameObject)original, position, rotation);
		}

		public static void Destroy (Object obj)
		{
			if (obj is GameObject go)
				Engine.pendingDestroy.Add (go);
			else if (obj is Component c) {
				// A destroyed component leaves its object at once here; Unity removes it after the
				// current Update loop.
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			Transform t = obj is GameObject go ? go.transform : ((Component)obj).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.keep = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy && go.GetComponent<T> () != null)
					return go.GetComponent<T> ();
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, inScene = true, keep;

		public GameObject (string name)
		{
			this.name = name;
			components.Add (new Transform { gameObject = this });
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.Activated (this, value);
		}

		/// <summary>A Transform added (RectTransform) takes the place of the plain one.</summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			// The replacing Transform starts with no parent or children, so it must be added
			// before SetParent; in Unity, adding a RectTransform keeps the hierarchy.
			if (c is Transform)
				components [0] = c;
			else
				components.Add (c);
			Engine.Added (this);
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			// Components of an inactive object receive the message too, whereas Unity sends
			// nothing to inactive objects.
			foreach (Component c in components.ToArray ())
				received |= Engine.Send (c, methodName, value);
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			// This matches the name alone, so a path such as Parent/Child finds only an object
			// literally named that; Unity follows the path.
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } }

		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }

		/// <summary>The object's own components and those of its active descendants.</summary>
		public T[] GetComponentsInChildren<T> () where T : class
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in Engine.Hierarchy (gameObject))
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t)
							found.Add (t);
			return found.ToArray ();
		}

		internal Component CopyTo (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, eulerAngles, localScale = new Vector3 (1, 1, 1);

		public Transform parent { get { return parentTransform; } }

		public Vector3 position {
			// Only the parent's position is added, with its rotation and scale ignored; Unity
			// applies all three.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation { get { return new Quaternion { eulerAngles = eulerAngles }; } set { eulerAngles = value.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate (Vector3 eulers) { eulerAngles += eulers; }
		/// <summary>
		/// The space argument is ignored and the angles are simply added to the euler angles; Unity
		/// composes the rotation in the given space.
		/// </summary>
		public void Rotate (float x, float y, float z, Space relativeTo) { Rotate (new Vector3 (x, y, z)); }
		public Transform GetChild (int index) { return children [index]; }

		/// <summary>Keeps the world position, as the engine does.</summary>
		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			position = world;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition {
			get { return new Vector2 (localPosition.x, localPosition.y); }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time) { Engine.Later (this, methodName, time); }
		public void CancelInvoke (string methodName) { Engine.Cancel (this, methodName); }
		public bool IsInvoking (string methodName) { return Engine.Pending (this, methodName); }
		public void StartCoroutine (IEnumerator routine) { Engine.Step (new Engine.Call { target = this, routine = routine }); }
		public static void print (object message) { Debug.Log (message); }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Log (message); }
		/// <summary>Nothing is drawn here.</summary>
		public static void DrawLine (Vector3 start, Vector3 end) { }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape }
	public enum Space { Self, World }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static int touchCount { get { return Engine.tap ? 1 : 0; } }
		public static Touch GetTouch (int index) { return new Touch { position = mousePosition }; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && Engine.tap; }
		public static bool GetKeyDown (KeyCode key) { return Engine.keyDown == key; }
		public static bool GetKeyUp (KeyCode key) { return Engine.keyUp == key; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (string name) { Engine.pendingLoad = name; }

		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object> ();

		public static int GetInt (string key) { return prefs.TryGetValue (key, out object v) && v is int i ? i : 0; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static string GetString (string key) { return prefs.TryGetValue (key, out object v) && v is string s ? s : ""; }
		public static void SetString (string key, string value) { prefs [key] = value; }
	}

	public static class Resources
	{
		public static Object Load (string path) { return Engine.resources.TryGetValue (path, out Object o) ? o : null; }
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>There is no geometry: the ray hits the collider of the object last tapped.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			GameObject over = Engine.pointer;
			Collider c = over && over.inScene && over.activeInHierarchy ? over.GetComponent<Collider> () : null;
			hitInfo = new RaycastHit { collider = c, point = c ? over.transform.position : Vector3.zero };
			return c;
		}
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// The force times deltaTime is added to velocity with mass taken as 1. Nothing here
		/// detects collisions; they come only from Engine.Collide.
		/// </summary>
		public void AddForce (Vector3 force) { velocity += force * Time.deltaTime; }
		public void AddRelativeForce (Vector3 force) { AddForce (transform.rotation * force); }

		void FixedUpdate ()
		{
			velocity += new Vector3 (0, -9.81f * Time.deltaTime, 0);
			transform.position += velocity * Time.deltaTime;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main {
			get {
				// This returns the first enabled camera on an active object, in creation order;
				// Unity picks the first enabled camera tagged MainCamera.
				foreach (GameObject go in Engine.objects) {
					Camera c = go.activeInHierarchy ? go.GetComponent<Camera> () : null;
					if (c && c.enabled)
						return c;
				}
				return null;
			}
		}

		/// <summary>
		/// The ray carries only the camera's position, with no direction derived from the screen
		/// point.
		/// </summary>
		public Ray ScreenPointToRay (Vector3 position) { return new Ray { origin = transform.position }; }
	}

	/// <summary>Its controller is scene data set by the host: the initial state, and the state each
	/// trigger moves to.</summary>
	public class Animator : Behaviour
	{
		public string state;
		public float normalizedTime;
		public Dictionary<string, string> triggers = new Dictionary<string, string> ();

		public void SetTrigger (string name)
		{
			if (triggers.TryGetValue (name, out string next)) {
				state = next;
				normalizedTime = 0;
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo { state = state, normalizedTime = normalizedTime };
		}

		/// <summary>Every clip lasts one second.</summary>
		void Update () { normalizedTime += Time.deltaTime; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;
		public bool IsName (string name) { return name == state; }
	}

	public class Animation : Behaviour
	{
		public string clip;
		public void Play (string animation) { clip = animation; }
	}

	public class AudioClip : Object { }

	/// <summary>Prints what a player would hear.</summary>
	public class AudioSource : Behaviour
	{
		public bool mute;
		public float volume = 1;

		public void Play ()
		{
			if (enabled && !mute && volume > 0)
				Debug.Log ("[sound] " + name);
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Debug.Log ("[sound] " + clip.name); }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		/// <summary>The position is in screen fractions; the inset is in pixels.</summary>
		public Rect GetScreenRect ()
		{
			return new Rect (transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture2D : Object { }

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString () { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public override string ToString () { return "(" + x.ToString ("0.##") + ", " + y.ToString ("0.##") + ", " + z.ToString ("0.##") + ")"; }
	}

	/// <summary>Held as the euler angles it stands for.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion (); } }

		/// <summary>Turns about z, then x, then y, as the engine does.</summary>
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			float r = MathF.PI / 180, x = q.eulerAngles.x * r, y = q.eulerAngles.y * r, z = q.eulerAngles.z * r;
			v = new Vector3 (v.x * MathF.Cos (z) - v.y * MathF.Sin (z), v.x * MathF.Sin (z) + v.y * MathF.Cos (z), v.z);
			v = new Vector3 (v.x, v.y * MathF.Cos (x) - v.z * MathF.Sin (x), v.y * MathF.Sin (x) + v.z * MathF.Cos (x));
			return new Vector3 (v.x * MathF.Cos (y) + v.z * MathF.Sin (y), v.y, -v.x * MathF.Sin (y) + v.z * MathF.Cos (y));
		}
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		/// <summary>The top is excluded.</summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max) { }
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	/// <summary>GameManager names this namespace only; the scripts load scenes through Application.</summary>
	public static class SceneManager { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
