// Stand-in for the rest of the Unity engine that the scripts call: time, input, PlayerPrefs,
// Application, Resources, WWW, and plain device and renderer parts (audio, animator, GUI,
// materials, textures) that keep what they are given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static Vector3 acceleration;
		public static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

		public static bool GetKey (KeyCode key) { return heldKeys.Contains(key); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt (string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear(); }

		static T Get<T> (string key, T defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, WP8Player }

	public static class Application {
		public static string loadedLevelName = string.Empty;
		// The player runs as the Android build.
		public static RuntimePlatform platform = RuntimePlatform.Android;

		// Loads happen at the start of the next frame.
		public static void LoadLevel (string name) { Host.LoadLevel(name, false); }
		public static void LoadLevelAdditive (string name) { Host.LoadLevel(name, true); }
		public static AsyncOperation LoadLevelAsync (string name) { return Host.LoadLevelAsync(name); }

		// The device would open the URL; here it is logged.
		public static void OpenURL (string url) { Debug.Log("OpenURL " + url); }

		public static void Quit () {
			Debug.Log("Application.Quit");
			Host.quit = true;
		}
	}

	// Holds the assets that the host registers.
	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load (string path) {
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
		public static Object Load (string path, Type type) {
			Object asset = Load(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction {
		public bool allowSceneActivation = true;
		public float progress;
		public bool isDone;
		internal string scene;
	}

	// The web is the folder that the WWW_FOLDER setting names: a URL answers with the file
	// <folder>/<host>/<path>; no such file, or no setting, gives an error as with no network.
	public class WWW : IDisposable {
		public string error;
		public byte[] bytes;
		public bool isDone = true;

		public WWW (string url) {
			Uri uri = new Uri(url);
			string folder = Environment.GetEnvironmentVariable("WWW_FOLDER");
			string file = folder == null ? null : Path.Combine(folder, uri.Host, uri.AbsolutePath.TrimStart('/'));
			if (file != null && File.Exists(file)) {
				bytes = File.ReadAllBytes(file);
			} else {
				error = "Couldn't resolve host '" + uri.Host + "'";
			}
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// A PNG holds its width and height as big-endian ints at bytes 16 and 20.
		public void LoadImageIntoTexture (Texture2D texture) {
			texture.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
			texture.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
		}

		public void Dispose () { }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void DrawRay (Vector3 start, Vector3 direction) { }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class SystemInfo {
		// No graphics device here; the system memory is this machine's, in megabytes.
		public static int graphicsMemorySize { get { return 0; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	// Keeps the state and time that it is told to play; animation events are the host's to send.
	public class Animator : Behaviour {
		public float speed = 1f;
		public string stateName;
		public float normalizedTime;

		public void Play (string stateName, int layer, float normalizedTime) {
			this.stateName = stateName;
			this.normalizedTime = normalizedTime;
		}
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public static class GUI {
		internal static string lastText;

		// The box's text is printed when it differs from the box last drawn.
		public static void Box (Rect position, string text) {
			if (text != lastText) {
				Debug.Log(text);
			}
			lastText = text;
		}
	}

	public enum TextureFormat { RGB24 }
	public enum FilterMode { Bilinear }

	public class Texture : Object {
		public int width, height;
		public FilterMode filterMode;
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;

		public void CopyPropertiesFromMaterial (Material source) {
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;
	}

	public static class RenderSettings {
		public static Color fogColor;
		public static Color ambientLight;
		public static Material skybox;
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class HideInInspector : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) { }
	}

	public class RequireComponent : Attribute {
		public RequireComponent (Type requiredComponent) { }
	}
}
