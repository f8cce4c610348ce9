/*
 * Checks the rewarded ad, cloud save and load, backgrounding, quitting and sound events. Engine
 * fields stand in for platform results: ad outcome, sign-in refusal, quit requests, played sounds
 * and loaded scenes. Extra ToGame and Boot arguments are preference lines written as name, type
 * and value separated by tabs. The cloud test boots two hosts on one temporary folder, so the
 * second device loads what the first one saved.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

// rewarded ad, cloud save and load, quit and background, sound
public class ServiceTests
{
	static readonly string[] Barrels = { "reward_1", "barrels_1", "water_1" };

	// the third game over of the session, where the ad button shows
	static void ThirdDeath()
	{
		// Starts with ch_blue_giant_progress already at 1. Each of the three rounds ends on a
		// barrel, and the ad button must show after the third.
		ToGame(4, Barrels, "ch_blue_giant_progress\tint\t1");
		for (int i = 0; i < 3; i++)
		{
			if (i > 0) Restart(Barrels);
			Do("key w");
			DieOnABarrel();
		}
		Assert.True(Find("adButton"));
	}

	[Fact]
	public void AfterThreeDeathsAFinishedAdGivesGems()
	{
		ThirdDeath();
		int gems = UIS.gemScore;
		Do("click adButton", "frames 60");
		// A finished ad adds between 25 and 50 gems inclusive. The label shows the exact amount,
		// and gem_count is saved at once.
		Assert.InRange(UIS.gemScore - gems, 25, 50);
		Assert.Equal((UIS.gemScore - gems).ToString(), UIS.uiGameOverAdRewardGems.text);
		Assert.Equal(UIS.gemScore, PlayerPrefs.GetInt("gem_count"));
		Assert.False(Find("adButton"));
	}

	[Fact]
	public void ASkippedAdReloadsTheGame()
	{
		ThirdDeath();
		Engine.adResult = ShowResult.Skipped;
		var old = UIS;
		Do("click adButton", "frames 2");
		// A skipped ad replaces UIS with a new instance, so the game is reloaded and not started.
		Assert.NotSame(old, UIS);
		Assert.False(UIS.gameStarted);
	}

	[Fact]
	public void CloudSaveThenLoadMergesIntoAnotherDevice()
	{
		var cloud = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid());
		// Writes the given lines to a fresh temporary file to use as a device's preferences.
		string Prefs(params string[] lines) { var f = Path.GetTempFileName(); File.WriteAllLines(f, lines); return f; }
		Host.Boot(Prefs("gem_count\tint\t300", "high_score\tint\t900", "sheep_unlocked_black\tint\t1", "sheep_color\tstring\tblack",
			"options_sound\tint\t0", "ch_crate_hound_progress\tint\t400", "ch_trooper_progress\tint\t10", "world_unlocked_winter\tint\t1", "world_winter_selected\tint\t1"), cloud);
		Do("click playButton", "frames 60", "click tutorialClose1");
		// The pause makes sure some time has been played before the first save.
		System.Threading.Thread.Sleep(300);
		Do("click pauseButton", "click cloudButton", "click cloudSaveButton");
		Assert.Contains("cloudStatusTXT=Saved!", Do("show"));
		// a second save adds only the time played since the first
		TimeSpan Played() => TimeSpan.Parse(File.ReadAllLines(Path.Combine(cloud, "GESautoSave.meta"))[0]);
		var played = Played();
		Do("click cloudSaveButton");
		// A second save right after the first may add at most 300 ms of played time.
		Assert.InRange(Played() - played, TimeSpan.Zero, TimeSpan.FromMilliseconds(300));

		Host.Boot(Prefs("gem_count\tint\t500", "high_score\tint\t100", "sheep_unlocked_spotty\tint\t1", "ch_trooper_progress\tint\t25"), cloud);
		Do("click playButton", "frames 60", "click tutorialClose1");
		var old = UIS;
		Do("click pauseButton", "click cloudButton", "click cloudLoadButton");
		Assert.True(Until(() => UIS != old && UIS.gameStartFadeInCompleted, 60));
		// The expected merge in numbers: gems are 300 against 500 and give 500, and high score is
		// 900 against 100 and gives 900. Both sheep unlocks are kept, crate hound goes from 400 to
		// 150, and trooper is 10 against 25 and gives 25. Sound, colour and winter selection come
		// from the saved copy.
		Assert.Equal(500, UIS.gemScore);
		Assert.Equal((900, 1, 1), (PlayerPrefs.GetInt("high_score"), PlayerPrefs.GetInt("sheep_unlocked_black"), PlayerPrefs.GetInt("sheep_unlocked_spotty")));
		Assert.Equal((150, 25), (PlayerPrefs.GetInt("ch_crate_hound_progress"), PlayerPrefs.GetInt("ch_trooper_progress")));
		Assert.Equal((0, "black", 1), (PlayerPrefs.GetInt("options_sound"), PlayerPrefs.GetString("sheep_color"), PlayerPrefs.GetInt("world_winter_selected")));
		Assert.Equal("black", UIS.sheep.GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void CloudSaysWhenThereIsNoSaveOrNoSignIn()
	{
		ToGame();
		Do("click pauseButton", "click cloudButton", "click cloudLoadButton");
		Assert.Contains("cloudStatusTXT=No Saves Found.", Do("show"));
		ToGame();
		Engine.refuseSignIn = true;
		Do("click pauseButton", "click cloudButton", "click cloudSaveButton");
		Assert.Contains("cloudStatusTXT=Log-in Failed.", Do("show"));
	}

	[Fact]
	public void BackgroundAndQuitSaveTheGemsAndQuitSignsOut()
	{
		ToGame(1, new[] { "reward_1", "water_1" });
		Do("key w");
		RunTo(26);
		// The gems picked up during the run are not saved yet; backgrounding writes them to
		// gem_count.
		Assert.NotEqual(UIS.gemScore, PlayerPrefs.GetInt("gem_count"));
		Do("background");
		Assert.Equal(UIS.gemScore, PlayerPrefs.GetInt("gem_count"));
		Do("click pauseButton", "click cloudButton", "click cloudSaveButton");
		Assert.True(Social.localUser.authenticated);
		Do("click cloudCloseButton", "click quitButton");
		Assert.True(Engine.quitRequested);
		// Quitting after a cloud sign-in signs the user out.
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void EachEventSoundsAndSoundOffSilencesThem()
	{
		ToGame(1, new[] { "reward_1", "water_1" });
		// After 1600 idle frames, at least one of the wind or birds sounds has played.
		Do("frames 1600");
		Assert.True(Engine.sounds.Contains("wind") || Engine.sounds.Contains("birds"));
		Engine.sounds.Clear();
		Do("key w");
		RunTo(26);
		var heard = Engine.sounds.ToList();
		Assert.Equal(new[] { "jump" }, heard.Take(1));
		Assert.Contains(heard, s => s == "cow" || s == "pig" || s == "goat");
		// The first sound is the jump, and the stretch to z 26 plays five apple sounds.
		Assert.Equal(5, heard.Count(s => s == "apple"));
		Assert.Contains("crate", heard);
		Assert.Contains("gem", heard);

		Engine.sounds.Clear();
		audioManager.AM.playSound("apple");
		audioManager.AM.playSound("apple");
		// Two identical calls in a row record only one sound.
		Assert.Single(Engine.sounds);

		ToGame(1, new[] { "reward_1", "water_1" }, "options_sound\tint\t0");
		Do("key w");
		RunTo(26);
		// With options_sound at 0, the same run records no sounds and source 1 stays silent.
		Assert.Empty(Engine.sounds);
		Assert.False(audioManager.AM.GetComponents<AudioSource>()[1].isPlaying);
	}

	[Fact]
	public void StepsOnTheBridgeRingOut()
	{
		ToGame(1, new[] { "bridge_1", "water_1" });
		Do("key w");
		var bridge = All<bridgeEnter>().Single().transform.position;
		ToLane(LaneOf(bridge.x));
		RunTo(bridge.z + 1);
		Assert.Contains("metalStep", Engine.sounds);
	}
}
