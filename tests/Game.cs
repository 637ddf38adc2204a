using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's own scenes with its typed commands, and reads what they print.
/// </summary>
static class Game
{
	public static void Start(string scene, int seed = 1)
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		Program.Start(scene);
	}

	// Runs the commands and returns what they print on standard output and standard error.
	public static string Run(params string[] lines)
	{
		TextWriter o = Console.Out, e = Console.Error;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		Console.SetError(w);
		try
		{
			foreach (string line in lines)
				Program.Run(line);
		}
		finally
		{
			Console.SetOut(o);
			Console.SetError(e);
		}
		return w.ToString();
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
