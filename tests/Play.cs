using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// drives the host the way a player types, with the random draws fixed
static class Play
{
	public static void Boot(int seed = 1, params string[] prefs)
	{
		// prefs arrive as lines in a temp file; a fresh cloud folder per boot keeps saves from
		// leaking between tests
		var file = Path.GetTempFileName();
		File.WriteAllLines(file, prefs);
		Host.Boot(file, Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid()));
		// a static count that would otherwise run on from the last test, so the third-death ad
		// would show too early
		UI.sessionDeaths = 0;
		// seeded after the boot, so the game's draws from here on follow the seed
		UnityEngine.Random.InitState(seed);
	}

	/// <summary>
	/// each command's output on its own line; tests search the joined text
	/// </summary>
	public static string Do(params string[] commands) => string.Join("\n", commands.Select(Host.Do));

	// through the loading screen into the game, the tutorial closed when it shows; platforms
	// names the platform list, as the game's own testing switch does
	public static void ToGame(int seed = 1, string[] platforms = null, params string[] prefs)
	{
		Boot(seed, prefs);
		Do("click playButton");
		Testing(platforms, null);
		Do("frames 60", "click tutorialClose1");
	}

	// once the game scene is built, before its Start
	static void Testing(string[] platforms, platformManager old)
	{
		if (platforms == null) return;
		// on a restart the old manager still exists for a frame or more; waiting for a different
		// one keeps the testing flags off the scene being torn down
		Until(() => platformManager.platformManagerScript && platformManager.platformManagerScript != old, 60);
		platformManager.platformManagerScript.testing = true;
		platformManager.platformManagerScript.TestingPlatforms = platforms.ToArray();
	}

	public static void Restart(string[] platforms = null)
	{
		var old = platformManager.platformManagerScript;
		Do("click restartButton");
		Testing(platforms, old);
		// the restart is done once the fade-in ends and before the run begins
		Until(() => UIS.gameStartFadeInCompleted && !UIS.gameStarted, 120);
	}

	/// <summary>
	/// one lane per key and 20 frames to settle; never returns if the lane can't be reached
	/// </summary>
	public static void ToLane(int lane)
	{
		while (Sheep.currentLane != lane) Do(Sheep.currentLane > lane ? "key a" : "key d", "frames 20");
	}

	public static bool RunTo(float z, int max = 3000) => Until(() => Sheep.transform.position.z >= z, max);

	/// <summary>
	/// lanes sit at x -1.5, 0 and 1.5, so ±1 splits them
	/// </summary>
	public static int LaneOf(float x) => x < -1 ? 1 : x > 1 ? 3 : 2;

	// runs into the nearest barrel ahead, then waits out the death
	public static void DieOnABarrel()
	{
		// two barrels more than 5 ahead leaves room to steer into the nearest one
		Assert.True(Until(() => All<barrel>().Count(b => b.transform.position.z > Sheep.transform.position.z + 5) == 2, 3000));
		ToLane(LaneOf(All<barrel>().OrderBy(b => b.transform.position.z).First().transform.position.x));
		Assert.True(Until(() => Sheep.sheepDead, 900));
		// past the game over, which comes about 60 frames after death
		Host.Frames(70);
	}

	public static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

	/// <summary>
	/// GameObject.Find needs a loaded scene; null before the first one
	/// </summary>
	public static GameObject Find(string name) => Engine.loadedScenes.Any() ? GameObject.Find(name) : null;
	public static UI UIS => UI.uiScript;
	public static sheepController Sheep => sheepController.sheepControllerScript;

	// runs frames until the condition holds, at most max
	public static bool Until(Func<bool> done, int max = 3000)
	{
		// done is checked once more after the last frame, so max 0 still checks once
		for (int i = 0; i < max; i++) { if (done()) return true; Host.Frames(1); }
		return done();
	}
}
