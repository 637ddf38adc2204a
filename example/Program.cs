/*
 * Loads the scene named by the first argument, after seeding the random numbers with the optional
 * second, then turns each line of standard input into engine actions: running frames, pressing a
 * GUI button, holding the mouse at a screen point, calling a method on a named object, or printing
 * what the screen shows. Input set here reaches the scripts only when a frame runs.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example -- [SCENE] [SEED], then one command a line on standard input.
/// It does the engine's part: loads the scene, runs frames, moves the mouse, presses GUI buttons.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// The seed is set before the scene loads, so its builder draws the same numbers on every
		// run with that seed.
		if (args.Length > 1)
			UnityEngine.Random.InitState(int.Parse(args[1]));
		Start(args.Length > 0 ? args[0] : "GameMain");
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start(string scene)
	{
		Scenes.Register();
		Engine.Load(scene);
	}

	public static void Run(string line)
	{
		int hash = line.IndexOf('#');
		// Text from '#' on is dropped as a comment, and Split(' ', 2) puts everything after the
		// first space in rest, so "click 400 300" gives click and 400 300.
		string[] words = (hash < 0 ? line : line.Substring(0, hash)).Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "":
				break;
			case "frames":
				int n = 1;
				if (rest != "" && !int.TryParse(rest, out n))
				{
					Console.WriteLine("frames N: a number");
					break;
				}
				Frames(n);
				break;
			case "button":
				// Engine.Frame clears pressed after OnGUI, so GUI.Button matches this text in just
				// this one frame.
				Engine.pressed = rest;
				Engine.Frame();
				break;
			case "click":
				string[] xy = rest.Split(' ');
				if (xy.Length < 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
				{
					Console.WriteLine("click X Y: two numbers");
					break;
				}
				Input.mousePosition = new Vector3(x, y, 0f);
				Input.leftButton = true;
				Frames(5);
				Input.leftButton = false;
				Frames(1);
				break;
			case "send":
				string[] nm = rest.Split(' ');
				if (nm.Length < 2)
				{
					Console.WriteLine("send NAME METHOD");
					break;
				}
				GameObject g = GameObject.Find(nm[0]);
				if (g == null || !Engine.Send(g, nm[1]))
					Console.WriteLine("no " + nm[1] + " on " + nm[0]);
				break;
			case "screen":
				Screen();
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				break;
		}
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	// The labels and buttons of the last frame, then each scene object with a renderer.
	static void Screen()
	{
		foreach (string s in Engine.gui)
			Console.WriteLine(s.Replace("\n", " "));
		foreach (GameObject g in Engine.Objects)
		{
			Renderer r = g.GetComponent<Renderer>();
			if (r == null)
				continue;
			// The position is rounded to whole pixels in the output; on the 800 x 600 screen, an
			// object at the camera's x and y prints at 400 300.
			Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
			string look = r is MeshRenderer m ? (m.material == null ? "none" : m.material.name) : r is SpriteRenderer sr ? sr.color.ToString() : "line";
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} [{1}] at {2:0} {3:0}: {4}", g.name, g.tag, p.x, p.y, look));
		}
	}
}
