using System;
using System.IO;
using System.Linq;
using System.Reflection;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Does the host's part that Unity would do: loads a scene (built by a method of Scenes), waits for
/// the services to report ready, runs frames and passes on the player's input.
/// </summary>
public static class Play
{
	/// <summary>The result the game gave to die (0 lost, 1 won), null while it goes on.</summary>
	public static int? Result;
	/// <summary>The scene's root, and the root that holds its prefabs (it stays inactive).</summary>
	public static GameObject Root, Prefabs;

	static Play()
	{
		MainGameScript.GameEnded += (game, result) => Result = result;
	}

	public static int Main(string[] args)
	{
		if (args.Length != 1 || Scene(args[0]) == null)
		{
			Console.WriteLine("usage: play NAME, where NAME is one of: " + string.Join(", ", SceneNames()));
			return 2;
		}
		Load(args[0]);
		Run(Console.In);
		return 0;
	}

	public static string[] SceneNames()
	{
		return typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static).Select(m => m.Name).OrderBy(n => n).ToArray();
	}

	static MethodInfo Scene(string name)
	{
		return typeof(Scenes).GetMethod(name, BindingFlags.Public | BindingFlags.Static);
	}

	/// <summary>Builds scene NAME under an inactive root once the services are ready, then wakes and starts it.</summary>
	public static void Load(string name)
	{
		Host.Clear();
		Result = null;
		var services = new GameObject("UGSInit").AddComponent<UGSInit>();
		bool ready = false;
		services.UGSInitComplete += ok => ready = ok;
		while (!ready) Host.Frame();
		Root = new GameObject(name);
		Root.SetActive(false);
		Prefabs = new GameObject("Prefabs");
		Prefabs.SetActive(false);
		Scene(name).Invoke(null, null);
		Root.SetActive(true);
		Host.Frame();
	}

	/// <summary>Reads commands, one a line, until the game ends or the input does.</summary>
	public static void Run(TextReader input)
	{
		GameObject pointer = null;
		string line;
		while (Result == null && (line = input.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string rest = line.Substring(line.IndexOf(words[0]) + words[0].Length).Trim();
			switch (words[0])
			{
				case "click":
					var target = Find(rest);
					if (target != null) Host.Click(target);
					break;
				case "hover":
					pointer = rest.Length == 0 ? null : Find(rest);
					if (rest.Length == 0 || pointer != null) Host.Hover(pointer);
					break;
				case "press": Host.Press(pointer); break;
				case "release": Host.Release(pointer); break;
				case "key":
					var keys = words.Skip(1).Select(k => Enum.TryParse(k, out KeyCode code) ? code : KeyCode.None).ToArray();
					if (keys.Contains(KeyCode.None) || keys.Length == 0) Console.WriteLine("unknown key in: " + rest);
					else Host.Keys(keys);
					break;
				case "wait":
					if (float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) Host.Run(seconds);
					else Console.WriteLine("wait takes seconds, e.g. wait 1.5");
					break;
				case "hit":
					GameObject a = words.Length == 3 ? Find(words[1]) : null, b = words.Length == 3 ? Find(words[2]) : null;
					if (words.Length != 3) Console.WriteLine("hit takes two names");
					else if (a != null && b != null && !Host.Touch(a, b)) Console.WriteLine("no contact: both need an enabled collider");
					break;
				case "look": Look(); break;
				default: Console.WriteLine("unknown command: " + words[0] + " (click, hover, press, release, key, wait, hit, look)"); break;
			}
		}
		if (Result != null) Console.WriteLine(Result == 1 ? "won" : "lost");
	}

	/// <summary>The active object named so; "NAME at (X, Y)", as look prints it, picks the one of that name nearest there.</summary>
	static GameObject Find(string name)
	{
		var found = GameObject.Find(name);
		var at = System.Text.RegularExpressions.Regex.Match(name, @"^(.+) at \((-?[\d.]+), (-?[\d.]+)\)$");
		if (found == null && at.Success)
		{
			var spot = new Vector3(float.Parse(at.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture), float.Parse(at.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture), 0);
			found = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == at.Groups[1].Value)
				.OrderBy(t => Vector3.Distance(new Vector3(t.position.x, t.position.y, 0), spot)).Select(t => t.gameObject).FirstOrDefault();
		}
		if (found == null) Console.WriteLine("no active object named " + name);
		return found;
	}

	/// <summary>What the screen shows: each active object with an enabled sprite, its position, and the object it is part of.</summary>
	static void Look()
	{
		foreach (var r in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
			if (r.enabled && r.sprite != null && r.bounds.size.x * r.bounds.size.y > 0)
			{
				var p = r.transform.position;
				var parent = r.transform.parent;
				Console.WriteLine("{0} at ({1:0.##}, {2:0.##}){3}", r.name, p.x, p.y, parent == null || parent == Root.transform ? "" : " in " + parent.name);
			}
	}
}
