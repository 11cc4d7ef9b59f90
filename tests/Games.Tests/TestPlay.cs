using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>Builds a scene through play's code and plays it through the host's input, as a player would.</summary>
static class TestPlay
{
	/// <summary>Every Debug line since the scene was loaded.</summary>
	public static readonly List<string> Log = new List<string>();

	static TestPlay()
	{
		Application.logMessageReceived += (text, stack, type) => Log.Add(text);
	}

	public static void Load(string scene, int seed = 1)
	{
		UnityEngine.Random.InitState(seed);
		Log.Clear();
		Play.Load(scene);
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? throw new InvalidOperationException("no active object named " + name);
	}

	public static void Click(string name) { Host.Click(Find(name)); }

	/// <summary>Runs frames until the condition holds or the time is up; says whether it held.</summary>
	public static bool WaitFor(Func<bool> condition, float seconds = 30)
	{
		for (float t = 0; t < seconds && !condition(); t += Host.FrameTime) Host.Frame();
		return condition();
	}

	/// <summary>Feeds play's command loop and gives back what it printed.</summary>
	public static string Commands(string scene, string commands)
	{
		var saved = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Load(scene);
			Play.Run(new StringReader(commands));
		}
		finally { Console.SetOut(saved); }
		return output.ToString();
	}
}
