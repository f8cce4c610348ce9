/*
 * Checks the endless platform stream: which platform scenes stay loaded, where their roots sit
 * along z, and in what order the queues put them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// endless platforms
public class PlatformTests
{
	static float RootZ(string scene) => GameObject.Find(scene).transform.position.z;

	[Fact]
	public void PlatformsBehindTheCameraUnloadAndTheNextLoads36On()
	{
		ToGame();
		var first = Engine.loadedScenes.Skip(1).ToList();
		Assert.Equal("start_1", first[0]);
		// Roots of the three starting platforms; each later one is placed 36 further on, so 90
		// after 54 and 126 after 90.
		Assert.Equal(new[] { 0f, 18f, 54f }, first.Select(RootZ));
		Do("key w");
		Assert.True(Until(() => !Engine.loadedScenes.Contains("start_1"), 600));
		Host.Frames(1);
		var third = Engine.loadedScenes.Last();
		Assert.Equal(90f, RootZ(third));
		Assert.True(Until(() => !Engine.loadedScenes.Contains(first[1]), 600));
		Host.Frames(1);
		Assert.Equal(126f, RootZ(Engine.loadedScenes.Last()));
		// The game scene plus three platforms.
		Assert.Equal(4, Engine.loadedScenes.Count());
	}

	[Fact]
	public void QueuesKeepConflictingPlatformsApartAndInsertTheirPartners()
	{
		// one platform a frame, as the game loads them, so each new queue leaves out the three on screen
		ToGame(5);
		// Sixty creations give at least five queues, as checked below.
		for (int i = 0; i < 60; i++) { platformManager.platformManagerScript.createPlatform(null); Host.Frames(1); }
		var order = Engine.loadedScenes.Skip(1).ToList();
		Assert.Equal("start_1", order[0]);
		var queues = new List<List<string>>();
		foreach (var p in order)
		{
			if (p == "start_1" || p == "reward_1") queues.Add(new List<string>());
			queues.Last().Add(p);
		}
		Assert.True(queues.Count >= 5);
		var never = new Dictionary<string, string[]>
		{
			["sky_2"] = new[] { "water_1", "cliff_right_1", "cliff_left_1" },
			["river_end_1"] = new[] { "cliff_right_1", "cliff_left_1" },
			["cliff_right_1"] = new[] { "water_1", "cliff_left_1" },
			["cliff_left_1"] = new[] { "water_1", "cliff_right_1" },
			["barn_1"] = new[] { "barn_2" }, ["barn_2"] = new[] { "barn_1" },
			["bridge_1"] = new[] { "bridge_2" }, ["bridge_2"] = new[] { "bridge_1" },
		};
		// The last queue is skipped, since the sixty creations may cut it short.
		foreach (var q in queues.Take(queues.Count - 1))
		{
			// q[0] is the queue's opening platform; the one straight after it may not be water,
			// barrels or a cliff.
			Assert.DoesNotContain(q[1], new[] { "water_1", "barrels_1", "cliff_left_1", "cliff_right_1" });
			for (int i = 0; i < q.Count; i++)
			{
				string next = i + 1 < q.Count ? q[i + 1] : null;
				if (q[i] == "sky_1") Assert.Equal("sky_2", next);
				if (q[i] == "water_1") Assert.Equal(new[] { "river_start_1", "river_end_1" }, q.Skip(i + 1).Take(2));
				if (next != null && never.TryGetValue(q[i], out var banned)) Assert.DoesNotContain(next, banned);
			}
		}
	}
}
