/*
 * Drives the game harness through the opening and splash scenes in simulated time, checking the
 * logo fades, the hand-off between scenes, and the splash logo's motion and animation cycle, then
 * checks the Shuffle list extension.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Throws if the named logo no longer exists, so call it only before the splash scene replaces
	/// the opening scene.
	/// </summary>
	static float Alpha(string logo) { return Game.Find(logo).GetComponent<tk2dSprite>().color.a; }

	[Fact]
	public void OpeningFadesBothLogosThenLoadsTheSplash()
	{
		using (var game = new Game())
		{
			Assert.Equal("RCOpening", Application.loadedLevelName);
			// Run times add up: Logo1 is partly faded in at 0.1 s, both logos are opaque at 1.1 s,
			// Logo2 is fading out at 2.6 s, and the splash scene has loaded by 3.2 s.
			game.Run(0.1f);
			Assert.InRange(Alpha("Logo1"), 0.01f, 0.2f);
			game.Run(1f);
			Assert.Equal(1f, Alpha("Logo1"));
			Assert.Equal(1f, Alpha("Logo2"));
			game.Run(1.5f);
			Assert.InRange(Alpha("Logo2"), 0.1f, 0.9f);
			game.Run(0.6f);
			Assert.Equal("RCSplashScreen", Application.loadedLevelName);
			game.Run(0.1f);
			Assert.Null(Game.Find("Logo1"));
			Assert.NotNull(Game.The<LogoAnimationController>());
			Assert.Contains("LoadLevel RCSplashScreen", game.Log);
		}
	}

	[Fact]
	public void SplashLogoBobsAndReplaysItsAnimations()
	{
		using (var game = new Game("RCSplashScreen"))
		{
			var logo = Game.The<LogoAnimationController>();
			// Cumulative checkpoints at 0.74, 1.54, 2.04, 3.04 and 3.54 s catch the logo rising
			// while the title and neon objects take turns being active.
			game.Run(0.74f);
			Assert.InRange(logo.transform.position.y, -90f, -87f);
			Assert.NotNull(logo.StarAnimation.CurrentClip);
			Assert.False(logo.TitleGO.activeSelf);
			game.Run(0.8f);
			Assert.InRange(logo.transform.position.y, -10f, 0f);
			Assert.True(logo.TitleGO.activeSelf);
			Assert.True(logo.TitleAnimation.Playing);
			Assert.False(logo.NeonAnimation.activeSelf);
			game.Run(0.5f);
			Assert.False(logo.TitleGO.activeSelf);
			Assert.True(logo.NeonAnimation.activeSelf);
			game.Run(1f);
			Assert.False(logo.NeonAnimation.activeSelf);
			Assert.False(logo.TitleGO.activeSelf);
			game.Run(0.5f);
			Assert.True(logo.TitleGO.activeSelf);
		}
	}

	[Fact]
	public void ShufflePermutesInPlaceAndKeepsItems()
	{
		using (new Game())
		{
			var list = Enumerable.Range(0, 20).ToList();
			list.Shuffle();
			Assert.NotEqual(Enumerable.Range(0, 20), list);
			// Sorting back to 0..19 proves that no item was lost or duplicated, and the one-item
			// list must come out unchanged.
			Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(x => x));
			var one = new List<int> { 7 };
			one.Shuffle();
			Assert.Equal(new[] { 7 }, one);
		}
	}
}
