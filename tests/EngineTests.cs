/*
 * Runs the fade and shadow scripts inside loaded scenes and checks their timing and tracking.
 */
using UnityEngine;
using Xunit;

public class FadeManagerTests
{
	[Fact]
	public void LoadsTheSceneOnlyOnceItsSecondsHavePassed()
	{
		Game.Start("GameOver");
		Game.Run("frames 1");
		FadeManager.Instance.LoadLevel("GameTitle", 0.5f);
		// Alpha gains (1/60) / 0.5 = 1/30 a frame, so 29 frames reach about 0.97, still under 1.
		Game.Run("frames 29");
		Assert.Equal("GameOver", Engine.scene);
		Assert.Contains(Engine.gui, s => s.StartsWith("texture RGBA(0.00, 0.00, 0.00, 0.9"));
		Game.Run("frames 2");
		Assert.Equal("GameTitle", Engine.scene);
	}
}

public class ShadowTests
{
	[Fact]
	public void FollowsItsTerrainObjectAndGoesWhenItGoes()
	{
		Game.Start("GameTitle");
		GameObject terr = new GameObject("Wall");
		Shadow shadow = new GameObject("Shadow").AddComponent<Shadow>();
		shadow.m_gParent = terr;
		terr.transform.position = new Vector3(1f, 2f, -0.5f);
		Game.Run("frames 1");
		Assert.Equal(new Vector3(1f, 2f, 0f), shadow.transform.position);
		Object.Destroy(terr);
		// One frame lets the wall go, and one lets Shadow see its parent null and destroy itself.
		Game.Run("frames 2");
		Assert.True(shadow == null);
		Assert.Null(GameObject.Find("Shadow"));
	}
}
