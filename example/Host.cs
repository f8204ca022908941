// The console host: it plays the part of the Unity player. It builds the scenes, loads level 0 and
// reads commands from standard input, one a line; time passes only through them, in frames of
// 1/60 s. Unless --offline is given, it starts the promotion stand-in and points http_proxy at it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	const float FrameTime = 1f / 60;

	public static void Main(string[] args)
	{
		if (!args.Contains("--offline"))
		{
			PromotionServer server = new PromotionServer(Path.Combine(AppContext.BaseDirectory, "promotion"));
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		}
		Load();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Do(line)) { }
	}

	/// <summary>Registers the two scenes in build order and loads level 0.</summary>
	public static void Load()
	{
		Engine.AddLevel("GameMenu", Scenes.BuildMenu);
		Engine.AddLevel("GameRun", Scenes.BuildRun);
		Engine.Start();
	}

	/// <summary>Runs one command line; false for quit.</summary>
	public static bool Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
		case "quit":
			return false;
		case "wait":
			int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / FrameTime);
			for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame(FrameTime);
			break;
		case "key":
			KeyCode key = argument == "esc" ? KeyCode.Escape : KeyCode.Alpha0 + int.Parse(argument);
			Press(() => Input.SetKey(key, true), () => Input.SetKey(key, false));
			break;
		case "click":
			GameObject target = Engine.Find(argument);
			if (target == null) { Engine.Out.WriteLine("no object " + argument); break; }
			Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
			point.z = 0;
			Press(() => Input.SetPointer(point, true), () => Input.SetPointer(point, false));
			break;
		case "look":
			foreach (GameObject o in Engine.ActiveObjects) Look(o);
			break;
		case "":
			break;
		default:
			Engine.Out.WriteLine("unknown command " + words[0]);
			break;
		}
		return true;
	}

	// Pressed in one frame, released in the next.
	static void Press(Action down, Action up)
	{
		down();
		Engine.Frame(FrameTime);
		up();
		if (!Engine.QuitRequested) Engine.Frame(FrameTime);
	}

	// Each active object with an enabled sprite: name, sprite name, position, alpha.
	static void Look(GameObject o)
	{
		exSprite sprite = o.GetComponent<exSprite>();
		SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.enabled)
			Engine.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "look {0} {1} {2} {3:0.##}", o.name, sprite.spriteName, o.transform.position, sprite.color.a));
		else if (renderer != null && renderer.enabled && renderer.sprite != null)
			Engine.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "look {0} {1} {2} 1", o.name, renderer.sprite.name, o.transform.position));
	}
}
