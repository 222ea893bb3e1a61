using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh engine with empty PlayerPrefs, and runs the host's commands.
/// </summary>
public abstract class Scene
{
	protected Scene ()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
	}

	protected static string Do (params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands) Program.Run(command, output);
		return output.ToString();
	}

	protected static GameObject Find (string path) { return GameObject.Find(path); }
	protected static bool Drawn (string name) { return GUI.Last.Any(d => d.name == name); }
}
