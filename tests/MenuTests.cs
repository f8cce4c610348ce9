/*
 * Tests the end of a run: each plays the Barrels platform list, dies with DieOnABarrel, then
 * checks the game-over, gift and challenge screens, the saved prefs and the scores through Host
 * commands.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// game over and restart, high-score gift, challenges
public class MenuTests
{
	static readonly string[] Barrels = { "reward_1", "barrels_1", "water_1" };

	[Fact]
	public void GameOverShowsTheScoresAndRestartKeepsTheGems()
	{
		ToGame(1, Barrels, "ch_blue_giant_progress\tint\t1");
		Do("key w");
		DieOnABarrel();
		var show = Do("show");
		Assert.Contains("canvases: uiCanvas gameOverCanvas", show);
		Assert.Contains("gameOverScore=" + UIS.score, show);
		// With no stored high score, this run's score is also the high score shown and saved.
		Assert.Contains("gameOverHighScore=" + UIS.score, show);
		Assert.Matches("tipTXT=.+", show);
		Assert.Equal(UIS.score, PlayerPrefs.GetInt("high_score"));
		int gems = UIS.gemScore;
		Assert.Equal(gems, PlayerPrefs.GetInt("gem_count"));
		Assert.True(gems > 200);

		Do("click restartButton");
		Assert.True(UIS.gameRestartLoadingBar.gameObject.activeSelf);
		// Restart shows the loading bar at once; within 120 frames the new run is waiting, faded
		// in, with score 0.
		Assert.True(Until(() => !UIS.gameStarted && UIS.gameStartFadeInCompleted && UIS.score == 0, 120));
		Assert.Equal(gems, UIS.gemScore);
		Assert.Equal(0, UIS.score);
	}

	[Fact]
	public void BeatingTheHighScoreOpensTheGiftThenTheChallengeThenGameOver()
	{
		ToGame(1, Barrels, "high_score\tint\t100", "ch_crate_hound_progress\tint\t149");
		var crateHound = challengeManager.CM.crateHound;
		Assert.Equal(149f, crateHound.transform.Find("progressSlider").GetComponent<Slider>().value);
		Assert.False(crateHound.transform.Find("checkBG").Find("check").gameObject.activeSelf);
		Do("key w");
		// Running to z 17 first lets the score pass the stored high score of 100, so the gift
		// screen comes before game over.
		RunTo(17);
		DieOnABarrel();
		var show = Do("show");
		Assert.Contains("canvases: giftCanvas", show);
		Assert.Contains("openGiftIntro", show);
		Assert.Equal(1, PlayerPrefs.GetInt("ch_high_score_champ_progress"));
		// Crate hound goes from 149 to 150 in this one run; its check mark only shows after the
		// restart below.
		Assert.Equal(150, PlayerPrefs.GetInt("ch_crate_hound_progress"));

		int apples = UIS.appleScore, gems = UIS.gemScore;
		Do("click giftOpenButton");
		var title = Find("giftTitle").GetComponent<Text>().text;
		Assert.EndsWith("Apples!", title);
		Assert.InRange(UIS.appleScore - apples, 500, 1000);
		var turned = Find("giftCrate").transform.rotation;
		Do("frames 10");
		Assert.Equal(turned, Find("giftCrate").transform.rotation);
		Do("click giftContinueButton");
		Assert.Equal(new[] { "blueGiant", "crateHound" }, challengeManager.CM.challengesUnlockedQ);
		Assert.Contains("panels: blueGiantPanel", Do("show"));
		Do("click blueGiantClose");
		Assert.Contains("panels: crateHoundPanel", Do("show"));
		Do("click crateHoundClose");
		Assert.True(UIS.uiGameOverCanvas.enabled);
		Do("frames 200");
		// Integer division: 750 apples and 3 gems this game would show 750 / 50 + 3 = 18.
		Assert.Equal(UIS.appleScore / 50 + UIS.gemCount, int.Parse(UIS.uiGameOverGemCount.text));

		Do("click restartButton", "frames 30");
		Assert.True(challengeManager.CM.crateHound.transform.Find("checkBG").Find("check").gameObject.activeSelf);
		Assert.True(challengeManager.CM.weaverSheep.GetComponent<classSheep>().costLine.activeSelf);
		Do("click unlocksButton", "click unlockSheepButton", "click sheep_weaver");
		Assert.Contains("modalConfirmPanel", Do("show"));
	}

	[Fact]
	public void ChallengeProgressIsCappedAtItsGoal()
	{
		ToGame(1, Barrels, "ch_screaming_eagle_progress\tint\t40", "ch_trooper_progress\tint\t29");
		// Stored progress above the goal comes back capped: 40 reads 15 straight after boot,
		// before any run.
		Assert.Equal(15, PlayerPrefs.GetInt("ch_screaming_eagle_progress"));
		Assert.True(challengeManager.CM.sugarRushWorld.GetComponent<classWorld>().challengeUnlocked);
		Do("key w");
		DieOnABarrel();
		Assert.Equal(30, PlayerPrefs.GetInt("ch_trooper_progress"));
		Assert.Equal(15, PlayerPrefs.GetInt("ch_screaming_eagle_progress"));
		// Trooper reaches its 30 on this death and is queued; screaming eagle, already at its cap,
		// is not queued again.
		Assert.Contains("trooper", challengeManager.CM.challengesUnlockedQ);
		Assert.DoesNotContain("screamingEagle", challengeManager.CM.challengesUnlockedQ);
	}
}
