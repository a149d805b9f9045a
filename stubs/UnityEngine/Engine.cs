// Stand-in for the Unity engine (Unity 4 API), not the engine itself: the frame loop that the
// host calls once a frame, and time, input, application, screen, saved settings and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	// The host's side: one call a frame, a background/foreground message and a fresh start.
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

		// Ends the scene (its behaviours get OnDisable) and starts as a newly launched game.
		public static void Reset () {
			foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) destroy(go);
			scene.Clear();
			destroys.Clear();
			Time.timeScale = 1;
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Input.held.Clear();
			Input.touches = new Touch[0];
			Input.mouseHeld = false;
			Input.endFrame();
			Application.levelAsked = -1;
			Application.isLoadingLevel = false;
			PlayerPrefs.DeleteAll();
			Social.localUser = new LocalUser();
		}

		// Start before a behaviour's first step; FixedUpdate and physics unless time stands still;
		// then Update, LateUpdate and the destroys that are due.
		public static void Frame () {
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			startPending();
			if (Time.timeScale > 0) {
				each("FixedUpdate");
				Physics2D.step();
				startPending();
			}
			each("Update");
			each("LateUpdate");
			foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
				if (d.Value > Time.time + 0.0001f) continue;
				destroys.Remove(d);
				if (d.Key is GameObject go) destroy(go);
				else if (d.Key is Component c && !c.destroyed) {
					if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) b.toggled(false);
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			Input.endFrame();
		}

		public static void ApplicationPause (bool paused) {
			foreach (MonoBehaviour b in behaviours()) b.send("OnApplicationPause", paused);
		}

		static void destroy (GameObject go) {
			if (go.destroyed) return;
			go.change(() => go.destroyed = true);
			List<GameObject> all = new List<GameObject>();
			go.subtree(all);
			foreach (GameObject g in all) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				scene.Remove(g);
			}
			if (go.transform.parent != null) go.transform.parent = null;
		}

		static List<MonoBehaviour> behaviours () {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is MonoBehaviour b && b.enabled) all.Add(b);
			}
			return all;
		}

		static void startPending () {
			foreach (MonoBehaviour b in behaviours()) {
				if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				b.send("Start");
			}
		}

		static void each (string message) {
			foreach (MonoBehaviour b in behaviours()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) b.send(message);
			}
		}
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time, timeSinceLevelLoad;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { A, D, W, S, P, Space, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, LeftControl, RightControl }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets what is held this frame; pressed and released are read against the last frame.
	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> before = new HashSet<KeyCode>();
		public static bool mouseHeld;
		static bool mouseBefore;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return !held.Contains(key) && before.Contains(key); }
		public static bool GetMouseButtonDown (int button) { return mouseHeld && !mouseBefore; }
		public static bool GetMouseButtonUp (int button) { return !mouseHeld && mouseBefore; }

		internal static void endFrame () {
			before = new HashSet<KeyCode>(held);
			mouseBefore = mouseHeld;
		}
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, OSXWebPlayer, WindowsWebPlayer, WindowsPlayer, IPhonePlayer, Android, WP8Player }

	public static class Application {
		public static int loadedLevel;
		public static bool isLoadingLevel;
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		// The level that a load asked for, -1 for none; the next scene is the engine's, so none loads.
		public static int levelAsked = -1;

		public static void LoadLevel (int index) {
			levelAsked = index;
			isLoadingLevel = true;
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static float dpi = 326;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static Dictionary<string, float> floats = new Dictionary<string, float>();

		public static int GetInt (string key) { int v; ints.TryGetValue(key, out v); return v; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static float GetFloat (string key) { float v; floats.TryGetValue(key, out v); return v; }
		public static void SetFloat (string key, float value) { floats[key] = value; }
		public static void DeleteAll () { ints.Clear(); floats.Clear(); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Random {
		static System.Random rng = new System.Random();
		// The upper bound is excluded for whole numbers, as in the engine.
		public static int Range (int min, int max) { return rng.Next(min, max); }
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent (Type type) { } }
}
