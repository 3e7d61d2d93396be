// The host part of the engine stand-in (not part of Unity): it plays the engine's role for a test
// or the example. It runs frames on simulated time, gives the input of the next frame, presses GUI
// buttons and types into the text area, and keeps what the game asked of the engine: labels and
// buttons drawn in the last frame, the level asked for, URLs opened, quitting and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static double time, sinceLevelLoad;
		static string buttonPressed, typed;
		internal static int frame;

		public static float frameTime = 1f / 60f;
		public static readonly List<string> labels = new List<string>(), buttons = new List<string>();
		public static readonly List<string> urls = new List<string>(), log = new List<string>();
		public static string level;
		public static bool quit;

		// A clean engine: no objects, time 0, no input, nothing recorded, no saved preferences.
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) Remove(go);
			doomed.Clear();
			time = sinceLevelLoad = 0;
			frame = 0;
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			Input.held = Input.down = Input.up = false;
			Input.mousePosition = Input.acceleration = Vector3.zero;
			buttonPressed = typed = null;
			labels.Clear(); buttons.Clear(); urls.Clear(); log.Clear();
			level = null;
			quit = false;
			PlayerPrefs.DeleteAll();
			GUI.skin = new GUISkin();
			Screen.width = 800; Screen.height = 480; Screen.dpi = 96;
			WebCamTexture.devices = new WebCamDevice[0];
			Microphone.devices = new string[0];
			Microphone.recording.Clear();
			Random.InitState(0);
		}

		// One frame: Start for new scripts, FixedUpdate and the bodies' motion, Update, coroutines
		// and InvokeRepeating, OnGUI, then the destroys that are due.
		public static void Frame()
		{
			frame++;
			time += frameTime;
			sinceLevelLoad += frameTime;
			Time.deltaTime = frameTime;
			Time.time = (float)time;
			Time.timeSinceLevelLoad = (float)sinceLevelLoad;
			Each(b => { if (!b.started) { b.started = true; b.Call("Start", null); } });
			Each(b => b.Call("FixedUpdate", null));
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step(frameTime);
			Each(b => b.Call("Update", null));
			Each(b => b.RunScheduled());
			labels.Clear();
			buttons.Clear();
			Each(b => b.Call("OnGUI", null));
			foreach (var d in doomed.ToArray())
				if (d.Value <= Time.time)
				{
					doomed.Remove(d);
					if (d.Key is GameObject go) Remove(go);
					else if (d.Key is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
				}
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			Input.down = Input.up = false;
			buttonPressed = typed = null;
		}

		// Frames for that many seconds of game time.
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) Frame();
		}

		static void Each(Action<MonoBehaviour> call)
		{
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b.enabled && !b.destroyed && go.activeInHierarchy) call(b);
		}

		static void Remove(GameObject go)
		{
			if (go.activeInHierarchy) go.Propagate(false);
			go.transform.parent?.children.Remove(go.transform);
			go.RemoveFromScene();
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static void DestroyAt(Object obj, float at) { doomed.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void LevelAsked(string name)
		{
			level = name;
			sinceLevelLoad = 0;
			Time.timeSinceLevelLoad = 0;
		}

		// Input for the next frame.
		public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }
		public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }
		public static void MouseDown(Vector3 position) { Input.mousePosition = position; Input.down = Input.held = true; }
		public static void MouseHeld(Vector3 position) { Input.mousePosition = position; Input.held = true; }
		public static void MouseUp(Vector3 position) { Input.mousePosition = position; Input.up = true; Input.held = false; }

		// A key pressed and released, or a tap: two frames.
		public static void Press(KeyCode key) { KeyDown(key); Frame(); KeyUp(key); Frame(); }
		public static void Click(Vector3 position) { MouseDown(position); Frame(); MouseUp(position); Frame(); }

		// Where a point of the world shows on the screen of the main camera.
		public static Vector3 ScreenPoint(Vector3 world)
		{
			Vector3 v = Camera.main.WorldToViewportPoint(world);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
		}

		// The GUI button with this text or texture name is pressed in the next frame.
		public static void PressButton(string textOrTextureName) { buttonPressed = textOrTextureName; }
		// The text area holds this text in the next frame.
		public static void Type(string text) { typed = text; }

		// Takes an object out of the scene to use as a prefab for Instantiate.
		public static void AsAsset(GameObject go) { go.RemoveFromScene(); }

		internal static bool Pressed(string text)
		{
			buttons.Add(text);
			if (text == null || text != buttonPressed) return false;
			buttonPressed = null;
			return true;
		}

		internal static string TakeTyped()
		{
			string t = typed;
			typed = null;
			return t;
		}
	}
}
