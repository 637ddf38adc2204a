/*
 * Plays GameMain through the Game helpers with fixed seeds. It checks the board and timer at the
 * start, picking and undoing a route, the rabbit's walk, the goal and the next level, how the game
 * ends, what each special terrain panel does, and that every level leaves a way to the goal.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static PuzzleBase.enAction;
using static PuzzleBase.enTerrPanel;

// GameMain with seed 1: level 1 has walls at panels 1 and 4 (the middle row); panel n of a row x row board
// stands in column n / row and row n % row from the top; the start is below panel row - 1, the goal above
// panel row * row - row.
public class GameMainTests
{
	[Fact]
	public void StartMakesTheLevel1BoardAndTheTimeCountsDownFrom15()
	{
		Game.PlayTo(1);
		Assert.DoesNotContain("button ゲーム開始", Engine.gui);
		// There are nine board panels and two more off the board; the one numbered -2 ends every
		// full route.
		Assert.Equal(11, GameObject.FindGameObjectsWithTag("Panel").Length);
		Assert.Equal(new[] { 1, 4 }, Enumerable.Range(0, 9).Where(n => Game.Terrain()[n] == enTerr_Wall));
		Assert.Empty(Game.Shown());
		// Only panel 2, which is row - 1 on a 3 x 3 board, lies next to the start.
		Assert.Equal(new[] { 2 }, Game.Panels(enAct_PickPoss));
		Assert.Contains("label 15", Engine.gui);
		Assert.Contains("sound SE_Clock", Game.Run("frames 60"));
		Assert.Contains("label 14", Engine.gui);
	}

	[Fact]
	public void ClickingPicksARouteUndoesTheLastPickAndIgnoresOtherPanels()
	{
		Game.PlayTo(1);
		Game.Click(8);
		Assert.Equal(enAct_Null, Game.Panel(8).m_enActSwicth);
		Assert.DoesNotContain("button 行動開始", Engine.gui);
		// Picking 2 opens its neighbours: 1 above it in column 0 and 5 beside it in column 1. The
		// wall at 1 is still offered.
		Game.Click(2);
		Assert.Equal(new[] { 2 }, Game.Panels(enAct_Pick));
		Assert.Equal(new[] { 1, 5 }, Game.Panels(enAct_PickPoss));
		Assert.Single(GameObject.FindGameObjectsWithTag("Line"));
		Assert.Contains("button 行動開始", Engine.gui);
		// Clicking the last pick again undoes it, but its line goes only after the next frame.
		Game.Click(2);
		Assert.Equal(new[] { 2 }, Game.Panels(enAct_PickPoss));
		Game.Run("frames 1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Line"));
		Assert.DoesNotContain("button 行動開始", Engine.gui);
		// The route reaches 6 = row * row - row, under the goal, so -2 opens; five lines join the
		// start, 2, 5, 8, 7 and 6.
		foreach (int n in new[] { 2, 5, 8, 7 })
			Game.Click(n);
		Assert.Equal(enAct_Null, Game.Panel(-2).m_enActSwicth);
		Game.Click(6);
		Assert.Equal(enAct_PickPoss, Game.Panel(-2).m_enActSwicth);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("Line").Length);
	}

	[Fact]
	public void TheRabbitWalksTheRoutePanelByPanelHopping()
	{
		Game.PlayTo(1);
		foreach (int n in new[] { 2, 5, 8 })
			Game.Click(n);
		Game.Run("button 行動開始", "frames 1");
		Assert.Equal(Player.enMOVETYPE.enACT_RUN, Game.Find<Player>("PlayerMin").m_enActSw);
		Transform rabbit = GameObject.Find("PlayerMin").transform;
		string visited = "";
		float zLow = rabbit.position.z, zHigh = zLow;
		for (int i = 0; i < 200; i++)
		{
			Game.Run("frames 1");
			int at = Game.At();
			if (at != int.MinValue && !visited.EndsWith(at + " "))
				visited += at + " ";
			zLow = System.Math.Min(zLow, rabbit.position.z);
			zHigh = System.Math.Max(zHigh, rabbit.position.z);
		}
		Assert.Equal("2 5 8 ", visited);
		Assert.True(zHigh - zLow > 0.2f);
		// 8 is column 2, row 2, so its open neighbours are 7 above and 5 beside; there is no 9 on
		// a 3 x 3 board.
		Assert.Equal(new[] { 5, 7 }, Game.Panels(enAct_PickPoss));
	}

	[Fact]
	public void TheGoalShowsTheResultsAndTheNextLevelMakesABiggerBoard()
	{
		Game.PlayTo(1);
		Game.Walk(2, 5, 8, 7, 6, -2);
		foreach (string s in new[] { "label ゴール！", "label レベル 1", "label 残り時間 15", "label HP 10", "label スコア 25", "label 25" })
			Assert.Contains(s, Engine.gui);
		Game.Run("button 次のレベルへ", "frames 3");
		Assert.DoesNotContain("label ゴール！", Engine.gui);
		Assert.Contains("label 2", Engine.gui);
		Assert.Contains("label 20", Engine.gui);
		// Level 2 is 4 x 4: 16 terrain panels, 18 panels with the two off the board, and panel 3
		// next to the start.
		Assert.Equal(16, Game.Terrain().Length);
		Assert.Equal(18, GameObject.FindGameObjectsWithTag("Panel").Length);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Line"));
		Assert.Equal(new[] { 3 }, Game.Panels(enAct_PickPoss));
	}

	[Fact]
	public void TheTitleButtonLoadsGameTitleAfterTheFade()
	{
		Game.Start("GameMain");
		// The scene is still GameMain after 100 frames but GameTitle by 130, so the fade ends in
		// between.
		Game.Run("frames 1", "button タイトルへ", "frames 100");
		Assert.Equal("GameMain", Engine.scene);
		Game.Run("frames 30");
		Assert.Equal("GameTitle", Engine.scene);
	}
}

public class GameEndTests
{
	[Fact]
	public void TheTimeRunningOutSavesTheScoreAndLoadsGameOver()
	{
		Game.PlayTo(1);
		Game.Walk(2, 5, 8, 7, 6, -2);
		Game.Run("button 次のレベルへ", "frames 3");
		// 1300 frames, about 21.7 seconds, outlast the level 2 timer; 70 more frames cover the
		// fade.
		Assert.Contains("sound SE_Whistle", Game.Run("frames 1300"));
		Game.Run("frames 70");
		Assert.Equal("GameOver", Engine.scene);
		Assert.Equal(25, PlayerPrefs.GetInt("Score"));
		Assert.Equal(25, PlayerPrefs.GetInt("HeScore"));
	}

	[Fact]
	public void HPReachingZeroLoadsGameOverAndKeepsAHigherHighScore()
	{
		Game.Start("GameMain");
		// Game.Start clears PlayerPrefs, so the high score is set afterwards and the scene is
		// loaded again to read it.
		PlayerPrefs.SetInt("HeScore", 500);
		Program.Start("GameMain");
		Game.Run("frames 1", "button ゲーム開始", "frames 3");
		// Each walk into the wall at 1 costs 2 HP and returns the rabbit to 2: 10 becomes 8, then
		// 6, 4 and 2.
		Game.Walk(2, 1);
		for (int i = 0; i < 3; i++)
			Game.Walk(1);
		Assert.Equal(2, Game.HP());
		Game.Click(1);
		Game.Run("button 行動開始", "frames 60");
		Assert.Equal(0, Game.HP());
		Assert.Equal("GameMain", Engine.scene);
		Game.Run("frames 70");
		Assert.Equal("GameOver", Engine.scene);
		Assert.Equal(0, PlayerPrefs.GetInt("Score"));
		Assert.Equal(500, PlayerPrefs.GetInt("HeScore"));
	}

	[Fact]
	public void TheGoalOfTheClearLevelSavesTheScoreAndLoadsGameClear()
	{
		Game.Start("GameMain");
		Game.Run("frames 1");
		// This is set after the first frame has started the scripts and before the game begins, so
		// clearing level 1 ends the game.
		Game.Find<SceneMain>("SceneMain").m_iClearLevel = 1;
		Game.Run("button ゲーム開始", "frames 3");
		Game.Walk(2, 5, 8, 7, 6, -2);
		Game.Run("button 次のレベルへ", "frames 70");
		Assert.Equal("GameClear", Engine.scene);
		Assert.Equal(25, PlayerPrefs.GetInt("Score"));
	}
}

public class TerrainTests
{
	[Fact]
	public void AWallCostsTwoHPSendsTheRabbitBackOnePanelAndShowsItself()
	{
		Game.PlayTo(1);
		Game.Walk(2, 1);
		Assert.Equal(8, Game.HP());
		Assert.Equal(2, Game.At());
		Assert.Equal(new[] { 1 }, Game.Shown());
		Game.Run("frames 1");
		Assert.Equal("Wall", Game.TerrPanel(1).GetComponent<MeshRenderer>().material.name);
		Assert.NotNull(GameObject.Find("Wall(Clone)"));
		Assert.Equal(Player.enMOVETYPE.enACT_DAMAGE, Game.Find<Player>("PlayerMin").m_enActSw);
		Assert.Equal(new[] { 1, 5 }, Game.Panels(enAct_PickPoss));
	}

	// Level 6, seed 1: blow panels at 8 and 12, a wall at 6.
	[Fact]
	public void ABlowPanelCostsThreeHPAndBlowsTheRabbitBackUpToTheEdgeOrAStopPanel()
	{
		Game.PlayTo(6);
		// Each terrain value indexes one letter, so the string reads panels 0 to 24 of the 5 x 5
		// board.
		Assert.Equal("NNNNNNWNBWNNBWNNWBNNNBWNN", string.Concat(Game.Terrain().Select(t => "NW.HTBM"[(int)t])));
		int hp = Game.HP();
		// 8 lies one column right of 3, so the blow sends the rabbit back to 3 in column 0, the
		// edge.
		Game.Walk(4, 3, 8);
		Assert.Equal(3, Game.At());
		Assert.Equal(hp - 3, Game.HP());
		Assert.Contains(8, Game.Shown());
		// The push back from 8 ends at 7, since 6 beyond it is a wall.
		Game.Walk(2, 7, 8);
		Assert.Equal(7, Game.At());
		// 12 is one column right of 7, so the rabbit is blown back past 7 to 2 at the edge; three
		// blows cost 9 HP.
		Game.Walk(12);
		Assert.Equal(2, Game.At());
		Assert.Equal(hp - 9, Game.HP());
	}

	// Level 3, seed 1: an HP-up panel at 6.
	[Fact]
	public void AnHPUpPanelGivesThreeHPOnce()
	{
		Game.PlayTo(3);
		Assert.Equal(enTerr_HPUp, Game.Terrain()[6]);
		// On the 4 x 4 board, 2 to 6 is one column right, and the start's 10 HP plus 3 gives 13.
		Game.Walk(3, 2, 6);
		Assert.Equal(13, Game.HP());
		Assert.Contains(6, Game.Shown());
		Game.Run("frames 200");
		Assert.Equal(enTerr_Normal, Game.TerrPanel(6).m_enTerrSwitch);
		Game.Walk(7);
		Game.Walk(6);
		Assert.Equal(6, Game.At());
		Assert.Equal(13, Game.HP());
	}

	// Level 8, seed 1: a wall at 7, a map panel at 19.
	[Fact]
	public void AMapPanelShowsAllTerrainForThreeSecondsOnce()
	{
		Game.PlayTo(8);
		Assert.Equal(enTerr_Map, Game.Terrain()[19]);
		Game.Walk(5, 4, 3, 2, 1, 7);
		Assert.Equal(new[] { 7 }, Game.Shown());
		Game.Walk(2, 3, 4, 10, 9, 15, 14, 20, 19);
		Assert.Equal(19, Game.At());
		Game.Run("frames 2");
		// 36 is all of the 6 x 6 board. Everything is still shown after 172 frames, and only 7 and
		// 19 after 182, around the 180 frames of three seconds.
		Assert.Equal(36, Game.Shown().Count(n => n >= 0));
		Game.Run("frames 170");
		Assert.Equal(36, Game.Shown().Count(n => n >= 0));
		Game.Run("frames 10");
		Assert.Equal(new[] { 7, 19 }, Game.Shown().Where(n => n >= 0));
		Game.Walk(20);
		Game.Walk(19);
		Game.Run("frames 2");
		Assert.Equal(new[] { 7, 19, 20 }, Game.Shown().Where(n => n >= 0));
	}

	// Seed 6: at level 6 a row's blow panels fail again after each step back to the row before.
	// Board's table: 3 x 3 at level 1, 4 x 4 at 2 and 3, 5 x 5 at 4 to 6, 6 x 6 at 7 and 8, 7 x 7 at 9, 8 x 8 at 10.
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(6)]
	public void EveryLevelLeavesAPathAroundWallsAndBlowPanelsToTheGoal(int seed)
	{
		int[] rows = { 3, 4, 4, 5, 5, 5, 6, 6, 7, 8 };
		Game.PlayTo(1, seed);
		foreach (int row in rows)
		{
			PuzzleBase.enTerrPanel[] terr = Game.Terrain();
			Assert.Equal(row * row, terr.Length);
			// The start's panel row - 1 must be passable, and Route must find a way from it to row
			// * row - row, under the goal.
			Assert.NotEqual(enTerr_Wall, terr[row - 1]);
			Assert.NotEqual(enTerr_Blow, terr[row - 1]);
			Assert.NotNull(Game.Route(terr, row - 1, row * row - row));
			Game.PlayLevel();
			Game.Run("button 次のレベルへ", "frames 3");
		}
		Game.Run("frames 70");
		Assert.Equal("GameClear", Engine.scene);
	}
}
