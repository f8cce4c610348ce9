/*
 * Builds the contents of each platform scene on demand. Builder returns an action that makes the
 * scene's root and its inactive platform child, attaches platformParent and platformFunctions, and
 * then calls the private method named exactly like the scene to fill that child. The helpers place
 * triggers, apple rows, hazards, pickups, gems and turtles at lane x positions and local z
 * offsets, and each platform method combines them with the components its pieces need. Seasonal
 * pieces get three materials in winter, fall, summer order.
 */
using System;
using System.Linq;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using static Parts;

// the additive platform scenes: a root named after the scene with platformParent and
// platformFunctions, and its inactive "platform" child with the pieces (local z -18..18;
// start_1 lies behind its root)
static class Platforms
{
	/// <summary>
	/// Every name here has a matching private static method below, which Builder finds by
	/// reflection.
	/// </summary>
	public static readonly string[] Names = { "start_1", "reward_1", "sky_1", "sky_2", "water_1", "river_start_1", "river_end_1",
		"barrels_1", "cliff_left_1", "cliff_right_1", "barn_1", "barn_2", "bridge_1", "bridge_2", "field_1" };

	/// <summary>
	/// Nothing is built until the returned action runs.
	/// </summary>
	public static Action Builder(string name) => () =>
	{
		var root = Obj(name);
		var platform = Obj("platform", root, active: false);
		root.Add<platformParent>(p => p.platform = platform);
		root.Add<platformFunctions>(p => p.platformParent = root);
		// The lookup asks for non-public static methods by exact name, so a name with no such
		// method makes GetMethod return null and the call throws.
		typeof(Platforms).GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { platform });
	};

	/// <summary>
	/// Lane x positions, 1.5 apart, matching the 1.5 width of each water trigger.
	/// </summary>
	static readonly float[] Lanes = { -1.5f, 0f, 1.5f };

	static waterTrigger Water(string name, GameObject p, float x, float z)
	{
		var go = Obj(name, p, x, 0, z);
		// The trigger box is 1.5 wide, 1 deep and 10 tall, centred at y 5 so it spans y 0 to 10
		// above its spot.
		go.Add<BoxCollider>(b => { b.size = new Vector3(1.5f, 10, 1); b.center = new Vector3(0, 5, 0); });
		return go.Add<waterTrigger>();
	}

	/// <summary>
	/// Callers read index 0 as winter, 1 as fall and 2 as summer.
	/// </summary>
	static Material[] Seasons(string piece) => new[] { new Material(piece + "_winter"), new Material(piece + "_fall"), new Material(piece + "_summer") };

	static void Ground(GameObject p, float z = 0)
	{
		var m = Seasons("ground");
		Obj("ground", p, z: z).Model("platform").Add<seasonalPlatformObj>(s => { s.winterMat = m[0]; s.fallMat = m[1]; s.summerMat = m[2]; });
	}

	static void Apples(GameObject p, float x, float z0, int count, float y = 0.5f, bool inWater = false)
	{
		// Apples are spaced 1.5 apart along z: Apples(p, 0, -6, 8) places them at z -6, -4.5, and
		// so on up to 4.5.
		for (int i = 0; i < count; i++)
			Obj("appleSpot", p, x, y, z0 + i * 1.5f).Add<poolGenApple>(a => { a.doesBounce = true; a.hasShadow = true; a.InWater = inWater; });
	}

	static GameObject Hazard(string name, GameObject p, float x, float z)
	{
		// A hazard is a modelled object with a box collider and destroyTrigger; callers add the
		// component that gives it behaviour.
		var go = Obj(name, p, x, 0, z).Model();
		go.Add<BoxCollider>();
		go.Add<destroyTrigger>();
		return go;
	}

	static GameObject Pick(pickUp.PickUpType type, GameObject p, float x, float z)
	{
		// The object is named after the enum value, for example "umbrellaPickUp", and sits 0.5
		// above the ground.
		var go = Obj(type + "PickUp", p, x, 0.5f, z).Model("pickups");
		go.Add<BoxCollider>();
		go.Anim();
		go.Add<pickUp>(u => u.pickUpType = type);
		return go;
	}

	static GameObject Gem(GameObject p, float x, float z)
	{
		var go = Obj("gem", p, x, 0.5f, z).Model("gem");
		go.Anim();
		go.Add<BoxCollider>();
		go.Add<gem>();
		return go;
	}

	static GameObject Turtle(GameObject p, float x, float z)
	{
		var go = Obj("turtle", p, x, 0, z);
		go.Add<BoxCollider>();
		go.Add<turtle>(t =>
		{
			t.water_ripple = Obj("water_ripple", go);
			t.water_ripple.Anim();
			t.turtleObj = Obj("turtleObj", go).Model();
			t.turtleObj.Anim();
			// The turtle's gem sits at the turtle's own origin, as a child of the turtle.
			t.turtleGem = Gem(go, 0, 0);
		});
		return go;
	}

	static GameObject Meshes<T>(string name, GameObject p, float x, float z, Action<T, Mesh[]> set) where T : Component
	{
		var go = Obj(name, p, x, 0, z).Model();
		// Each component receives three meshes named name + "_a", "_b" and "_c".
		go.Add<T>(c => set(c, new[] { Mesh(name + "_a"), Mesh(name + "_b"), Mesh(name + "_c") }));
		return go;
	}

	static void start_1(GameObject p)
	{
		Ground(p, -9);
		Meshes<farmhouse>("farmhouse", p, -5, -12, (c, m) => c.meshes = m);
		Meshes<chickenHouse>("chickenHouse", p, 5, -8, (c, m) => c.meshes = m);
		var pumpkin = Obj("pumpkin", p, 3, 0, -4);
		pumpkin.Add<pumpkin>(c => c.pumpkinObj = Obj("pumpkinObj", pumpkin).Model());
		Obj("flowers", p, 0, 0, -15).Model().Add<seasonalObj>(s => { s.left = true; s.right = true; });
	}

	static void reward_1(GameObject p)
	{
		var m = Seasons("reward");
		var ground = Obj("ground", p).Model("platform");
		ground.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material("platform"), new Material("grass") };
		ground.Add<seasonalPlatformRewardObj>(s => { s.winterMat = m[0]; s.fallMat = m[1]; s.summerMat = m[2]; });
		Obj("farmSound", p, 0, 0, -9).Add<BoxCollider>().gameObject.Add<randomFarmSound>();
		// Five apples run from z -12 to -6 ahead of the crate, the gem and the blue reward, and
		// five more run from z 10 to 16 after them.
		Apples(p, 0, -12, 5);
		var box = Obj("crateSpot", p, 0, 0, -2);
		box.Add<poolGenCrate>(c => { c.throwGem = true; c.center = true; });
		Gem(p, 0, 2);
		var reward = Obj("blueGem", p, 0, 0.5f, 6).Model("gem_blue");
		reward.Anim();
		reward.Add<BoxCollider>();
		reward.Add<gemReward>(g =>
		{
			GameObject Thrown(string n) { var t = Obj(n, reward).Model("gem"); t.Anim(); t.Add<gemRewardGem>(); return t; }
			g.gem1 = Thrown("gem1"); g.gem2 = Thrown("gem2"); g.gem3 = Thrown("gem3");
		});
		Apples(p, 0, 10, 5);
	}

	// a plain platform that no neighbour rule names, so every queue has an order that passes
	static void field_1(GameObject p)
	{
		Ground(p);
		// Eight apples in the centre lane cover z -6 to 4.5.
		Apples(p, 0, -6, 8);
	}

	static void sky_1(GameObject p)
	{
		Ground(p);
		Pick(pickUp.PickUpType.umbrella, p, 0, -14);
		// The umbrella pickup comes first at z -14, and the apples are raised to y 3.5 along z -6
		// to 4.5.
		Apples(p, 0, -6, 8, y: 3.5f);
		var zone = Obj("landingZone", p).Model("redX");
		zone.Add<BoxCollider>();
		zone.Add<landingZone>(l =>
		{
			GameObject Thrown(string n) { var t = Obj(n, zone).Model("gem"); t.Anim(); t.Add<gemLandingZone>(); return t; }
			l.gem1 = Thrown("gem1"); l.gem2 = Thrown("gem2");
		});
	}

	static void sky_2(GameObject p)
	{
		Ground(p);
		// The trigger sits near the platform's near edge at z -17.
		Obj("cameraLower", p, 0, 0, -17).Add<BoxCollider>().gameObject.Add<cameraAdjust>(c => c.lowerCam = false);
		var curve = Obj("curve", p, 0, 0, 0);
		curve.Add<CurvedWorld_Controller>();
		curve.Add<curvedWorldRandom>();
		var loot = Obj("loot", p, 0, 0, 4);
		loot.Add<pickupRandom>(r =>
		{
			// All four pickups and the apple sit at the loot origin, and every has flag and lane
			// flag is set true.
			r.magnet = Pick(pickUp.PickUpType.magnet, loot, 0, 0); r.wheelbarrow = Pick(pickUp.PickUpType.wheelbarrow, loot, 0, 0);
			r.appleX2 = Pick(pickUp.PickUpType.appleX2, loot, 0, 0); r.gem = Gem(loot, 0, 0);
			r.apple = Obj("apple", loot, 0, 0.5f, 0); r.apple.Add<poolGenApple>();
			r.hasMagnet = r.hasWheelbarrow = r.hasAppleX2 = r.hasGem = true;
			r.left = r.center = r.right = true;
		});
		Apples(p, 0, 8, 6);
	}

	static void water_1(GameObject p)
	{
		Obj("dock", p, 0, 0, -12).Model("dock");
		// Each lane gets a dockEnd trigger at z -7 and a water-entry trigger with a splash at z 0.
		foreach (var x in Lanes)
		{
			Water("dockEnd", p, x, -7).dockEnd = true;
			var entry = Water("waterEntry", p, x, 0);
			entry.enterWater = true;
			entry.gameObject.Add<sheepWaterSplash>();
		}
		Obj("floatingToob", p, 3, 0, 0).Model("toob").Add<innertubeStatic>();
		Obj("frogSpot", p, -1.5f, 0, 6).Add<poolGenFrog>(f => { f.frogOnLilypad = true; f.randomRotateFrog = true; });
		Obj("frogSpot", p, 3, 0, 12).Add<poolGenFrog>(f => f.randomRotateFrog = true);
		Turtle(p, 1.5f, 8);
		// These four apples sit low at y 0.2 and are flagged as in water.
		Apples(p, 0, 2, 4, y: 0.2f, inWater: true);
		Obj("crateSpot", p, -1.5f, 0, 14).Add<poolGenCrate>(c => c.inWater = true);
		var logs = Obj("logDuck", p, -3, 0, 10).Model();
		logs.Add<logDuck>(l => { l.log2 = Obj("log2", logs).Model(); l.log3 = Obj("log3", logs).Model(); });
	}

	static void river_start_1(GameObject p)
	{
		var pair = Obj("turtleCrossing", p, 0, 0, 0);
		// The turtle and the bridge are both children of the crossing object, which bridgeTurtle
		// holds.
		pair.Add<bridgeTurtle>(b => { b.turtle = Turtle(pair, 0, 0); b.bridge = Obj("bridge", pair).Model(); });
		Obj("frogSpot", p, 1.5f, 0, 10).Add<poolGenFrog>(f => f.frogOnLilypad = true);
		Apples(p, -1.5f, -10, 4, y: 0.2f, inWater: true);
	}

	static void river_end_1(GameObject p)
	{
		// Each lane gets a leave-water trigger at z -16, where this platform begins after the
		// river.
		foreach (var x in Lanes) Water("riverBank", p, x, -16).leaveWater = true;
		Ground(p, 9);
		var m = Seasons("cliff");
		var bank = Obj("bank", p, 4, 0, 0).Model("rock");
		bank.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material("rock"), new Material("grass") };
		bank.Add<rockCliff>();
		bank.Add<seasonalPlatformRockCliffObj>(s => { s.winterMat = m[0]; s.fallMat = m[1]; s.summerMat = m[2]; });
		Apples(p, 0, 4, 6);
	}

	static void barrels_1(GameObject p)
	{
		Ground(p);
		foreach (var z in new[] { -4f, 10f })
		{
			var go = Hazard("barrel", p, 0, z);
			go.Add<barrel>(b => b.barrelObj = Obj("barrelObj", go).Model());
			// The barrel component is added before configScriptDisable, so GetComponent finds it
			// when the lambda runs.
			go.Add<configScriptDisable>(c => c.scriptToDisable = go.GetComponent<barrel>());
		}
		Apples(p, 1.5f, -12, 6);
	}

	/// <summary>
	/// side is -1 for left and 1 for right, mirroring the bank to x -4 or 4 and the tree and bush
	/// to x -3 or 3.
	/// </summary>
	static void Cliff(GameObject p, float side)
	{
		Ground(p);
		var m = Seasons("dirt");
		var bank = Obj("bank", p, side * 4, 0, 0).Model("dirt");
		bank.Add<rockCliff>();
		bank.Add<seasonalPlatformDirtBankObj>(s => { s.winterMat = m[0]; s.fallMat = m[1]; s.summerMat = m[2]; });
		var set = Obj("obstacleSet", p, 0, 0, 0);
		// appleSet sits at local z -3 inside obstacleSet, so its four apples land at platform z -3
		// to 1.5 and move with the set.
		var appleSet = Obj("appleSet", set, 0, 0, -3);
		Apples(appleSet, 0, 0, 4);
		set.Add<config_position_alt_obstacle>(c => { c.obstacle = Hazard("haybale", set, 0, 0); c.appleSet = appleSet; });
		var tree = Obj("tree", p, side * 3, 0, 8).Model("tree");
		tree.Add<configRandomRotation>(r => r.y = true);
		tree.Add<configRandomScale>(s => { s.min = 0.8f; s.max = 1.2f; });
		Obj("bush", p, side * 3, 0, -8).Model("bush").Add<configChanceToActivate>(c => c.chanceToActivate = 0.5f);
	}

	static void cliff_left_1(GameObject p) => Cliff(p, -1);

	static void cliff_right_1(GameObject p)
	{
		Cliff(p, 1);
		Hazard("haybaleDouble", p, 0, 12).Add<haybaleDouble>(h => { h.randomPosition = true; h.randomRotate = true; });
	}

	static void barn_1(GameObject p)
	{
		Ground(p);
		var barn = Obj("barn", p, 0, 0, 6);
		barn.Add<barn>(b =>
		{
			b.barnBuilding = Obj("barnBuilding", barn).Model(); b.barnDoorL = Obj("barnDoorL", barn, -0.75f).Model();
			b.barnDoorR = Obj("barnDoorR", barn, 0.75f).Model(); b.doorsCanOpen = true;
		});
		var post = Obj("chickenSpot", p, 0, 0, -8);
		// The chicken post is marked usable in all three lanes.
		post.Add<configPosition>(c => c.left = c.center = c.right = true);
		post.Add<poolGenChicken>(c => { c.chickenOnPost = true; c.canKillSheep = true; c.playSoundFX = true; c.randomRotate = true; });
		Meshes<apple_dispenser>("appleDispenser", p, 3, -2, (c, m) => c.meshes = m);
		Obj("fence", p, -3, 0, 0).Model().Add<randomMat>(r => r.randomMats = new[] { new Material("fence_white"), new Material("fence_red") });
		Apples(p, 0, -15, 4);
	}

	static void barn_2(GameObject p)
	{
		Ground(p);
		Obj("chickenSpot", p, 3, 0, -6).Add<poolGenChicken>(c => { c.chickenOnPost = true; c.playSoundFX = true; });
		var car = Meshes<handcar>("handcar", p, 0, 4, (c, m) => c.meshes = m);
		car.Add<BoxCollider>();
		car.Add<destroyTrigger>();
		// The loot gem is made at the handcar's spot, (0, 4), but as a child of the platform, not
		// of the handcar.
		car.GetComponent<handcar>().handcarLoot = Gem(p, 0, 4);
		Meshes<handcarStatic>("handcarStatic", p, 4, 12, (c, m) => c.meshes = m);
		var configs = Obj("appleConfigs", p, 0, 0, -14);
		// configActivation gets two config objects, each holding four apples, one in lane -1.5 and
		// one in lane 1.5.
		configs.Add<configActivation>(c => c.configs = new[] { -1.5f, 1.5f }.Select(x => { var g = Obj("config", configs); Apples(g, x, 0, 4); return g; }).ToArray());
		Hazard("haybale", p, 0, 14).Add<haybale>(h => { h.randomPosition = true; h.randomRotate = true; });
	}

	static void bridge_1(GameObject p)
	{
		Ground(p);
		var bridge = Obj("bridge", p).Model();
		bridge.Add<AudioSource>(a => a.clip = Clip("metalStep"));
		bridge.Add<BoxCollider>();
		bridge.Add<bridgeEnter>();
		bridge.Add<bridgePlacement>(b => b.sign = Obj("sign", p).Model());
		Obj("windmill", p, -4, 2, 8).Model().Add<bridge_rotate>();
		var chucker = Obj("appleChucker", p, 3.5f, 0, 6).Model();
		chucker.Add<AudioSource>(a => a.clip = Clip("chucker"));
		chucker.Anim(("initChucker", 0.5f, "launchProjectiles"));
		chucker.Add<appleChucker>(c =>
		{
			// Each shot is modelled as a gem or an apple and has shootLeft set; five apples and
			// one gem are made.
			GameObject Shot(string n, bool isGem) { var s = Obj(n, chucker, 0, 0.5f, 0).Model(isGem ? "gem" : "apple"); s.Add<BoxCollider>(); s.Add<appleChuckerProjectile>(a => { a.shootLeft = true; a.isGem = isGem; }); return s; }
			c.apple1 = Shot("apple1", false); c.apple2 = Shot("apple2", false); c.apple3 = Shot("apple3", false);
			c.apple4 = Shot("apple4", false); c.apple5 = Shot("apple5", false); c.gem = Shot("gem", true);
		});
		Obj("crateSpot", p, 0, 0, 12).Add<poolGenCrate>(c => { c.throwGem = true; c.left = c.center = c.right = true; });
	}

	static void bridge_2(GameObject p)
	{
		Ground(p);
		Obj("snowman", p, -3.5f, 0, -10).Model("snow").Add<snowman>();
		// The three pickups sit at z -13, 0 and 10, each marked usable in all three lanes.
		foreach (var (type, z) in new[] { (pickUp.PickUpType.appleX2, -13f), (pickUp.PickUpType.magnet, 0f), (pickUp.PickUpType.wheelbarrow, 10f) })
			Pick(type, p, 0, z).Add<configPosition>(c => c.left = c.center = c.right = true);
		Apples(p, 0, -10, 5);
		Apples(p, 0, 3, 4);
		Obj("hill", p, 5, 0, 0).Model().Add<boundsAdjust>(b => b.boundsMultiplyZ = 2);
		Hazard("fence", p, 0, 16).Add<haybale>(h => h.randomPosition = true);
	}
}
