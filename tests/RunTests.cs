/*
 * Checks the tutorial, lane changes, jumps, slides and swipe input through the Play helpers. Each
 * test either boots from the title screen or starts a game directly, then sends keys, clicks,
 * swipes or raw touches and checks Sheep, UIS and the animator flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// tutorial, running and controls
public class RunTests
{
	[Fact]
	public void TutorialPanelsSwitchAndClosingLetsTheRunStart()
	{
		Boot();
		Do("click playButton", "frames 60");
		Assert.Contains("panels: tutorialPanel1", Do("show"));
		// Clicks tutorialNext1 to tutorialNext4. Each click must show the next panel, and the
		// trailing newline stops a longer panel name from matching.
		for (int i = 1; i < 5; i++)
		{
			Do("click tutorialNext" + i);
			Assert.Contains("panels: tutorialPanel" + (i + 1) + "\n", Do("show"));
		}
		Do("key w");
		// While the tutorial is open, w does not start the run. It starts only after
		// tutorialClose5.
		Assert.False(UIS.gameStarted);
		Do("click tutorialClose5", "key w");
		Assert.True(UIS.gameStarted);
		Assert.Contains("options_tutorial=0", Do("prefs"));
	}

	static readonly string[] Plain = { "reward_1", "water_1" };

	[Fact]
	public void KeysChangeLanesWithinTheRoadJumpTwiceAndSlide()
	{
		ToGame(1, Plain);
		Do("key w");
		Assert.True(UIS.gameStarted);
		// Three presses from the starting lane still end in lane 1 at x -1.5, so lanes are clamped
		// to the road.
		Do("key a", "frames 20", "key a", "frames 20", "key a", "frames 20");
		Assert.Equal(1, Sheep.currentLane);
		Assert.Equal(-1.5f, Sheep.transform.position.x);
		Do("key d", "frames 20", "key d", "frames 20", "key d", "frames 20");
		Assert.Equal(3, Sheep.currentLane);
		Assert.Equal(1.5f, Sheep.transform.position.x);

		// The 30 frames let the last lane change finish before the jump.
		Do("frames 30", "key w", "frames 5");
		Assert.True(Sheep.isJumping);
		float firstHeight = Sheep.transform.position.y;
		Do("key w", "frames 5");
		Assert.True(Sheep.anim.GetBool("doubleJumping"));
		Assert.True(Until(() => !Sheep.isJumping, 120));
		Assert.True(firstHeight > 1f);

		Do("key s");
		Assert.True(Sheep.anim.GetBool("sliding"));
		Do("frames 40");
		Assert.False(Sheep.anim.GetBool("sliding"));

		// The score is the sheep's z, rounded, times 5. For example, z 40.4 rounds to 40 and gives
		// 200.
		Assert.Equal((int)Mathf.Round(Sheep.sheepPOS.z) * 5, UIS.score);
		// The camera must stay between 6 units behind the sheep and 0.5 units ahead of it.
		Assert.InRange(Camera.main.transform.position.z, Sheep.transform.position.z - 6, Sheep.transform.position.z + 0.5f);
	}

	[Fact]
	public void WCutsASlideShort()
	{
		ToGame(1, Plain);
		Do("key w", "frames 40", "key s", "frames 5");
		Assert.True(Sheep.anim.GetBool("sliding"));
		Do("key w");
		Assert.False(Sheep.anim.GetBool("sliding"));
		Assert.True(Sheep.isJumping);
	}

	[Fact]
	public void SwipesSteerAndAShortOneCountsAsUp()
	{
		ToGame(1, Plain);
		Do("swipe up");
		Assert.True(UIS.gameStarted);
		Do("frames 40", "swipe left", "frames 20");
		Assert.Equal(1, Sheep.currentLane);
		// a finger that goes on moving after its swipe up jumps once
		Engine.Touches(new Touch(TouchPhase.Began, new Vector2(500, 500)));
		foreach (var y in new[] { 540, 580, 620 }) Engine.Touches(new Touch(TouchPhase.Moved, new Vector2(500, y)));
		Engine.Touches(new Touch(TouchPhase.Ended, new Vector2(500, 620)));
		Do("frames 5");
		Assert.True(Sheep.isJumping);
		Assert.False(Sheep.anim.GetBool("doubleJumping"));
		Do("frames 60");
		Do("click pauseButton", "click optionsButton", "set swipeSensitivitySlider 150", "click optionsCloseButton", "click resumeButton", "frames 200");
		// The slider value reaches Sheep.minSwipeDist only through the options panel and the
		// resume.
		Assert.Equal(150f, Sheep.minSwipeDist);
		Do("swipe right");
		// With the threshold at 150, a right swipe leaves the lane at 1 and makes the sheep jump
		// instead.
		Assert.Equal(1, Sheep.currentLane);
		Assert.True(Sheep.isJumping);
	}
}
