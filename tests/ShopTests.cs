/*
 * Checks the unlocks shop, pause, resume and options. Purchases are made through clicks, and the
 * test follows gemScore after each confirmed buy. Each check reads PlayerPrefs, the show text,
 * check marks and the UV offsets of the pick-up meshes. The pause test also tracks the sheep's z,
 * the animator and sound source 1 through a pause and the countdown that follows resume.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// unlocks, pause, resume and options
public class ShopTests
{
	/// <summary>
	/// Reads the x of the first UV of a part's mesh, which changes with the chosen colour.
	/// </summary>
	static float Offset(GameObject part) => part.GetComponent<MeshFilter>().sharedMesh.uv[0].x;

	[Fact]
	public void BuyingAsksThenTakesTheGemsSavesAndSelects()
	{
		// Null sections start a game with 1000 gems.
		ToGame(1, null, "gem_count\tint\t1000");
		Do("click unlocksButton");
		Assert.True(UIS.gamePaused);
		Do("click unlockSheepButton");
		Assert.Contains("unlockGemCountTXT=1000", Do("show"));
		Do("click sheep_slydog", "click noButton");
		// Answering no on the slydog confirmation leaves the gems untouched.
		Assert.Equal(1000, UIS.gemScore);
		Do("click sheep_black");
		Assert.Contains("modalConfirmPanel", Do("show"));
		Do("click yesButton");
		Assert.Equal(900, UIS.gemScore);
		var shown = Do("show");
		Assert.Contains("unlocked", shown);
		Assert.DoesNotContain("sheep_black_cost", shown);
		// The bought sheep no longer shows a cost, but slydog still shows 100.
		Assert.Contains("sheep_slydog_cost=100", shown);
		Assert.Equal(1, PlayerPrefs.GetInt("sheep_unlocked_black"));
		Assert.Equal(900, PlayerPrefs.GetInt("gem_count"));
		Assert.Equal("black", UIS.sheep.GetComponent<Renderer>().material.name);
		Assert.True(Find("blackCheck"));
		Assert.False(Find("whiteCheck"));
		Do("click sheep_white");
		Assert.Equal("white", PlayerPrefs.GetString("sheep_color"));
		Do("click sheepBackButton");

		Do("click unlockWheelsButton", "click wheels_red", "click yesButton", "click wheelsBackButton");
		Do("click unlockToobsButton", "click toob_pink", "click yesButton", "click toobBackButton");
		Do("click unlockUmbrellasButton", "click umbrella_blue", "click yesButton", "click umbrellaBackButton");
		Assert.Equal(("red", "pink", "blue"), (PlayerPrefs.GetString("selected_wheels"), PlayerPrefs.GetString("selected_toob"), PlayerPrefs.GetString("selected_umbrella")));
		Assert.Equal((0.125f, 0.0625f, 0.125f), (Offset(UIS.wheelbarrow), Offset(UIS.innertube), Offset(UIS.umbrella)));
		// Wheels, innertube and umbrella together bring the gems from 900 down to 750, a total of
		// 150.
		Assert.Equal(750, UIS.gemScore);

		Do("click unlockHatsButton", "click hat_tallboy", "click yesButton", "click hat_random", "click yesButton");
		// Two hat purchases take the gems from 750 down to 375.
		Assert.Equal(375, UIS.gemScore);
		Assert.Equal("random", PlayerPrefs.GetString("selected_hat"));
		// With the random hat chosen, exactly one owned hat is active: flatty or tallboy.
		Assert.Contains(Sheep.sheepHats.Single(h => h.activeSelf).name, new[] { "flatty", "tallboy" });
		Do("click hatBackButton");

		Do("click unlockWorldsButton", "click world_winter", "click yesButton");
		Assert.Equal(1, PlayerPrefs.GetInt("world_winter_selected"));
		Do("click world_summer", "click world_fall", "click world_winter");
		// After clicking summer, fall and winter, only winter is left selected.
		Assert.Equal((0, 0, 1), (PlayerPrefs.GetInt("world_summer_selected"), PlayerPrefs.GetInt("world_fall_selected"), PlayerPrefs.GetInt("world_winter_selected")));
		Assert.True(Find("winterCheck"));
		Do("click worldBackButton", "click unlockCloseButton");
		Assert.False(UIS.gamePaused);
	}

	[Fact]
	public void TooFewGemsOpensNothing()
	{
		ToGame(1, null, "gem_count\tint\t40");
		Do("click unlocksButton", "click unlockWheelsButton", "click wheels_purple");
		// Forty gems are not enough for the purple wheels: no confirmation opens and nothing
		// changes.
		Assert.DoesNotContain("modalConfirmPanel", Do("show"));
		Assert.Equal(0, PlayerPrefs.GetInt("wheels_unlocked_purple"));
		Assert.Equal(40, UIS.gemScore);
	}

	[Fact]
	public void PauseStopsTheRunOptionsSaveAndResumeCountsDown()
	{
		ToGame(1, new[] { "reward_1", "water_1" });
		Do("key w", "frames 60");
		Do("click pauseButton");
		Assert.True(UIS.gamePaused);
		Assert.False(Sheep.anim.enabled);
		Assert.False(audioManager.AM.GetComponents<AudioSource>()[1].isPlaying);
		// Pausing saves the current gems and stops the run: z does not change over 30 frames.
		Assert.Equal(UIS.gemScore, PlayerPrefs.GetInt("gem_count"));
		float z = Sheep.transform.position.z;
		Do("frames 30");
		Assert.Equal(z, Sheep.transform.position.z);
		Assert.Contains("panels: pausePanel", Do("show"));

		Do("click optionsButton", "click soundToggle", "click tutorialToggle", "set swipeSensitivitySlider 60", "click optionsCloseButton");
		Assert.Equal((0, 1, 60f), (PlayerPrefs.GetInt("options_sound"), PlayerPrefs.GetInt("options_tutorial"), PlayerPrefs.GetFloat("options_swipe_sense")));
		Assert.Equal(60f, Sheep.minSwipeDist);

		Do("click resumeButton");
		Assert.Contains("unpauseCanvas", Do("show"));
		Do("frames 120");
		Assert.True(UIS.gamePaused);
		Do("frames 80");
		// After resume, the game is still paused 120 frames later but running by frame 200.
		Assert.False(UIS.gamePaused);
		Assert.True(Sheep.anim.enabled);
		Do("frames 10");
		Assert.True(Sheep.transform.position.z > z);
		// Sound source 1 stays stopped after resume, because sound was turned off in the options.
		Assert.False(audioManager.AM.GetComponents<AudioSource>()[1].isPlaying);
	}
}
