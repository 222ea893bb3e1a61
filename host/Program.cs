/*
 * Runs the game scripts from the console: it registers the scenes, loads the menu, then reads one
 * command a line until input ends, a line reads quit, or the game sets Engine.quit. Input commands
 * (tap, drag, key, press, type, collide, send) put a simulated touch, key, keyboard text or
 * message in place and then advance one or more frames through Engine.Frame. Inspection commands
 * (show, state, gui) only print. Every touch goes through Touch, which records lastTouch so a
 * later drag continues from it. A command that throws is reported with its line, and the loop
 * carries on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. It loads the menu, then reads one command a line.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		// The scenes must be in Engine.scenes before LoadLevel looks one up by name.
		Scenes.Register();
		Engine.LoadLevel("sceneMenu");
		Console.WriteLine("sceneMenu loaded. Commands: frames N, tap NAME, drag DX, key escape, press STYLE, type TEXT, put PREFAB X Z, collide NAME, show NAME, state, gui, quit");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			try { Run(line, Console.Out); }
			catch (Exception e) { Console.WriteLine(line + ": " + e.Message); }
	}

	/// <summary>
	/// Screen position of the last simulated touch; it is (0, 0) until the first touch.
	/// </summary>
	static Vector2 lastTouch;

	// Carries out one command; input commands run the frames they need.
	public static void Run (string line, TextWriter output)
	{
		// At most two parts, so the argument keeps its inner spaces, as in a name like Main
		// Camera.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "": break;
			case "frames":
				// No argument runs one frame; a bad number throws and Main reports it.
				for (int i = arg == "" ? 1 : int.Parse(arg); i > 0 && !Engine.quit; i--) Engine.Frame();
				break;
			case "tap":
				GameObject target = GameObject.Find(arg);
				if (target == null) { output.WriteLine("no active object " + arg); break; }
				// Screen coordinates have their origin at the bottom left, so anything outside
				// 0..width or 0..height cannot be touched.
				Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
				if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) { output.WriteLine(arg + " is off screen"); break; }
				// A tap takes two frames, one for Began and one for Ended.
				Touch(new Vector2(p.x, p.y), TouchPhase.Began, 0);
				Touch(new Vector2(p.x, p.y), TouchPhase.Ended, 0);
				break;
			case "drag":
				float dx = float.Parse(arg, CultureInfo.InvariantCulture);
				// Example: with the last touch at (300, 200), drag 40 sends a Moved touch at (340,
				// 200) with deltaPosition (40, 0), which is the value PlayerControl steers by.
				Touch(new Vector2(lastTouch.x + dx, lastTouch.y), TouchPhase.Moved, dx);
				break;
			case "key":
				// The argument is ignored, so every key command presses Escape.
				Input.PressKey(KeyCode.Escape);
				Engine.Frame();
				break;
			case "press":
				// GUI.Last holds what the last frame drew; the latest button whose style name
				// matches wins.
				GUI.Drawn button = GUI.Last.LastOrDefault(d => d.button && d.name == arg);
				if (button == null) { output.WriteLine("no button " + arg + " was drawn"); break; }
				// GUI rects count y from the top and touches from the bottom. A rect at y 100 with
				// height 50 on a 600-pixel screen is touched at 600 - 100 - 25 = 475. Only Ended
				// is sent, because GUI.Button reacts to nothing else.
				Touch(new Vector2(button.rect.x + button.rect.width / 2, Screen.height - button.rect.y - button.rect.height / 2), TouchPhase.Ended, 0);
				break;
			case "type":
				TouchScreenKeyboard.last.text = arg;
				Engine.Frame();
				break;
			case "put":
				string[] put = arg.Split(' ');
				// An unknown prefab name throws KeyNotFoundException, which Main reports; y stays
				// at the height the prefab was built with.
				GameObject prefab = Scenes.prefabs[put[0]];
				UnityEngine.Object.Instantiate(prefab, new Vector3(float.Parse(put[1], CultureInfo.InvariantCulture), prefab.transform.position.y, float.Parse(put[2], CultureInfo.InvariantCulture)), Quaternion.identity);
				break;
			case "collide":
				GameObject other = Lookup(arg);
				// An unknown name makes Lookup return null and other.transform throw, which Main
				// reports.
				GameObject.Find("Player").SendMessage("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = other.transform.position } } });
				Engine.Frame();
				break;
			case "send":
				// send OBJECT METHOD [NUMBER], as Unity's SendMessage; the object's name may hold spaces.
				string[] send = arg.Split(' ');
				// When the last word is an integer, it becomes the argument and n drops by one.
				// Example: Main Camera Foo 3 gives n = 3, so the object is Main Camera, the method
				// Foo and the argument 3.
				int number, n = int.TryParse(send.Last(), out number) ? send.Length - 1 : send.Length;
				Lookup(string.Join(" ", send.Take(n - 1))).SendMessage(send[n - 1], n < send.Length ? (object)number : null);
				Engine.Frame();
				break;
			case "show":
				Show(Lookup(arg), output);
				break;
			case "state":
				// Lists the public static fields of both classes, then every PlayerPrefs key read
				// as a string.
				foreach (FieldInfo f in typeof(StaticVariables).GetFields().Concat(typeof(StaticVariablesMenu).GetFields()).Where(f => f.IsStatic))
					output.WriteLine(f.DeclaringType.Name + "." + f.Name + " = " + f.GetValue(null));
				foreach (string key in PlayerPrefs.Keys)
					output.WriteLine("PlayerPrefs " + key + " = " + PlayerPrefs.GetString(key));
				break;
			case "gui":
				foreach (GUI.Drawn d in GUI.Last) output.WriteLine(d);
				break;
			default:
				output.WriteLine("unknown command " + words[0]);
				break;
		}
	}

	/// <summary>
	/// Each touch is the input of exactly one frame, which runs at once.
	/// </summary>
	static void Touch (Vector2 position, TouchPhase phase, float dx)
	{
		Input.AddTouch(new Touch { position = position, phase = phase, deltaPosition = new Vector2(dx, 0) });
		lastTouch = position;
		Engine.Frame();
	}

	// An active object by name or path first, else any object of the scene whose path ends so.
	static GameObject Lookup (string path)
	{
		// The leading slash makes the match stop at a whole name: SoundBar matches
		// /AUDIOmenuTrackbars/SoundBar, but Bar does not. Null when nothing matches.
		return GameObject.Find(path) ?? Engine.Objects.FirstOrDefault(o => ("/" + Path(o)).EndsWith("/" + path.TrimStart('/')));
	}

	static string Path (GameObject o)
	{
		// Walks up to the root, for example Player/FlyingCrashPivot/FlyingCrash.
		return o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;
	}

	static void Show (GameObject o, TextWriter output)
	{
		if (o == null) { output.WriteLine("no such object"); return; }
		Transform t = o.transform;
		output.WriteLine(Path(o) + ": active " + o.active + ", position " + t.position + ", euler " + t.eulerAngles + ", scale " + t.localScale);
		// Reading material hands the renderer its own copy, as the Renderer getter does on first
		// read.
		if (o.renderer != null && o.renderer.material != null)
			output.WriteLine("  renderer " + (o.renderer.enabled ? "on" : "off") + ", material " + o.renderer.material.name + " " + o.renderer.material.color + " offset " + o.renderer.material.mainTextureOffset);
		if (o.audio != null) output.WriteLine("  audio volume " + o.audio.volume.ToString(CultureInfo.InvariantCulture) + (o.audio.isPlaying ? ", playing" : ", stopped"));
		TextMesh text = o.GetComponent<TextMesh>();
		if (text != null) output.WriteLine("  text \"" + text.text + "\"");
		output.WriteLine("  components: " + string.Join(", ", o.GetComponents(typeof(Component)).Select(c => c.GetType().Name)));
	}
}
