/*
 * Runs the end and title scenes and the rabbit's animations. It checks what GameOver and GameClear
 * show with and without saved scores, how long their buttons take to load the next scene, the
 * title button's log line, and when the rabbit's damage, happy and idle states begin and end.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
	[Fact]
	public void PlaysTheJingleShowsNoScoreUnsetAndTheRabbitIsHurt()
	{
		Game.Start("GameOver");
		// Game.Start cleared PlayerPrefs, so no Score or HeScore exists and no score labels show.
		string output = Game.Run("frames 2");
		Assert.Contains("sound Jingle_GameOver", output);
		Assert.DoesNotContain("label スコア", Engine.gui);
		Assert.DoesNotContain("label ハイスコア", Engine.gui);
		Assert.Equal(Player.enMOVETYPE.enACT_DAMAGE, Game.Find<Player>("Player").m_enActSw);
		Assert.Equal("RabbitDamage", Game.Find<MeshRenderer>("Body").material.name);
	}

	[Fact]
	public void ShowsScoreAndHighScoreAndRetryLoadsGameMainAfterTheFade()
	{
		Game.Start("GameOver");
		// The scores are saved after Game.Start's clear, then the scene is loaded again so it
		// reads them.
		PlayerPrefs.SetInt("Score", 42);
		PlayerPrefs.SetInt("HeScore", 99);
		Program.Start("GameOver");
		Game.Run("frames 2");
		Assert.Contains("label 42", Engine.gui);
		Assert.Contains("label 99", Engine.gui);
		Game.Run("button もう一度", "frames 55");
		Assert.Equal("GameOver", Engine.scene);
		Game.Run("frames 10");
		Assert.Equal("GameMain", Engine.scene);
	}

	[Fact]
	public void TitleButtonLoadsGameTitle()
	{
		Game.Start("GameOver");
		Game.Run("frames 2", "button タイトルへ", "frames 125");
		Assert.Equal("GameTitle", Engine.scene);
	}
}

public class GameClearTests
{
	[Fact]
	public void ShowsTheScoresAndTheRabbitIsHappyAfter150Frames()
	{
		Game.Start("GameClear");
		PlayerPrefs.SetInt("Score", 120);
		PlayerPrefs.SetInt("HeScore", 120);
		Program.Start("GameClear");
		Game.Run("frames 140");
		Assert.Contains("label 120", Engine.gui);
		Assert.Contains("label ハイスコア", Engine.gui);
		Player rabbit = Game.Find<Player>("Player");
		Assert.Equal(Player.enMOVETYPE.enACT_DEFAULT, rabbit.m_enActSw);
		Game.Run("frames 15");
		Assert.Equal(Player.enMOVETYPE.enACT_HAPPY, rabbit.m_enActSw);
	}

	[Fact]
	public void ButtonsLoadGameMainAndGameTitleAfterTheFade()
	{
		Game.Start("GameClear");
		Game.Run("frames 2", "button もう一度", "frames 65");
		Assert.Equal("GameMain", Engine.scene);
		// The scene is started fresh, since the first button already left GameClear.
		Game.Start("GameClear");
		Game.Run("frames 2", "button タイトルへ", "frames 125");
		Assert.Equal("GameTitle", Engine.scene);
	}
}

public class GameTitleTests
{
	[Fact]
	public void ButtonLogsItsClick()
	{
		Game.Start("GameTitle");
		Game.Run("frames 1");
		// send calls OnClick on each component of Button; Debug.Log writes to standard error,
		// which Run captures along with standard output.
		Assert.Contains("Button click!", Game.Run("send Button OnClick"));
	}
}

public class RabbitTests
{
	[Fact]
	public void DamageEndsBackInTheDefaultAnimation()
	{
		Game.Start("GameOver");
		Game.Run("frames 2");
		Player rabbit = Game.Find<Player>("Player");
		Assert.Equal(Player.enMOVETYPE.enACT_DAMAGE, rabbit.m_enActSw);
		// 300 frames, five seconds, are enough for the damage state to end.
		Game.Run("frames 300");
		Assert.Equal(Player.enMOVETYPE.enACT_DEFAULT, rabbit.m_enActSw);
	}

	[Fact]
	public void HappyEndsWithTheClearFlag()
	{
		Game.Start("GameClear");
		Game.Run("frames 152");
		Player rabbit = Game.Find<Player>("Player");
		Assert.Equal(Player.enMOVETYPE.enACT_HAPPY, rabbit.m_enActSw);
		Assert.False(rabbit.m_bClearFlg);
		Game.Run("frames 600");
		Assert.Equal(Player.enMOVETYPE.enACT_DEFAULT, rabbit.m_enActSw);
		Assert.True(rabbit.m_bClearFlg);
		Assert.Equal("RabbitHappy", Game.Find<MeshRenderer>("Body").material.name);

		// On a flying floor the hops go along -z and land back on the floor, three of them as on the ground.
		Game.Start("GameClear");
		Game.Run("frames 2");
		rabbit = Game.Find<Player>("Player");
		rabbit.m_bTerrPanel = true;
		Vector3 start = rabbit.transform.position = new Vector3(1f, 1f, 0f);
		Game.Run("frames 750");
		Assert.True(rabbit.m_bClearFlg);
		// Assert.Equal goes through Vector3.Equals, which in the stub allows 1e-5, so the landing
		// need not be exact.
		Assert.Equal(start, rabbit.transform.position);
	}

	[Fact]
	public void DefaultIdleLooksAroundAndReturnsToItsPose()
	{
		Game.Start("GameMain");
		MeshRenderer body = Game.Find<MeshRenderer>("Body");
		string seen = "", last = "";
		// 2400 frames are 40 seconds; seen records each change of the body's material name.
		for (int i = 0; i < 2400; i++)
		{
			Game.Run("frames 1");
			if (body.material.name != last)
				seen += (last = body.material.name) + " ";
		}
		Assert.Equal("Rabbit RabbitLook Rabbit ", seen);
	}
}
