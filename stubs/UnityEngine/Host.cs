// Stand-in for the Unity player: the host's side of the engine, driven by example/ and the tests.
// It keeps the live objects, loads the scenes that the host registers, and runs the frames:
// a pending scene load, Awake and OnEnable, Start, FixedUpdate, triggers, Update, coroutines,
// LateUpdate, OnGUI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		public static float frameStep = 1f / 60f;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		class Routine {
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public int frame;
			public float until;
		}

		public static void RegisterScene (string name, Action builder) { scenes[name] = builder; }

		// Every object gone, PlayerPrefs empty, time at 0, no input.
		public static void Reset () {
			foreach (GameObject go in objects.ToArray()) {
				Destroy(go);
			}
			pendingLoads.Clear();
			asyncLoads.Clear();
			routines.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Input.acceleration = Vector3.zero;
			Input.heldKeys.Clear();
			UICamera.touchCount = 0;
			UICamera.lastHit = new RaycastHit();
			GUI.lastText = null;
			quit = false;
			Application.loadedLevelName = string.Empty;
			// After Reset the platform is always Android, whereas in Unity it is read-only and
			// reflects the device.
			Application.platform = RuntimePlatform.Android;
		}

		public static void Frames (int count) {
			for (int i = 0; i < count && !quit; i++) {
				Frame();
			}
		}

		public static void Frame () {
			Time.deltaTime = frameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			LoadPending();
			// Awake and OnEnable run here, at the start of the next Frame for everything made
			// since the last one. Unity calls them as the object is created or its scene loads.
			// Here a builder's field values are therefore already set when Awake runs.
			foreach (Component c in Components()) {
				if (!c.awoken && c.gameObject.activeInHierarchy) {
					c.awoken = true;
					Call(c, "Awake");
				}
				bool on = IsOn(c);
				if (on && !c.wasEnabled) {
					Call(c, "OnEnable");
				}
				c.wasEnabled = on;
			}
			foreach (Component c in Components()) {
				if (!c.started && IsOn(c)) {
					c.started = true;
					Call(c, "Start");
				}
			}
			Each("FixedUpdate");
			Physics.SendTriggers();
			Each("Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed) {
					routines.Remove(r);
				} else if (Time.frameCount > r.frame && Ready(r.wait, r.until)) {
					Step(r);
				}
			}
			Each("LateUpdate");
			Each("OnGUI");
		}

		static bool IsOn (Component c) {
			Behaviour b = c as Behaviour;
			return !c.destroyed && c.gameObject.activeInHierarchy && (b == null || b.enabled);
		}

		static void Each (string message) {
			foreach (Component c in Components()) {
				if (c.started && IsOn(c)) {
					Call(c, message);
				}
			}
		}

		internal static Component[] Components () { return objects.SelectMany(go => go.components).ToArray(); }

		// Finds a live object by name, or by a path whose first name is any object's; Transform.Find
		// goes on from there.
		public static GameObject Find (string path, bool activeOnly = false) {
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject go in objects) {
				if (go.name == parts[0]) {
					Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
					if (t != null && (!activeOnly || t.gameObject.activeInHierarchy)) {
						return t.gameObject;
					}
				}
			}
			return null;
		}

		public static void AddResource (string path, Object asset) {
			GameObject go = asset as GameObject;
			if (go != null) {
				objects.Remove(go);
			}
			Resources.assets[path] = asset;
		}

		internal static void Destroy (GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) {
				Destroy(child.gameObject);
			}
			if (go.transform.parent != null) {
				go.transform.parent.children.Remove(go.transform);
			}
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			objects.Remove(go);
		}

		internal static void LoadLevel (string name, bool additive) {
			pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		internal static AsyncOperation LoadLevelAsync (string name) {
			AsyncOperation operation = new AsyncOperation();
			operation.scene = name;
			asyncLoads.Add(operation);
			return operation;
		}

		// An asynchronous load climbs to 0.9 over frames and waits there until allowed to activate.
		static void LoadPending () {
			foreach (AsyncOperation operation in asyncLoads.ToArray()) {
				// The progress rises by a fixed 0.3 each frame, whatever the scene. An allowed
				// load builds on its third Frame (0.3, 0.6, 0.9) in the same LoadPending call. In
				// Unity the progress follows the actual loading work.
				operation.progress = Mathf.Min(0.9f, operation.progress + 0.3f);
				if (operation.progress >= 0.9f && operation.allowSceneActivation) {
					asyncLoads.Remove(operation);
					LoadLevel(operation.scene, false);
					operation.progress = 1f;
					operation.isDone = true;
				}
			}
			KeyValuePair<string, bool>[] loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (KeyValuePair<string, bool> load in loads) {
				if (!scenes.ContainsKey(load.Key)) {
					Debug.Log("Scene '" + load.Key + "' couldn't be loaded: no builder is registered for it");
					continue;
				}
				if (!load.Value) {
					foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keep).ToArray()) {
						Destroy(go);
					}
					Application.loadedLevelName = load.Key;
				}
				scenes[load.Key]();
				Debug.Log("Scene loaded: " + load.Key);
			}
		}

		// Calls a message method of that name, public or not, taking no value or the one given;
		// an exception is logged and the frame goes on, as in Unity.
		internal static bool Call (Component c, string name, object value = null) {
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(c.GetType(), name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = c.GetType(); t != null && method == null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[key] = method;
			}
			if (method == null || !(c is MonoBehaviour)) {
				return false;
			}
			try {
				object result = method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator) {
					StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
				}
			} catch (TargetInvocationException e) {
				Console.WriteLine("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		// A coroutine runs to its first yield at once; an exception ends it and is logged.
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Routine r = new Routine();
			r.owner = owner;
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
		}

		static void Step (Routine r) {
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Console.WriteLine("Exception in a coroutine of " + r.owner.GetType().Name + ": " + e);
					break;
				}
				if (!more) {
					r.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator) {
					r.stack.Push((IEnumerator)top.Current);
					continue;
				}
				r.wait = top.Current;
				r.frame = Time.frameCount;
				WaitForSeconds seconds = r.wait as WaitForSeconds;
				r.until = seconds == null ? 0f : Time.time + seconds.seconds;
				return;
			}
			routines.Remove(r);
		}

		static bool Ready (object wait, float until) {
			AsyncOperation operation = wait as AsyncOperation;
			WWW www = wait as WWW;
			return (operation == null || operation.isDone) && (www == null || www.isDone) && Time.time >= until;
		}
	}
}
