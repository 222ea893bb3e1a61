// A stand-in for the Unity engine: the frame loop, scenes, time and input. Engine is the stand-in's own
// entry for the host and the tests; the rest are the engine's names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Drives the imitation's frame loop. LoadLevel removes roots not kept on load, runs the
	/// registered scene builder and calls Awake on the scripts it added. Each Frame advances time
	/// by a fixed step, then runs Start, Update, coroutines and OnGUI. After that it removes
	/// destroyed objects and finishes any pending async load.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static bool building;
		static AsyncOperation loading;
		static string loadingName;

		// The scene builders, by scene name.
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		internal static void Awaken (MonoBehaviour b)
		{
			if (building) toAwake.Add(b);
			else b.Call("Awake");
		}

		// Destroys every root not kept by DontDestroyOnLoad, builds the named scene, then wakes its scripts.
		public static void LoadLevel (string name)
		{
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) Remove(o);
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (MonoBehaviour b in toAwake.ToList()) b.Call("Awake");
			toAwake.Clear();
			Time.timeSinceLevelLoad = 0;
		}

		internal static AsyncOperation LoadLevelAsync (string name)
		{
			loadingName = name;
			return loading = new AsyncOperation();
		}

		// Forgets every object, the time and the input: a fresh start for a test.
		public static void Reset ()
		{
			objects.Clear();
			toDestroy.Clear();
			loading = null;
			quit = false;
			Time.time = Time.timeSinceLevelLoad = 0;
			Input.Clear();
			GUI.drawn.Clear();
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			return objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.destroyed).ToList();
		}

		public static void Frame ()
		{
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			for (int i = 0; i < 10; i++)
			{
				List<MonoBehaviour> fresh = Live().Where(b => !b.started).ToList();
				if (fresh.Count == 0) break;
				foreach (MonoBehaviour b in fresh) { b.started = true; b.Call("Start"); }
			}
			foreach (MonoBehaviour b in Live().Where(b => b.started)) b.Call("Update");
			foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				foreach (IEnumerator c in b.coroutines.ToList())
					if (!Waiting(c.Current)) Resume(b, c);
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Live().Where(b => b.started)) b.Call("OnGUI");
			foreach (Object o in toDestroy.ToList()) Remove(o);
			toDestroy.Clear();
			if (loading != null)
			{
				LoadLevel(loadingName);
				loading.isDone = true;
				loading.progress = 1;
				loading = null;
			}
			Input.Clear();
		}

		// A WWW is done when made, so only a load keeps a coroutine waiting.
		static bool Waiting (object current)
		{
			return current is AsyncOperation && !((AsyncOperation)current).isDone;
		}

		static void Resume (MonoBehaviour b, IEnumerator c)
		{
			try { if (!c.MoveNext()) b.coroutines.Remove(c); }
			catch (Exception e) { b.coroutines.Remove(c); Console.Error.WriteLine(b.GetType().Name + " coroutine: " + e); }
		}

		static void Remove (Object o)
		{
			o.destroyed = true;
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)o;
			foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			objects.Remove(g);
			foreach (Component k in g.components) k.destroyed = true;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		/// <summary>
		/// Always 1/60 s here; Unity reports the real duration of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static AsyncOperation LoadLevelAsync (string name) { return Engine.LoadLevelAsync(name); }
		/// <summary>
		/// Only sets a flag for the host; Unity's Quit shuts the player down.
		/// </summary>
		public static void Quit () { Engine.quit = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, while Unity reports the actual screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	// The host sets this frame's touches and keys; they are cleared at the end of the frame.
	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly List<KeyCode> keys = new List<KeyCode>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int i) { return touches[i]; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key); }
		public static void AddTouch (Touch t) { touches.Add(t); }
		public static void PressKey (KeyCode key) { keys.Add(key); }
		internal static void Clear () { touches.Clear(); keys.Clear(); }
	}
}
