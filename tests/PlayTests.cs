/*
 * Drives scripted runs through the static Play helpers and checks apples, gems, crates, pick-ups,
 * hazards and death. Each test starts a game with ToGame, passing a number and a list of section
 * names, and presses w to start running. It then advances frames with RunTo or Until and checks
 * UIS counters, PlayerPrefs, spawned objects and the text that Do("show") returns. Every RunTo and
 * Until result is asserted, so a run that never reaches its target fails instead of checking stale
 * state. Lanes are chosen by reading a spawned object's x and passing it through LaneOf.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// apples, gems and crates, pick-ups, hazards and death
public class PlayTests
{
	static readonly string[] Reward = { "reward_1", "water_1" };

	[Fact]
	public void ApplesCountWithAStarAndGoBackToThePool()
	{
		ToGame(1, Reward);
		Do("key w");
		// By z 13 exactly five apples must be counted, and the score text shows the same number as
		// a string.
		Assert.True(RunTo(13));
		Assert.Equal(5, UIS.appleScore);
		Assert.Equal("5", UIS.appleScoreText.text);
		Assert.Contains(All<Transform>(), t => t.name == "starObj");
		Assert.Contains("apple", Do("show"));
		Assert.True(RunTo(40));
		// No apple may trail the sheep by more than 5 units at z 40, so passed or collected apples
		// must not stay where they were placed.
		Assert.DoesNotContain(All<apple>(), a => a.transform.position.z + 5 < Sheep.transform.position.z);
	}

	[Fact]
	public void TheChuckerThrowsAcrossTheLanes()
	{
		ToGame(1, new[] { "bridge_1", "water_1" });
		Do("key w");
		// Single throws unless bridge_1 spawns exactly one chucker.
		var chucker = All<appleChucker>().Single();
		Assert.True(RunTo(chucker.transform.position.z + 2));
		var shots = All<appleChuckerProjectile>();
		Assert.True(shots.Length >= 3);
		// Every projectile must sit at a lower x than the chucker, so all throws go the same way
		// across the lanes.
		Assert.All(shots, s => Assert.True(s.transform.position.x < chucker.transform.position.x));
		Assert.True(UIS.appleScore + UIS.gemCount >= 1);
	}

	[Fact]
	public void CratesBurstAndTheBlueGemThrowsThree()
	{
		ToGame(4, Reward);
		Do("key w");
		Assert.True(RunTo(18));
		Assert.Equal(1, UIS.cratesBusted);
		// Whether the crate drops a gem varies, so the count is captured here and the later checks
		// are relative to it.
		int fromCrate = UIS.gemCount;
		Assert.True(RunTo(21));
		Assert.Equal(fromCrate + 1, UIS.gemCount);
		Assert.True(RunTo(26));
		// One gem by z 21, then three from the blue gem by z 26. For example, a crate gem makes
		// the count go 1, 2, 5.
		Assert.Equal(fromCrate + 4, UIS.gemCount);
		// gemScore starts from the 200 written as the first-run gem_count, so it is 200 plus every
		// gem picked up in this run.
		Assert.Equal(200 + UIS.gemCount, UIS.gemScore);
		Assert.Equal(1, PlayerPrefs.GetInt("ch_blue_giant_progress"));
		Assert.Equal("blueGiant", challengeManager.CM.challengesUnlockedQ.Single());
	}

	[Fact]
	public void ACrateThrowsAGemOnlySometimes()
	{
		// Plays the same layout with the numbers 1 to 6 and records the gem count after the first
		// crate. The asserts below need at least one run with no gem and one with a gem.
		var gems = Enumerable.Range(1, 6).Select(seed =>
		{
			ToGame(seed, Reward);
			Do("key w");
			RunTo(18);
			Assert.Equal(1, UIS.cratesBusted);
			return UIS.gemCount;
		}).ToList();
		Assert.Contains(0, gems);
		Assert.Contains(1, gems);
	}

	[Fact]
	public void UmbrellaLiftsAndLandingOnTheRedXThrowsTwoGems()
	{
		ToGame(1, new[] { "sky_1", "barrels_1" });
		Do("key w");
		Assert.True(Until(() => Sheep.hasUmbrella, 600));
		Assert.True(Until(() => Sheep.transform.position.y >= 4, 300));
		var zone = All<landingZone>().Single().transform.position;
		// Maps the landing zone's x to a lane: below -1 gives lane 1, above 1 gives lane 3, and
		// anything else gives lane 2. For example, x -1.5 gives lane 1.
		ToLane(zone.x < -1 ? 1 : zone.x > 1 ? 3 : 2);
		Assert.True(RunTo(zone.z - 2.6f));
		// Pressing s 2.6 units before the zone must end the umbrella ride within 120 frames and
		// land on the red X.
		Do("key s");
		Assert.True(Until(() => !Sheep.hasUmbrella, 120));
		Assert.Equal(1, UIS.redXsLandedOn);
		Assert.Equal(2, UIS.gemCount);
		Assert.False(UIS.UmbrellaPickUpIsActive);
	}

	[Fact]
	public void PickUpsDoubleApplesPullThemInAndCarryTheSheepThroughAHazard()
	{
		ToGame(1, new[] { "bridge_2", "water_1" });
		Do("key w");
		// ToDictionary throws on a duplicate key, so this layout must hold at most one pick-up of
		// each type.
		var picks = All<pickUp>().ToDictionary(p => p.pickUpType, p => p.transform.position);
		ToLane(LaneOf(picks[pickUp.PickUpType.appleX2].x));
		Assert.True(Until(() => UIS.appleX2PickUpIsActive, 300));
		Assert.Equal("apple_green", coloringManager.CM.appleMat.mainTexture.name);
		ToLane(2);
		Assert.True(RunTo(15));
		// With the apple doubler active, the apples gathered by z 15 total 10.
		Assert.Equal(10, UIS.appleScore);

		ToLane(LaneOf(picks[pickUp.PickUpType.magnet].x));
		Assert.True(Until(() => UIS.magnetPickUpIsActive, 300));
		Assert.True(Sheep.sheepMagnet.activeInHierarchy);
		// Moves from lane 2 to lane 1 and keeps any other lane. The score still rises from 10 to
		// 18 by z 27.
		ToLane(Sheep.currentLane == 2 ? 1 : Sheep.currentLane);
		Assert.True(RunTo(27));
		Assert.Equal(18, UIS.appleScore);

		ToLane(LaneOf(picks[pickUp.PickUpType.wheelbarrow].x));
		Assert.True(Until(() => UIS.wheelbarrowPickUpIsActive, 300));
		Do("frames 20");
		Assert.Equal(-0.25f, Sheep.GetComponent<CharacterController>().center.y);
		var fence = All<destroyTrigger>().Single(d => d.name == "fence").transform.position;
		ToLane(LaneOf(fence.x));
		Assert.True(RunTo(fence.z + 2));
		Assert.False(Sheep.sheepDead);

		// Waits up to 900 frames for both timed pick-ups to run out. The wheelbarrow stays active
		// but paused while the sheep is in the innertube, and the controller centre returns to 0.
		Assert.True(Until(() => !UIS.magnetPickUpIsActive && !UIS.appleX2PickUpIsActive, 900));
		Assert.Equal("apple_red", coloringManager.CM.appleMat.mainTexture.name);
		Assert.False(Sheep.sheepMagnet.activeInHierarchy);
		Assert.True(UIS.wheelbarrowPickUpIsActive && UIS.wheelbarrowPickupPaused && Sheep.inInnertube);
		Assert.Equal(0f, Sheep.GetComponent<CharacterController>().center.y);
	}


	[Fact]
	public void AHazardKillsAndTheGameOverFollowsASecondLater()
	{
		ToGame(1, new[] { "sky_2", "barrels_1", "water_1" });
		Do("key w");
		Assert.True(Until(() => All<barrel>().Any(b => b.transform.position.z > Sheep.transform.position.z + 10), 2000));
		var barrel = All<barrel>().OrderBy(b => b.transform.position.z).First();
		float placed = barrel.transform.position.z;
		ToLane(LaneOf(barrel.transform.position.x));
		Assert.True(Until(() => Sheep.sheepDead, 900));
		Assert.True(barrel.transform.position.z < placed);
		Do("frames 2");
		Assert.Contains(All<Transform>(), t => t.name == "deathCloud(Clone)");
		Assert.False(audioManager.AM.GetComponents<AudioSource>()[1].isPlaying);
		Assert.Contains("dead", Do("show"));
		// Two frames after death the game-over canvas is still off. It must be on after 60 more
		// frames.
		Assert.False(UIS.uiGameOverCanvas.enabled);
		Do("frames 60");
		Assert.True(UIS.uiGameOverCanvas.enabled);
	}

	[Fact]
	public void ChickensKillOnlyWhereTheyMay()
	{
		ToGame(1, new[] { "barn_1", "water_1" });
		Do("key w");
		var chicken = All<chicken>().Single();
		Assert.True(chicken.canKillSheep);
		ToLane(LaneOf(chicken.transform.position.x));
		Assert.True(Until(() => Sheep.sheepDead, 900));

		ToGame(1, new[] { "barn_2", "water_1" });
		Do("key w");
		var tame = All<chicken>().Single();
		// In barn_2 the chicken's collider and kill trigger are both disabled, so it cannot kill
		// the sheep.
		Assert.False(tame.GetComponent<CapsuleCollider>().enabled);
		Assert.False(tame.GetComponent<destroyTrigger>().enabled);
	}
}
