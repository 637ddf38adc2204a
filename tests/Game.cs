using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
		// Saved scores from an earlier test are cleared, and the seed is set before the scene
		// loads.
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		Program.Start(scene);
	}

	// Runs the commands and returns what they print on standard output and standard error.
	public static string Run(params string[] lines)
	{
		// Standard error goes into the same writer. Both streams are restored even when a command
		// throws.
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

	public static Panel Panel(int num)
	{
		// First throws when no panel has that number.
		return GameObject.FindGameObjectsWithTag("Panel").Select(g => g.GetComponent<Panel>()).First(p => p.m_iPanelNum == num);
	}

	public static PuzzleBase.enTerrPanel[] Terrain()
	{
		// Negative-numbered panels, such as the goal -2, are left out. Index n is panel n when the
		// numbers run from 0.
		return GameObject.FindGameObjectsWithTag("PanelTerr").Select(g => g.GetComponent<TerrPanel>()).Where(t => t.m_iPanelNum >= 0)
			.OrderBy(t => t.m_iPanelNum).Select(t => t.m_enTerrSwitch).ToArray();
	}

	// Clicks a panel where the screen shows it.
	public static string Click(int num)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(Panel(num).transform.position);
		return Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "click {0} {1}", p.x, p.y));
	}

	// The shortest route of panels from one panel to another, stepping as the board lets a route be picked,
	// around the panels that stop the rabbit; null where there is none.
	public static List<int> Route(PuzzleBase.enTerrPanel[] terr, int from, int to)
	{
		// 25 panels give row 5.
		int row = (int)Math.Round(Math.Sqrt(terr.Length));
		int[] back = Enumerable.Repeat(-1, terr.Length).ToArray();
		Queue<int> open = new Queue<int>();
		open.Enqueue(from);
		// back marks visited panels (-1 = not yet). The start points to itself.
		back[from] = from;
		while (open.Count > 0)
		{
			int n = open.Dequeue();
			// Left and right stay within one row: on a 3-wide board panel 3 has no left neighbour.
			// Up and down are bounds-checked below.
			int[] next = { n % row != 0 ? n - 1 : -1, n % row != row - 1 ? n + 1 : -1, n - row, n + row };
			foreach (int m in next)
				if (m >= 0 && m < terr.Length && back[m] < 0 && terr[m] != PuzzleBase.enTerrPanel.enTerr_Wall && terr[m] != PuzzleBase.enTerrPanel.enTerr_Blow)
				{
					back[m] = n;
					open.Enqueue(m);
				}
		}
		// The route leaves out the start and ends with the target. The same panel for both gives
		// an empty list.
		if (back[to] < 0)
			return null;
		List<int> route = new List<int>();
		for (int n = to; n != from; n = back[n])
			route.Insert(0, n);
		return route;
	}

	// Starts GameMain and plays every level before the given one.
	public static void PlayTo(int level, int seed = 1)
	{
		Start("GameMain", seed);
		Run("frames 1", "button ゲーム開始", "frames 3");
		for (int i = 1; i < level; i++)
		{
			PlayLevel();
			Run("button 次のレベルへ", "frames 3");
		}
	}

	public static bool Stopped()
	{
		return Engine.gui.Contains("button 次のレベルへ") || GameObject.FindGameObjectsWithTag("Panel")
			.Any(g => g.GetComponent<Panel>().m_enActSwicth == PuzzleBase.enAction.enAct_PickPoss);
	}

	// Clicks the panels, presses 行動開始 and runs frames until the rabbit reaches the goal or stops.
	public static void Walk(params int[] route)
	{
		foreach (int n in route)
			Click(n);
		Run("button 行動開始", "frames 1");
		// The cap of 3000 frames ends a walk that never stops.
		for (int i = 0; i < 3000 && !Stopped(); i++)
			Run("frames 1");
	}

	// The panel the rabbit stands on; int.MinValue between panels.
	public static int At()
	{
		Vector3 p = GameObject.Find("PlayerMin").transform.position;
		return GameObject.FindGameObjectsWithTag("Panel").Select(g => g.GetComponent<Panel>())
			.Where(q => Mathf.Abs(q.transform.position.x - p.x) < 0.01f && Mathf.Abs(q.transform.position.y - p.y) < 0.01f)
			.Select(q => q.m_iPanelNum).DefaultIfEmpty(int.MinValue).First();
	}

	public static int HP()
	{
		return Find<PlayerMove>("Player").m_iHP;
	}

	public static TerrPanel TerrPanel(int num)
	{
		return GameObject.FindGameObjectsWithTag("PanelTerr").Select(g => g.GetComponent<TerrPanel>()).First(t => t.m_iPanelNum == num);
	}

	public static int[] Shown()
	{
		return GameObject.FindGameObjectsWithTag("PanelTerr").Select(g => g.GetComponent<TerrPanel>())
			.Where(t => t.m_iActSwitch == 1).Select(t => t.m_iPanelNum).OrderBy(n => n).ToArray();
	}

	public static int[] Panels(PuzzleBase.enAction action)
	{
		return GameObject.FindGameObjectsWithTag("Panel").Select(g => g.GetComponent<Panel>())
			.Where(q => q.m_enActSwicth == action).Select(q => q.m_iPanelNum).OrderBy(n => n).ToArray();
	}

	// Walks a route around walls and blow panels from where the rabbit stands to the goal, again from where it
	// stops on the way (a map panel), until the goal's results show.
	public static void PlayLevel()
	{
		while (!Engine.gui.Contains("button 次のレベルへ"))
		{
			PuzzleBase.enTerrPanel[] terr = Terrain();
			int row = (int)Math.Round(Math.Sqrt(terr.Length));
			int at = At();
			// Off the board (at < 0), the route starts from panel row - 1, above the start. The
			// target is terr.Length - row, and the goal -2 follows. On 3 x 3 that is 2 ... 6, -2.
			List<int> route = Route(terr, at < 0 ? row - 1 : at, terr.Length - row);
			if (at < 0)
				route.Insert(0, row - 1);
			route.Add(-2);
			Walk(route.ToArray());
			Run("frames 200");
		}
	}
}
