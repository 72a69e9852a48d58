// Stand-in for the Unity engine's player loop (not part of Unity's API): what the engine does
// between the scripts' callbacks. The host (the example) registers scenes and resources here, sets
// the screen, taps objects, presses keys, reports hits and steps frames; tests reset it between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter output = Console.Out;
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		internal static readonly List<GameObject> pendingDestroy = new List<GameObject> ();
		internal static string pendingLoad;
		internal static GameObject pointer;
		internal static bool tap;
		internal static KeyCode? keyDown, keyUp;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static readonly List<Call> invokes = new List<Call> (), routines = new List<Call> ();
		static bool building;
		static double now;
		static int frame;

		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public IEnumerator routine;
			public double due;
			public int frame;
		}

		/// <summary>The objects of the loaded scenes, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.prefs; } }

		public static void Reset ()
		{
			objects.Clear ();
			resources.Clear ();
			pendingDestroy.Clear ();
			scenes.Clear ();
			invokes.Clear ();
			routines.Clear ();
			PlayerPrefs.prefs.Clear ();
			Time.timeScale = 1;
			Screen.width = 1280;
			Screen.height = 720;
			Screen.sleepTimeout = 0;
			Input.mousePosition = Vector3.zero;
			Application.loadedLevelName = null;
			pendingLoad = null;
			pointer = null;
			tap = quit = false;
			keyDown = keyUp = null;
			now = frame = 0;
		}

		public static void AddScene (string name, Action builder) { scenes [name] = builder; }

		public static void AddResource (string name, Object asset)
		{
			resources [name] = asset;
			if (asset is GameObject go)
				Asset (go);
		}

		/// <summary>Takes a prefab out of the scene: it is not found and not updated.</summary>
		public static void Asset (GameObject prefab)
		{
			foreach (GameObject go in Hierarchy (prefab)) {
				go.inScene = false;
				objects.Remove (go);
			}
		}

		/// <summary>Runs a builder; Awake and OnEnable follow once it returns.</summary>
		public static void Build (Action builder)
		{
			building = true;
			try {
				builder ();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					Enable (go, false);
		}

		/// <summary>The player presses on the object: input for the next frame.</summary>
		public static void Tap (GameObject go)
		{
			pointer = go;
			tap = true;
			GUITexture texture = go.GetComponent<GUITexture> ();
			if (texture) {
				Rect r = texture.GetScreenRect ();
				Input.mousePosition = new Vector3 (r.x + r.width / 2, r.y + r.height / 2, 0);
			}
		}

		/// <summary>Down on the next frame, up on the one after.</summary>
		public static void Press (KeyCode key) { keyDown = key; }

		public static void Collide (GameObject a, GameObject b)
		{
			foreach (Component c in a.components.ToArray ())
				Send (c, "OnCollisionEnter", new Collision { gameObject = b });
			foreach (Component c in b.components.ToArray ())
				Send (c, "OnCollisionEnter", new Collision { gameObject = a });
		}

		public static void Frame ()
		{
			frame++;
			// Each frame advances a fixed 1/60 s times timeScale, so 60 frames make one scaled
			// second; Unity measures deltaTime from real frame time.
			Time.deltaTime = Time.timeScale / 60f;
			now += Time.deltaTime;
			Each ("Start");
			// A tap reaches OnMouseDown only on the tapped object itself, and only if it has a
			// Collider; Unity finds the object by casting a ray from the pointer.
			if (tap && pointer && pointer.inScene && pointer.activeInHierarchy && pointer.GetComponent<Collider> ())
				foreach (Component c in pointer.components.ToArray ())
					Send (c, "OnMouseDown");
			// FixedUpdate runs once per frame here; Unity runs it on its own fixed timestep, zero
			// or more times per frame.
			if (Time.timeScale > 0)
				Each ("FixedUpdate");
			Each ("Update");
			foreach (Call call in invokes.ToArray ())
				if (call.due <= now + 1e-6 && invokes.Remove (call) && call.target)
					Send (call.target, call.method);
			foreach (Call co in routines.ToArray ())
				if (co.frame < frame && co.due <= now + 1e-6 && routines.Remove (co) && co.target)
					Step (co);
			foreach (GameObject go in pendingDestroy.ToArray ())
				Kill (go);
			pendingDestroy.Clear ();
			if (pendingLoad != null)
				Load ();
			tap = false;
			keyUp = keyDown;
			keyDown = null;
		}

		public static void Log (object message) { output.WriteLine (message); }

		static void Each (string message)
		{
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components.ToArray ()) {
					if (!go.inScene || !go.activeInHierarchy || c.destroyed || !Enabled (c))
						continue;
					if (message == "Start") {
						if (c.started)
							continue;
						c.started = true;
					} else if (!c.started)
						continue;
					Send (c, message);
				}
		}

		static void Load ()
		{
			string name = pendingLoad;
			pendingLoad = null;
			if (!scenes.TryGetValue (name, out Action builder)) {
				Log ("Scene '" + name + "' couldn't be loaded: no scene of that name");
				return;
			}
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && !go.keep)
					Kill (go);
			Application.loadedLevelName = name;
			Log ("[scene] " + name);
			Build (builder);
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (Enabled (c))
							Send (c, "OnLevelWasLoaded");
		}

		static void Kill (GameObject root)
		{
			root.transform.parent?.children.Remove (root.transform);
			foreach (GameObject go in Hierarchy (root)) {
				go.destroyed = true;
				go.inScene = false;
				objects.Remove (go);
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			routines.RemoveAll (co => !co.target);
		}

		internal static List<GameObject> Hierarchy (GameObject root)
		{
			List<GameObject> all = new List<GameObject> { root };
			for (int i = 0; i < all.Count; i++)
				foreach (Transform child in all [i].transform.children)
					all.Add (child.gameObject);
			return all;
		}

		static bool Enabled (Component c) { return !(c is Behaviour b) || b.enabled; }

		/// <summary>Awake for the components not yet awake; OnEnable for those, or for all.</summary>
		static void Enable (GameObject go, bool all)
		{
			foreach (Component c in go.components.ToArray ()) {
				bool fresh = !c.awoken;
				if (!fresh && !all)
					continue;
				c.awoken = true;
				if (fresh)
					Send (c, "Awake");
				if (Enabled (c))
					Send (c, "OnEnable");
			}
		}

		internal static void Activated (GameObject go, bool active)
		{
			if (!go.inScene || building)
				return;
			if (!active)
				routines.RemoveAll (co => !co.target.gameObject.activeInHierarchy);
			else if (go.activeInHierarchy)
				foreach (GameObject o in Hierarchy (go))
					if (o.activeInHierarchy)
						Enable (o, true);
		}

		internal static void Added (GameObject go)
		{
			if (go.inScene && !building && go.activeInHierarchy)
				Enable (go, false);
		}

		/// <summary>Copies the whole hierarchy; references inside it point at the copies.</summary>
		internal static GameObject Clone (GameObject original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original.transform, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform))
					for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							object value = f.GetValue (c);
							// Only Object fields and Object arrays are pointed at the copies, so
							// references inside lists stay on the originals; Unity remaps
							// serialized lists too.
							if (value is Object[] array) {
								array = (Object[])array.Clone ();
								for (int i = 0; i < array.Length; i++)
									if (array [i] != null && map.TryGetValue (array [i], out Object inside))
										array [i] = inside;
								f.SetValue (c, array);
							} else if (value is Object reference && map.TryGetValue (reference, out Object inside))
								f.SetValue (c, inside);
						}
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			if (!building)
				foreach (GameObject go in Hierarchy (copy))
					if (go.activeInHierarchy)
						Enable (go, false);
			return copy;
		}

		static GameObject Copy (Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (source.gameObject.name) { active = source.gameObject.active };
			map [source.gameObject] = go;
			go.components.Clear ();
			foreach (Component c in source.gameObject.components) {
				Component copy = c.CopyTo (go);
				go.components.Add (copy);
				map [c] = copy;
			}
			go.transform.children = new List<Transform> ();
			go.transform.parentTransform = parent;
			parent?.children.Add (go.transform);
			foreach (Transform child in source.children)
				Copy (child, go.transform, map);
			return go;
		}

		internal static void Later (MonoBehaviour target, string method, float time)
		{
			invokes.Add (new Call { target = target, method = method, due = now + time });
		}

		internal static void Cancel (MonoBehaviour target, string method)
		{
			invokes.RemoveAll (call => call.target == target && call.method == method);
		}

		internal static bool Pending (MonoBehaviour target, string method)
		{
			return invokes.Exists (call => call.target == target && call.method == method);
		}

		/// <summary>Runs a coroutine to its next yield; WaitForSeconds waits scaled time.</summary>
		internal static void Step (Call co)
		{
			try {
				if (!co.routine.MoveNext ())
					return;
			} catch (Exception e) {
				Report (e);
				return;
			}
			// Only WaitForSeconds delays a routine; any other yielded value resumes it on the next
			// frame, whereas Unity resumes WaitForEndOfFrame within the same frame.
			co.due = now + (co.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			co.frame = frame;
			routines.Add (co);
		}

		/// <summary>Calls the named method, of any access level, when the component has one.</summary>
		internal static bool Send (Component c, string name, object value = null)
		{
			if (!methods.TryGetValue ((c.GetType (), name), out MethodInfo method)) {
				for (Type t = c.GetType (); t != null && method == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters ().Length <= 1)
							method = m;
				methods [(c.GetType (), name)] = method;
			}
			if (method == null)
				return false;
			try {
				method.Invoke (c, method.GetParameters ().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			} catch (ArgumentException e) {
				Report (e);
			}
			return true;
		}

		/// <summary>Printed as the engine's console does; the frame goes on.</summary>
		static void Report (Exception e)
		{
			MethodBase where = new StackTrace (e).GetFrame (0)?.GetMethod ();
			Log (e.GetType ().Name + ": " + e.Message + (where == null ? "" : "\n  at " + where.DeclaringType?.Name + "." + where.Name));
		}
	}
}
