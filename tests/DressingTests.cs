/*
 * Checks the random dressing on platform pieces with fixed seeds. LoadAll enters the game and
 * creates twelve more platforms; with the three the game starts with, that makes 15 distinct
 * platform scenes, the one extra distinct name being the game scene. Each test then reads
 * positions, turns, scales, meshes and materials straight from the loaded objects.
 */
using System.Linq;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;
using static Play;

// platform dressing
public class DressingTests
{
	static readonly float[] Lanes = { -1.5f, 0f, 1.5f };

	// every platform scene loaded once, beside each other
	static void LoadAll(int seed, params string[] prefs)
	{
		ToGame(seed, null, prefs);
		for (int i = 0; i < 12; i++) platformManager.platformManagerScript.createPlatform(null);
		Host.Frames(2);
		Assert.Equal(15, Engine.loadedScenes.Distinct().Count() - 1);
	}

	static GameObject Piece(string name) => All<Transform>().First(t => t.name == name).gameObject;

	[Fact]
	public void PiecesTakeRandomLanesTurnsScalesMeshesAndSeasonMaterials()
	{
		LoadAll(5);
		string season = UIS.season;
		Assert.All(All<configPosition>(), c => Assert.Contains(c.transform.position.x, Lanes));
		Assert.All(All<haybale>(), h => Assert.Contains(h.transform.position.x, Lanes));
		// Round clears float noise; a turn of -15 degrees reads back as 345, since eulerAngles
		// wraps into 0 to 360.
		Assert.Contains(Mathf.Round(All<haybale>().Single(h => h.randomRotate).transform.eulerAngles.y), new[] { 0f, 15f, 345f });
		var car = All<handcar>().Single();
		Assert.Contains(car.transform.position.x, new[] { -2.5f, -1f, 1f, 2.5f });
		Assert.Contains(car.meshes, m => m == car.GetComponent<MeshFilter>().sharedMesh);
		var pumpkin = All<pumpkin>().Single().transform.localScale;
		Assert.InRange(pumpkin.x, 0.7f, 1.3f);
		// Height is at least the width and at most 0.5 above it: 0.9 wide allows 0.9 to 1.4 tall.
		Assert.InRange(pumpkin.y - pumpkin.x, 0f, 0.5f);
		Assert.All(All<rockCliff>(), r => Assert.InRange(r.transform.localScale.y, 1f, 1.5f));
		var alt = All<config_position_alt_obstacle>().First();
		Assert.NotEqual(alt.obstacle.transform.position.x, alt.appleSet.transform.position.x);
		Assert.Single(All<configActivation>().Single().configs, c => c.activeSelf);
		var fence = All<randomMat>().Single();
		Assert.Contains(fence.randomMats, m => m == fence.GetComponent<Renderer>().sharedMaterial);
		Assert.Contains(All<CurvedWorld_Controller>().Single(c => c.GetComponent<curvedWorldRandom>()).bend.y, new[] { -7.5f, 0f, 7.5f });
		// The first u must be one of the six strip offsets, 0 to 0.3125 in steps of 0.0625.
		Assert.Contains(All<innertubeStatic>().Single().GetComponent<MeshFilter>().sharedMesh.uv[0].x, new[] { 0f, 0.0625f, 0.125f, 0.1875f, 0.25f, 0.3125f });
		Assert.Equal(2f, All<boundsAdjust>().Single().GetComponent<MeshFilter>().sharedMesh.bounds.size.z);

		Assert.Equal("ground_" + season, Piece("ground").GetComponent<Renderer>().sharedMaterial.name);
		Assert.Equal("reward_" + season, All<seasonalPlatformRewardObj>().Single().GetComponent<Renderer>().sharedMaterials[0].name);
		Assert.Equal("cliff_" + season, All<seasonalPlatformRockCliffObj>().Single().GetComponent<Renderer>().sharedMaterials[1].name);
		Assert.All(All<seasonalPlatformDirtBankObj>(), d => Assert.Equal("dirt_" + season, d.GetComponent<Renderer>().sharedMaterial.name));
		Assert.Empty(All<snowman>());
	}

	[Fact]
	public void SnowmenStandOnlyInWinter()
	{
		// Pref lines are name, type and value separated by tabs; these leave winter the only
		// selected world.
		var winter = new[] { "world_unlocked_summer\tint\t1", "world_summer_selected\tint\t0", "world_fall_selected\tint\t0",
			"world_unlocked_winter\tint\t1", "world_winter_selected\tint\t1" };
		// Whether a snowman appears depends on the seed, so winter needs just one of eight seeds
		// to place one, while default prefs must place none on seeds 1 to 3.
		Assert.Contains(Enumerable.Range(1, 8), seed => { LoadAll(seed, winter); return All<snowman>().Length == 1; });
		for (int seed = 1; seed <= 3; seed++) { LoadAll(seed); Assert.Empty(All<snowman>()); }
	}

	[Fact]
	public void AScriptBehindTheCameraIsDisabled()
	{
		ToGame(1, new[] { "sky_2", "barrels_1", "water_1" });
		Do("key w");
		Assert.True(Until(() => All<barrel>().Length == 2, 2000));
		var barrels = All<barrel>();
		Assert.All(barrels, b => Assert.True(b.enabled));
		// Moves to the first lane, 1 to 3, whose x holds neither barrel, so the sheep runs past
		// both without dying.
		ToLane(new[] { 1, 2, 3 }.First(l => barrels.All(b => b.transform.position.x != Lanes[l - 1])));
		var first = barrels.OrderBy(b => b.transform.position.z).First();
		Assert.True(Until(() => Camera.main.transform.position.z > first.transform.position.z + 1, 900));
		Host.Frames(1);
		Assert.False(first.enabled);
		Assert.False(Sheep.sheepDead);
	}
}
