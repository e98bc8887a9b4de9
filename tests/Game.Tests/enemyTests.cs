/*
 * Builds enemy prefabs by hand from the Scenes helpers and checks each enemy script against a
 * running level. The scripts covered are a spawner mixing bots and drones, an EMP drone, gun and
 * spider-dropping drones, pooled rockets and bombs, and the disabled marble mode by day and by
 * night. Every test starts from Scenes.buildLevel, and most wait for controller.gameStarted
 * through landed. Each test then drives time with Host.Step, run and runUntil, and ends by
 * requiring Host.Errors to be empty. Parts handed to a spawner or a pool go through Host.Prefab
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

/// <summary>The enemies.</summary>
public class enemyTests : play {

	/// <summary>
	/// Registers g with Host as a prefab and hands it back, so building and registering read as one
	/// expression.
	/// </summary>
	static GameObject prefab (GameObject g) {
		Host.Prefab(g);
		return g;
	}

	/// <summary>
	/// A MeshRenderer holder whose material array has the given number of slots, all left null.
	/// botMouth and droneTargetting take these as their reference meshes.
	/// </summary>
	static GameObject meshes (string name, GameObject parent, int slots) {
		GameObject g = make(name, parent, typeof(MeshRenderer));
		g.GetComponent<MeshRenderer>().materials = new Material[slots];
		return g;
	}

	/// <summary>
	/// Fails the test unless controller.gameStarted turns true within 5 simulated seconds of the
	/// level being built.
	/// </summary>
	static level landed () {
		level l = buildLevel();
		Assert.True(runUntil(() => controller.gameStarted, 5));
		return l;
	}

	/// <summary>A bot with two rocket launchers, eyes, a mouth and a laser.</summary>
	static GameObject bot () {
		GameObject b = make("Bot", null, typeof(botTargeting), typeof(SmoothLookAt), typeof(botEyes), typeof(botMouth));
		b.tag = "enemy";
		GameObject[] agents = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// Each launcher gets its own rocket prefab. The rocket flies without gravity and
			// carries pRocketCollide with a flame particle child and a blast child.
			agents[i] = make("Agent", b, typeof(pRocketAgent));
			sound(agents[i], 1);
			GameObject r = make("Rocket", null, typeof(Rigidbody), typeof(BoxCollider), typeof(pRocketCollide));
			r.GetComponent<Rigidbody>().useGravity = false;
			pRocketCollide c = r.GetComponent<pRocketCollide>();
			c.flame = particles(make("Flame", r));
			c.blast = make("Blast", r);
			pRocketAgent a = agents[i].GetComponent<pRocketAgent>();
			a.projectilePF = prefab(r);
			a.force = 1;
		}
		b.GetComponent<botTargeting>().rocketagent1 = agents[0];
		b.GetComponent<botTargeting>().rocketagent2 = agents[1];
		b.GetComponent<botEyes>().eyeMaterial = mat("Eyes");
		b.GetComponent<botMouth>().referenceBody = meshes("Body", b, 10);
		make("Laser", b, typeof(LineRenderer), typeof(botLaser)).GetComponent<botLaser>().endLine = make("Laser End", b);
		return prefab(b);
	}

	/// <summary>A drone: a body that fires and teleports under a thrusting root.</summary>
	static GameObject drone () {
		GameObject d = make("Drone", null, typeof(Animator), typeof(droneThrusters));
		d.tag = "enemy";
		d.GetComponent<droneThrusters>().thrusters = new[] { make("Thruster", d) };
		droneTargetting t = make("Body", d, typeof(droneTargetting)).GetComponent<droneTargetting>();
		// The Animator sits on the root, while droneTargetting sits on the child body and reaches
		// the Animator through parentz.
		t.parentz = d.GetComponent<Animator>();
		t.top = meshes("Top", t.gameObject, 4);
		t.bottom = meshes("Bottom", t.gameObject, 3);
		t.firePS = make("Fire", t.gameObject);
		t.teleport = make("Teleport", t.gameObject);
		// randomOffset 2 matches the -2 to 2 range the spawner test allows for off.z.
		t.timeVanish = 1;
		t.randomOffset = 2;
		droneFire f = t.fireBullets = make("Gun", t.gameObject, typeof(droneFire)).GetComponent<droneFire>();
		// The bullet prefab has no Rigidbody, yet the spawner test requires every active fired
		// round to have one. A round must therefore gain one by the time it is active.
		f.ammo = make("Bullet", null, typeof(MeshRenderer), typeof(BoxCollider), typeof(deactivateOnColl));
		f.ammo.GetComponent<deactivateOnColl>().spaker = make("Spark", f.ammo);
		prefab(f.ammo);
		f.ammos = new List<GameObject>();
		f.size = 3;
		f.speed = 20;
		return prefab(d);
	}

	[Fact]
	public void spawnerKeepsFourEnemiesWhileBotsAndDronesAttack () {
		buildLevel();
		GameObject spawner = make("Droper", null, typeof(droper));
		droper dr = spawner.GetComponent<droper>();
		dr.enemyType = 2;
		dr.secondsCheck = 1;
		dr.bot = bot();
		dr.drone = drone();
		spawner.SetActive(true);

		// The first bot's launches, by launcher, as they happen.
		string order = "";
		bool[] ready = { true, true };
		bool fired = false, stalled = false;
		int most = 0;
		botTargeting first = null;
		// Runs for up to 150 simulated seconds (7500 steps of 0.02 s), ending early once Host.Log
		// holds a line starting with "bot creation limit".
		for (int i = 0; i < 150 * 50 && !Host.Log.Any(s => s.StartsWith("bot creation limit")); i++) {
			Host.Step(0.02f);
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
			most = Math.Max(most, enemies.Length);
			// The first bot seen is kept for the rest of the run, and later bots are not tracked.
			first = first ?? enemies.Select(e => e.GetComponent<botTargeting>()).FirstOrDefault(b => b != null);
			// A launch is a step on which a launcher's ready flag goes from true to false,
			// appending 1 for rocketagent1 or 2 for rocketagent2. Both flags start true, so a
			// launcher already not ready on the first step counts as a launch.
			for (int a = 0; first != null && a < 2; a++) {
				bool now = (a == 0 ? first.rocketagent1 : first.rocketagent2).GetComponent<pRocketAgent>().ready;
				order += ready[a] && !now ? (a + 1).ToString() : "";
				ready[a] = now;
			}
			// A fired round keeps its body, so it can fly, until it is put away.
			foreach (GameObject b in enemies.SelectMany(e => e.GetComponentsInChildren<droneFire>()).SelectMany(f => f.ammos).Where(b => b.activeSelf)) {
				fired = true;
				stalled |= b.GetComponent<Rigidbody>() == null;
			}
		}
		// Four tagged enemies must have existed at once at some point, and never more.
		Assert.Equal(4, most);
		// Launches must alternate starting with 1, with at least three full pairs and at most one
		// trailing 1. For example "1212121" passes, while "1122" and "2121" fail.
		Assert.Matches("^(12){3,}1?$", order);
		Assert.True(fired && !stalled);
		// Drones last teleported 15 ahead of and 5 above the marble, shifted by one offset on x and z.
		foreach (GameObject d in GameObject.FindGameObjectsWithTag("enemy").Where(e => e.GetComponent<droneThrusters>())) {
			// Worked example: an offset of 1.2 puts a drone at (16.2, 5, 1.2) from the marble,
			// while an off.z outside -2 to 2 fails.
			Vector3 off = d.transform.position - controller.player.transform.position;
			Assert.Equal(5, off.y, 3);
			Assert.Equal(off.z, off.x - 15, 3);
			Assert.InRange(off.z, -2, 2);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void empDroneDisablesTheControlsForAWhile () {
		level l = landed();
		rollBall roll = controller.player.GetComponent<rollBall>();
		// The tracker holds the target and the EMP. The EMPController points back at the tracker,
		// the drone is given both, and tracker and drone ride on the ramp as its children.
		GameObject tracker = make("EMP Tracker", null, typeof(targeterController));
		targeterController aim = tracker.GetComponent<targeterController>();
		aim.trackingSpeed = 5;
		aim.target = make("Target", tracker);
		aim.EMP = make("EMP", tracker, typeof(Animator), typeof(EMPController));
		EMPController emp = aim.EMP.GetComponent<EMPController>();
		emp.targeting = aim.target;
		emp.EMPTarget = tracker;
		tracker.transform.parent = l.pool.transform;
		GameObject drone = make("EMP Drone", null, typeof(drone2Controller));
		drone2Controller d = drone.GetComponent<drone2Controller>();
		d.speed = -20;
		d.EMP = aim.EMP;
		d.EMPTracker = tracker;
		drone.transform.parent = l.pool.transform;
		drone.SetActive(true);

		// The disable spans two waits. The controls are off within 4 s of the start and back on
		// within a further 3.5 s, and the hit must also be logged and set marbleMode to 2.
		Assert.True(runUntil(() => !roll.enabled, 4));
		Assert.Contains("player is hit", Host.Log);
		Assert.Equal(2, controller.player.GetComponent<marbleMode>().mode);
		Assert.False(controller.stopButton.activeSelf || l.pool.GetComponent<rotateRamp>().enabled);
		Assert.True(runUntil(() => roll.enabled, 3.5f));
		Assert.True(controller.stopButton.activeSelf && l.pool.GetComponent<rotateRamp>().enabled);
		Assert.False(tracker.activeSelf || drone.activeSelf);
		Assert.Null(drone.GetComponent<Rigidbody>());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void specialDronesFireShellsAndDropASpiderThatLatchesOn () {
		level l = landed();
		// A jump long before the spider comes does not scare it off.
		Input.SetButton("Jump", true);
		Host.Step(0.02f);
		Input.SetButton("Jump", false);
		Assert.True(controller.player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MarbleJump"));
		// An exact zero works as the landed test because the physics zeroes velocity on the axis
		// it pushes a body out along.
		Assert.True(runUntil(() => controller.player.GetComponent<Rigidbody>().velocity.y == 0, 3));
		GameObject shell = make("Shell", null, typeof(Rigidbody), typeof(BoxCollider), typeof(sDroneFire), typeof(destoryOnColl));
		sDroneFire sf = shell.GetComponent<sDroneFire>();
		sf.fireNow = true;
		sf.speed = 15;
		GameObject spark = prefab(make("Spark", null, typeof(selfDestruct)));
		shell.GetComponent<destoryOnColl>().spaker = spark;
		GameObject gunner = make("Special Drone", null, typeof(Rigidbody), typeof(sdroneController));
		sdroneController g = gunner.GetComponent<sdroneController>();
		g.speed = 20;
		g.shell = prefab(shell);
		gunner.transform.parent = l.pool.transform;
		// The gunner rides the ramp 12.4 ahead on local z and 1.81 up. It is only activated once
		// the spider dropper is also set up.
		gunner.transform.localPosition = new Vector3(0, 1.81f, 12.4f);

		GameObject spider = make("Spider", null, typeof(Animator), typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(TrailRenderer), typeof(spiderController));
		spiderController sc = spider.GetComponent<spiderController>();
		sc.self = spider.GetComponent<Animator>();
		sc.speed = 5;
		sc.spark = make("Spark", spider);
		sc.breaker = spark;
		// Flies across the camera rig (which follows the marble) as its animation would move it.
		GameObject dropper = make("Spider Drone", null, typeof(Rigidbody), typeof(sdroneController2));
		sound(dropper, 3, false, true);
		Rigidbody body = dropper.GetComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(-10, 0, 0);
		dropper.GetComponent<sdroneController2>().spider = prefab(spider);
		dropper.transform.parent = l.camera.transform;
		dropper.transform.localPosition = new Vector3(8, 6, 3);
		gunner.SetActive(true);
		dropper.SetActive(true);

		HashSet<sDroneFire> shells = new HashSet<sDroneFire>();
		// The union gathers each distinct sDroneFire seen under the gunner on any step until the
		// gunner deactivates. Shells gone by the end still count once, and exactly three must have
		// appeared.
		Assert.True(runUntil(() => { shells.UnionWith(gunner.GetComponentsInChildren<sDroneFire>()); return !gunner.activeSelf; }, 8));
		Assert.Equal(3, shells.Count);
		Assert.True(runUntil(() => controller.virus, 4));
		// Single fails unless exactly one spiderController sits under the marble while virus is
		// set.
		spiderController latched = controller.player.GetComponentsInChildren<spiderController>().Single();
		float t = Time.time;
		run(0.1f);
		// rollBall.dir reads -1 while the spider is latched and 1 again after it lets go, each
		// checked 0.1 s after the change.
		Assert.Equal(-1, controller.player.GetComponent<rollBall>().dir);
		Assert.True(runUntil(() => !controller.virus, 6));
		// The latch lasts about 5 s: virus clears between 4.9 and 5.1 s after it was first seen
		// set.
		Assert.InRange(Time.time - t, 4.9f, 5.1f);
		// The latched spider must compare equal to null, meaning it is gone, and the dropper must
		// be inactive.
		Assert.True(latched == null && !dropper.activeSelf);
		run(0.1f);
		Assert.Equal(1, controller.player.GetComponent<rollBall>().dir);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void pooledRocketsExplodeAndBombsAreDroppedBehind () {
		landed();
		GameObject rocket = make("Rocket", null, typeof(MeshRenderer), typeof(BoxCollider), typeof(rocketLauncher));
		rocketLauncher rl = rocket.GetComponent<rocketLauncher>();
		rl.force = 1;
		rl.flames = particles(make("Flames", rocket));
		// The blast is a separate root object. It serves as rl.exploder on the rocket prefab and
		// also becomes the pool's own explode prefab.
		rl.exploder = particles(make("Blast", null));
		pRocketPool rockets = make("Rocket Pool", null, typeof(pRocketPool)).GetComponent<pRocketPool>();
		rockets.procket = prefab(rocket);
		rockets.exploder = prefab(rl.exploder.gameObject);
		rockets.size = 2;
		rockets.rockets = new List<GameObject>();
		rockets.explodes = new List<GameObject>();
		rockets.gameObject.SetActive(true);
		// Activating the pool with size 2 fills explodes with two entries straight away, before
		// any step.
		Assert.Equal(2, rockets.explodes.Count);
		// launch is set by an animation in the game.
		GameObject fly = rockets.rockets[0];
		// The rocket starts 20 ahead on x and 5 above the marble and is aimed at it. Within 5 s it
		// must deactivate, with no Rigidbody and its renderer hidden.
		fly.transform.position = controller.player.transform.position + new Vector3(20, 5, 0);
		rl = fly.GetComponent<rocketLauncher>();
		rl.target = controller.player;
		rl.launch = true;
		fly.SetActive(true);
		Assert.True(runUntil(() => !fly.activeSelf, 5));
		Assert.True(fly.GetComponent<Rigidbody>() == null && !fly.GetComponent<MeshRenderer>().enabled);

		GameObject bomb = make("Bomb", null, typeof(Rigidbody), typeof(BoxCollider), typeof(MeshRenderer), typeof(timeBomb));
		sound(bomb, 1);
		sound(bomb, 1);
		timeBomb tb = bomb.GetComponent<timeBomb>();
		tb.pbombBlink = make("Blink", bomb, typeof(MeshRenderer), typeof(blink)).GetComponent<blink>();
		particles(tb.exploder = make("Explosion", bomb));
		// The explosion child starts inactive, so its activation later shows that the bomb has
		// gone off.
		tb.exploder.SetActive(false);
		pBombpool pool = make("Bomb Pool", null, typeof(pBombpool)).GetComponent<pBombpool>();
		pool.pbomb = prefab(bomb);
		pool.size = 3;
		pool.bombs = new List<GameObject>();
		GameObject back = make("Droper Back", null, typeof(droperBack));
		back.GetComponent<droperBack>().bombPool = pool.gameObject;
		pool.gameObject.SetActive(true);
		back.SetActive(true);

		GameObject dropped = null;
		// The lambda stores the first active bomb in dropped, allowing 20 s for droperBack's first
		// release.
		Assert.True(runUntil(() => (dropped = pool.bombs.FirstOrDefault(b => b.activeSelf)) != null, 20));
		float t = Time.time;
		// Bombs appear 25 less on x than the marble's current x, to three decimals.
		Assert.Equal(controller.player.transform.position.x - 25, dropped.transform.position.x, 3);
		Assert.True(runUntil(() => dropped.GetComponent<timeBomb>().exploding, 3));
		// The fuse runs about 2 s: exploding turns true 1.9 to 2.1 s after the drop was seen.
		Assert.InRange(Time.time - t, 1.9f, 2.1f);
		Assert.True(dropped.GetComponent<timeBomb>().exploder.activeSelf && !dropped.GetComponent<MeshRenderer>().enabled);
		// dropped compares equal to null once the bomb is destroyed, which must happen within 4 s
		// of it exploding.
		Assert.True(runUntil(() => dropped == null, 4));
		// The next release replaces the destroyed bomb and drops it.
		Assert.True(runUntil(() => pool.bombs[0] != null && pool.bombs[0].activeSelf, 10));
		// The replacement fills slot 0 rather than growing the list, which stays at three.
		Assert.Equal(3, pool.bombs.Count);
		Assert.Equal(controller.player.transform.position.x - 25, pool.bombs[0].transform.position.x, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void disabledModeHoldsTheControlsOffForThreeSecondsDayOrNight () {
		level l = landed();
		marbleMode mode = controller.player.GetComponent<marbleMode>();
		Behaviour[] controls = { l.pool.GetComponent<rotateRamp>(), controller.player.GetComponent<rollBall>() };
		// all(on) holds only when both buttons are active and both behaviours are enabled exactly
		// as on says.
		Func<bool, bool> all = on => controller.stopButton.activeSelf == on && controller.jumpButton.activeSelf == on && controls.All(c => c.enabled == on);
		foreach (bool night in new[] { false, true }) {
			// Sun pitch 10 gives night and 50 gives day here, and runUntil allows 2.1 s for
			// isNight to follow.
			l.sun.transform.rotation = Quaternion.Euler(night ? 10 : 50, 30, 0);
			Assert.True(runUntil(() => controller.isNight == night, 2.1f));
			mode.mode = 2;
			Host.Step(0.02f);
			Assert.True(all(false));
			// Mode 2 still holds 3.12 s after it is set and has ended by 3.32 s. It then returns
			// to mode 1 at night and mode 0 by day.
			run(3.1f);
			Assert.True(all(false));
			Assert.Equal(2, mode.mode);
			run(0.2f);
			Assert.True(all(true));
			Assert.Equal(night ? 1 : 0, mode.mode);
		}
		Assert.Empty(Host.Errors);
	}
}
