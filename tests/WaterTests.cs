using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// water and the dock
public class WaterTests
{
	[Fact]
	public void DockJumpIsAerialAndTheRiverIsRiddenOnTheInnertube()
	{
		ToGame(2, new[] { "sky_2", "water_1" });
		Do("key w");

		// jumped late, past the dock's end, the sheep still lands in the water
		Assert.True(Until(() => Sheep.doAerialJump, 900));
		// 30 frames late, past the dock's end
		Do("frames 30", "key w");
		Assert.True(Sheep.isAerialJumping);
		// time runs at 0.2 during the aerial jump
		Assert.Equal(0.2f, Time.timeScale, 2);
		Assert.Contains("aerialJump", Engine.sounds);

		Assert.True(Until(() => Sheep.sheepOverWater && !Sheep.isAerialJumping, 300));
		// full speed again on landing
		Assert.Equal(1f, Time.timeScale);
		var show = Do("show");
		Assert.Contains("innertube", show);
		Assert.Contains("splashBig", show);
		Assert.True(Sheep.sheepInnertubeSplash.activeSelf);
		// audio source 2 loops water while over the river
		Assert.True(audioManager.AM.GetComponents<AudioSource>()[2].isPlaying);
		Assert.Equal("waterLoop", audioManager.AM.GetComponents<AudioSource>()[2].clip.name);

		// turtles rise under the sheep; frogs jump, and the lilypad frog splashes
		var turtle = All<turtle>().First(t => t.transform.position.z > Sheep.transform.position.z);
		// a lane change brings a turtle up under the sheep
		Do("key d");
		Assert.True(Until(() => turtle.turtleObj.GetComponent<Animator>().GetBool("turtle_rise"), 300));
		var frogs = All<frog>();
		Assert.Contains(frogs, f => f.frogObj.GetComponent<Animator>().GetBool("jump"));
		Assert.Contains(frogs, f => f.frogObj.GetComponent<Animator>().GetBool("launch"));
		Assert.Contains(All<Transform>(), t => t.name == "frogSplashObj");

		// up to 1200 frames to cross the river
		Assert.True(Until(() => !Sheep.sheepOverWater, 1200));
		// leaving the water drops the innertube and its splash and stops the loop
		Assert.False(Sheep.inInnertube);
		Assert.False(Sheep.sheepInnertube.activeSelf);
		Assert.False(Sheep.sheepInnertubeSplash.activeSelf);
		Assert.False(audioManager.AM.GetComponents<AudioSource>()[2].isPlaying);

		// off the dock with no jump: back on land a jump is a plain one
		ToGame(2, new[] { "sky_2", "water_1" });
		Do("key w");
		Assert.True(Until(() => Sheep.sheepOverWater, 900));
		Assert.True(Until(() => !Sheep.sheepOverWater, 1200));
		// on land again, a jump 30 frames later
		Do("frames 30", "key w");
		Assert.True(Sheep.isJumping);
		Assert.False(Sheep.isAerialJumping);
		Assert.False(Sheep.inInnertube);
	}
}
