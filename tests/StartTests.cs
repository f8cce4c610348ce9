/*
 * Checks the title and loading screen and the first-run game setup, including default preferences
 * and the season chosen from the selected worlds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// loading screen, game start
public class StartTests
{
	[Fact]
	public void LoadingScreenPlaysMusicThenLoadsTheGame()
	{
		Boot();
		// One of the two title tracks is playing.
		Assert.Matches("sounds: title_[12]", Do("show"));
		var bar = Find("loadingBar");
		Assert.Null(bar);
		Do("click playButton");
		Assert.False(Find("playButton"));
		// The loading bar appears only after play is clicked and must reach 1 within 10 frames.
		Assert.True(Until(() => Find("loadingBar") && Find("loadingBar").GetComponent<Slider>().value == 1f, 10));
		Assert.True(Until(() => Engine.loadedScenes.Contains("game"), 40));
		Assert.DoesNotContain("start", Engine.loadedScenes);
	}

	[Fact]
	public void SoundOffKeepsTheLoadingScreenQuiet()
	{
		Boot(1, "options_sound\tint\t0");
		// A show text ending in "sounds: " means nothing is playing.
		Assert.EndsWith("sounds: ", Do("show"));
	}

	[Fact]
	public void FirstRunWritesDefaultsAndStartsTheWorld()
	{
		ToGame();
		var prefs = Do("prefs");
		foreach (var p in new[] { "gem_count=200", "sheep_color=white", "selected_hat=flatty", "selected_wheels=yellow", "selected_toob=orange",
			"selected_umbrella=green", "world_summer_selected=1", "world_fall_selected=1", "options_tutorial=0" })
			Assert.Contains(p, prefs);
		var show = Do("show");
		// The back-reference makes the atlas and platform names match the drawn season.
		Assert.Matches(@"season (summer|fall): atlas atlas_\1 platform platform_\1 apples apple_red", show);
		Assert.Equal(4, Engine.loadedScenes.Count());
		Assert.True(UIS.gameStartFadeInCompleted);
		Assert.Contains("sheep (white)", show);
		// The second line of show no longer lists fadeInCanvas once the start fade has finished.
		Assert.DoesNotContain("fadeInCanvas", show.Split('\n')[1]);
	}

	[Fact]
	public void SeasonIsDrawnFromTheSelectedWorldsOnly()
	{
		ToGame(3, null, "world_unlocked_summer\tint\t1", "world_summer_selected\tint\t0", "world_fall_selected\tint\t0",
			"world_unlocked_winter\tint\t1", "world_winter_selected\tint\t1");
		Assert.Equal("winter", UIS.season);
		Assert.Equal("atlas_winter", coloringManager.CM.atlasMat.mainTexture.name);

		// With every world deselected, summer is chosen and its selection is written back as 1.
		ToGame(3, null, "world_unlocked_summer\tint\t1", "world_summer_selected\tint\t0", "world_fall_selected\tint\t0");
		Assert.Equal("summer", UIS.season);
		Assert.Equal(1, PlayerPrefs.GetInt("world_summer_selected"));
	}
}
