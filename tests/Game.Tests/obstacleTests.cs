/*
 * Tests each track obstacle alone. A platform-tagged piece with a floor collider gets its obstacle
 * parts as children, is turned and enabled by deploy, and the marble is spawned beside it. Each
 * test then moves the marble in and out of range and checks animator parameters, colliders,
 * sounds, particles and the marble's velocity over simulated time. marble sets controller.player
 * and controller.camera, which the obstacles and the helpers read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The track obstacles. Each is built under its ramp piece, enabled as rampBuilder.deployRamp does,
/// with the game's marble beside it. A piece is turned as the models are (local y across the ramp, local z up).
/// </summary>
public class obstacleTests : play {

	/// <summary>A ramp piece, inactive, with its floor (the stand-in's boxes do not turn, so the size is the world one).</summary>
	static GameObject piece (string name, params Type[] parts) {
		GameObject p = Scenes.make(name, null, parts);
		p.tag = "platform";
		// The floor is 20 along x and 10 along z, tagged platform, and the piece stays inactive
		// until deploy.
		p.AddComponent<BoxCollider>().size = new Vector3(20, 1, 10);
		return p;
	}

	/// <summary>A part of an obstacle, `up` above its parent.</summary>
	static GameObject part (string name, GameObject parent, float up, params Type[] parts) {
		GameObject g = Scenes.make(name, parent, parts);
		// The offset is along local z, so it becomes height once deploy turns the piece.
		g.transform.localPosition = new Vector3(0, 0, up);
		return g;
	}

	static void deploy (GameObject p) {
		// Turning 270 degrees about x maps local z to world y and local y to world minus z. One
		// 0.02 s frame follows so the piece's components start.
		p.transform.rotation = Quaternion.Euler(270, 0, 0);
		p.SetActive(true);
		run(0.02f);
	}

	/// <summary>The marble as track spawns it; held (kinematic) where only its distance counts.</summary>
	static GameObject marble (bool held) {
		controller.camera = Scenes.make("Camera", null, typeof(BlurOptimized));
		// The marble spawns at (2.5, 1, 0), on the floor of a piece at the origin.
		controller.player = Object.Instantiate(Scenes.marble(), new Vector3(2.5f, 1, 0), Quaternion.Euler(0, 0, 0));
		controller.player.GetComponent<Rigidbody>().isKinematic = held;
		return controller.player;
	}

	static void place (GameObject m, GameObject near, float x, float y = 0, float vx = 0) {
		// Keeps the marble's z, offsets it by x and y from the given object, and replaces its
		// whole velocity with vx along x.
		m.transform.position = near.transform.position + new Vector3(x, y, 0);
		m.GetComponent<Rigidbody>().velocity = new Vector3(vx, 0, 0);
	}

	static bool playing (GameObject g) {
		return g.GetComponent<AudioSource>().isPlaying;
	}

	[Fact]
	public void trapDoorOpensNearTheMarbleWithOneSoundAndLightsCloser () {
		GameObject m = marble(true);
		GameObject p = piece("Sink", typeof(Animator), typeof(sinkController));
		Scenes.sound(p, 1);
		GameObject lights = Scenes.make("Lights", p, typeof(Animator), typeof(sinkLightController));
		lights.GetComponent<sinkLightController>().sink = p.GetComponent<sinkController>();
		Animator doors = p.GetComponent<Animator>(), glow = lights.GetComponent<Animator>();
		// At x 30 the doors stay closed and silent. At 13 they open with one sound, and at 5 the
		// lights come on within 1.2 s, by which time the sound has ended.
		m.transform.position = new Vector3(30, 1, 0);
		deploy(p);
		run(0.2f);
		Assert.True(doors.GetBool("close") && !doors.GetBool("open") && !glow.GetBool("lights") && !playing(p));

		m.transform.position = new Vector3(13, 1, 0);
		run(0.2f);
		Assert.True(doors.GetBool("open") && !doors.GetBool("close") && !glow.GetBool("lights") && playing(p));
		m.transform.position = new Vector3(5, 1, 0);
		run(1.2f);
		Assert.True(doors.GetBool("open") && glow.GetBool("lights"));
		Assert.False(playing(p));

		// Moving away closes the doors, and returning opens them with the sound again.
		m.transform.position = new Vector3(30, 1, 0);
		run(0.2f);
		Assert.True(doors.GetBool("close") && !doors.GetBool("open"));
		m.transform.position = new Vector3(5, 1, 0);
		run(0.2f);
		Assert.True(doors.GetBool("open") && playing(p));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void canonLocksOnFiresItsLaserAtTheMarbleAndFiresAgain () {
		controller.highGraphics = true;
		GameObject m = marble(true);
		GameObject p = piece("Canon");
		GameObject canon = part("Canon", p, 0, typeof(CanonRing));
		CanonRing ring = canon.GetComponent<CanonRing>();
		ring.on = Scenes.mat("On");
		ring.off = Scenes.mat("Off");
		GameObject[] rings = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			rings[i] = Scenes.make("Ring", canon, typeof(MeshRenderer));
		}
		ring.ring1 = rings[0];
		ring.ring2 = rings[1];
		ring.ring3 = rings[2];
		ring.ring4 = rings[3];
		Material core = Scenes.mat("Core");
		Scenes.make("Core", canon, typeof(CanonCore)).GetComponent<CanonCore>().canonMaterial = core;
		GameObject top = part("Top", canon, 3);
		CanonHead head = part("Head", top, 0, typeof(CanonHead)).GetComponent<CanonHead>();
		head.topParent = top;
		GameObject shot = head.laser = part("Laser", head.gameObject, 1.5f, typeof(Rigidbody), typeof(BoxCollider), typeof(TrailRenderer), typeof(laserFire));
		shot.tag = "enemyProj";
		shot.SetActive(false);
		shot.GetComponent<Rigidbody>().useGravity = false;
		Scenes.sound(shot, 1);
		laserFire fire = shot.GetComponent<laserFire>();
		fire.force = 20;
		fire.popStart = Scenes.particles(Scenes.make("Pop", head.gameObject), false, false);
		fire.line = Scenes.make("Line", shot);
		Scenes.particles(fire.line);
		fire.laserBreaks = Scenes.make("Breaks", canon);
		fire.laserBreaks.SetActive(false);
		CanonLaser aim = Scenes.make("Aim", head.gameObject, typeof(LineRenderer), typeof(CanonLaser)).GetComponent<CanonLaser>();
		aim.endLine = shot;
		deploy(p);

		// The canon top sits within 4.5 across the ramp.
		Assert.InRange(top.transform.localPosition.y, -4.5f, 4.5f);
		// With the marble 8 ahead of the head, the lit ring advances one step per 0.2 s, from 0 to
		// 3. The core then has emission 5 and a texture offset between 0.35 and 0.45, and no shot
		// has fired yet.
		place(m, head.gameObject, 8);
		string[] lit = new string[4];
		for (int i = 0; i < 4; i++) {
			lit[i] = Array.FindIndex(rings, r => r.GetComponent<MeshRenderer>().material.name == "On") + "";
			run(0.2f);
		}
		Assert.Equal(new[] { "0", "1", "2", "3" }, lit);
		Assert.Equal(5, core.GetFloat("Emission"));
		Assert.InRange(core.GetTextureOffset("_MainTex").x, 0.35f, 0.45f);
		Assert.False(shot.activeSelf);

		// The laser fires only after more than 2 s in all and hits the marble, starting its Damage
		// particles and placing the breaks 0.4 to 0.8 from it. The aim line ends at the shot, and
		// the shot goes off and fires again within 2.1 s each.
		Assert.True(runUntil(() => shot.activeSelf, 1.3f));
		Assert.True(Time.time > 2);
		Assert.True(runUntil(() => fire.laserBreaks.activeSelf, 1));
		Assert.True(m.transform.Find("Damage").GetComponent<ParticleSystem>().isPlaying);
		Assert.InRange((fire.laserBreaks.transform.position - m.transform.position).magnitude, 0.4f, 0.8f);
		Assert.Equal(shot.transform.position, aim.GetComponent<LineRenderer>().GetPosition(1));
		Assert.True(runUntil(() => !shot.activeSelf, 2.1f));
		Assert.True(runUntil(() => shot.activeSelf, 2.1f));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void firewallFlamesComeAndGoAndThrowTheMarbleBack () {
		controller.highGraphics = true;
		GameObject m = marble(false);
		GameObject p = piece("Firewall");
		GameObject wall = part("Wall", p, 2, typeof(BoxCollider), typeof(firewallActivator));
		wall.tag = "firewall";
		wall.GetComponent<BoxCollider>().size = new Vector3(1, 3, 1);
		firewallActivator fw = wall.GetComponent<firewallActivator>();
		fw.coll = wall.GetComponent<BoxCollider>();
		fw.flames = Scenes.make("Flames", wall);
		GameObject fwr = Scenes.make("flameFWR", fw.flames);
		fw.smoke = Scenes.make("Smoke", wall);
		fw.flamesSound = Scenes.sound(wall, 1, true, true);
		fw.limit1 = -4;
		fw.limit2 = 4;
		// At deploy the flames, their flameFWR child, the smoke and the collider are on, and the
		// wall lies between limit1 and limit2 across the ramp. The flame sound stays disabled
		// until the marble touches the wall.
		m.transform.position = new Vector3(30, 1, 0);
		deploy(p);
		Assert.True(fw.coll.enabled && fw.flames.activeSelf && fwr.activeSelf && fw.smoke.activeSelf);
		Assert.InRange(wall.transform.localPosition.y, -4, 4);
		Assert.False(fw.flamesSound.enabled);

		// Rolling into the wall at 1 unit/s, the marble is thrown back faster than 2 within 0.2 s
		// and the sound is enabled. The collider and flames then go off and come back within 2.1 s
		// each.
		place(m, wall, -1.02f, -1, 1);
		Assert.True(runUntil(() => m.GetComponent<Rigidbody>().velocity.x < -2, 0.2f));
		Assert.True(fw.flamesSound.enabled);
		Assert.True(runUntil(() => !fw.coll.enabled, 2.1f));
		Assert.False(fw.flames.activeSelf);
		Assert.True(runUntil(() => fw.coll.enabled, 2.1f));
		Assert.True(fw.flames.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void grenadeLauncherDropsBurstsOfFourBombsThatBlowTheMarbleAway () {
		GameObject m = marble(false);
		GameObject p = piece("Grenade Launcher");
		GameObject arm = Scenes.make("Arm", p);
		glLauncherController gl = part("Launcher", arm, 3, typeof(glLauncherController)).GetComponent<glLauncherController>();
		gl.topParent = arm;
		gl.forceOver = 1;
		GameObject bomb = gl.pbomb = Scenes.make("Time Bomb", null, typeof(Rigidbody), typeof(BoxCollider), typeof(timeBomb));
		bomb.tag = "pbomb";
		Scenes.sound(bomb, 1);
		Scenes.sound(bomb, 1);
		Scenes.make("Shell", bomb, typeof(MeshRenderer));
		bomb.GetComponent<timeBomb>().exploder = Scenes.make("Explosion", bomb);
		Scenes.particles(bomb.GetComponent<timeBomb>().exploder);
		Host.Prefab(bomb);
		// The piece sits at x -100 with the marble 2.5 from it, and place then puts the marble 2.5
		// along x and 2 below the launcher.
		p.transform.position = new Vector3(-100, 0, 0);
		m.transform.position = new Vector3(-97.5f, 0, 0);
		deploy(p);
		place(m, gl.gameObject, 2.5f, -2);
		run(0.1f);
		// One bomb appears within 0.1 s, thrown toward the marble, and there are four by 1.6 s.
		GameObject first = Assert.Single(GameObject.FindGameObjectsWithTag("pbomb"));
		Assert.True(first.GetComponent<Rigidbody>().velocity.x > 0); // pushed toward the marble
		run(1.5f);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("pbomb").Length);

		// The first bomb explodes within another 0.5 s, hides its shell, damages the marble, and
		// one frame later drives it away from the bomb faster than 5.
		timeBomb tb = first.GetComponent<timeBomb>();
		Assert.True(runUntil(() => tb.exploding, 0.5f));
		Assert.True(tb.exploder.activeSelf);
		Assert.False(first.GetComponentsInChildren<MeshRenderer>()[0].enabled);
		Assert.True(m.transform.Find("Damage").GetComponent<ParticleSystem>().isPlaying);
		Vector3 away = m.transform.position - first.transform.position;
		run(0.02f);
		Vector3 v = m.GetComponent<Rigidbody>().velocity;
		Assert.True(v.magnitude > 5 && v.x * away.x > 0);

		// With the marble held 8 along, four bombs are still tagged at 2.7 s. Assert.False(first)
		// passes once the bomb is destroyed, since a destroyed Unity object compares as false, yet
		// the count is still four.
		m.GetComponent<Rigidbody>().isKinematic = true;
		m.transform.position = p.transform.position + new Vector3(8, 1, 0);
		run(2.7f);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("pbomb").Length);
		run(0.4f);
		Assert.False(first);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("pbomb").Length);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void windBlowsTheMarbleAcrossOnlyWhenItIsNear () {
		GameObject m = marble(false);
		GameObject p = piece("Wind");
		GameObject fan = part("Fan", p, 1, typeof(windController));
		windController w = fan.GetComponent<windController>();
		w.wind = Scenes.particles(Scenes.make("Air", fan), true);
		Scenes.sound(fan, 1);
		// At 8 along, the marble is out of range, so it gets no push along z and the fan makes no
		// sound.
		m.transform.position = new Vector3(8, 1, 0);
		deploy(p);
		// The particle start speed is ±30, so dir is +1 or -1 and gives the side the wind blows
		// toward.
		float dir = w.wind.startSpeed / 30;
		Assert.Equal(1, Math.Abs(dir));
		Assert.InRange(fan.transform.localPosition.y, -4.5f, 4.5f);
		run(0.2f);
		Assert.Equal(0, m.GetComponent<Rigidbody>().velocity.z);
		Assert.False(playing(fan));

		// At 1.5 from the fan, the marble gains more than 1 along z in dir's sign and the fan
		// plays. Retagged Invisible, it is no longer pushed even next to the fan.
		place(m, fan, 1.5f);
		run(0.2f);
		Assert.True(m.GetComponent<Rigidbody>().velocity.z * dir > 1);
		Assert.True(playing(fan));
		m.tag = "Invisible";
		run(0.04f);
		place(m, fan, 1.5f);
		run(0.2f);
		Assert.Equal(0, m.GetComponent<Rigidbody>().velocity.z);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void bulldozerHeadStrokesOutAndBackWithSmokeOnTheWayOut () {
		marble(true);
		GameObject p = piece("Pusher");
		pusherController dozer = part("Bulldozer", p, 2, typeof(pusherController)).GetComponent<pusherController>();
		dozer.smoke = Scenes.particles(dozer.gameObject);
		dozer.movingHead = Scenes.make("Head", dozer.gameObject, typeof(Rigidbody), typeof(BoxCollider));
		Rigidbody head = dozer.movingHead.GetComponent<Rigidbody>();
		head.useGravity = false;
		deploy(p);
		// At 0.6 s the head moves out at -5 along x with smoke on. By 1.6 s it returns at +5 with
		// smoke off, and by 2.8 s it is heading out again.
		run(0.6f);
		Assert.InRange(dozer.movingHead.transform.localPosition.x, -4, -2);
		Assert.Equal(-5, head.velocity.x);
		Assert.True(dozer.smoke.enableEmission);
		run(1);
		Assert.Equal(5, head.velocity.x);
		Assert.False(dozer.smoke.enableEmission);
		Assert.InRange(dozer.movingHead.transform.localPosition.x, -6, -4);
		run(1.2f);
		Assert.Equal(-5, head.velocity.x);
		Assert.True(dozer.smoke.enableEmission);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void bulldozerRamsTheMarbleWhenItsStateGoesForward () {
		controller.highGraphics = true;
		GameObject m = marble(false);
		GameObject p = piece("Pusher");
		GameObject dozer = part("Bulldozer", p, 1, typeof(Animator), typeof(BoxCollider), typeof(BoxCollider), typeof(pusher2Controller), typeof(catipController));
		pusher2Controller pc = dozer.GetComponent<pusher2Controller>();
		BoxCollider[] blades = dozer.GetComponents<BoxCollider>();
		// blades[0] is centred 2 toward -x and blades[1] at the centre, and the two states switch
		// which one is enabled.
		blades[0].center = new Vector3(-2, 0, 0);
		blades[0].size = blades[1].size = new Vector3(1, 2, 2);
		pc.t1 = Scenes.make("Trail 1", dozer);
		pc.t2 = Scenes.make("Trail 2", dozer);
		pc.arms = Scenes.make("Arms", dozer, typeof(Animator)).GetComponent<Animator>();
		pc.arms.AddTransition("change", "Change");
		Animator state = dozer.GetComponent<Animator>();
		state.AddStateBehaviour("Pusher2Forward", new pusher2Forward());
		GameObject tracks = dozer.GetComponent<catipController>().materialRef = Scenes.make("Tracks", dozer, typeof(MeshRenderer));
		Material strip = Scenes.mat("Strip");
		tracks.GetComponent<MeshRenderer>().materials = new[] { Scenes.mat("A"), Scenes.mat("B"), Scenes.mat("C"), strip };
		deploy(p);
		// Playing Forward then Back before the first frame leaves the dozer in Back, with
		// blades[1] and trail 2 on and the marble 2 toward -x at rest. The track strip's offset
		// shows on the renderer's materials[3] but not on the Strip material passed in.
		state.Play("Pusher2Forward", 0);
		state.Play("Pusher2Back", 0);
		run(0.02f);
		place(m, dozer, -2);
		run(0.2f);
		Assert.False(blades[0].enabled);
		Assert.True(blades[1].enabled && pc.t2.activeSelf && !pc.t1.activeSelf);
		Assert.Equal(0, m.GetComponent<Rigidbody>().velocity.x);
		Assert.InRange(tracks.GetComponent<MeshRenderer>().materials[3].GetTextureOffset("_MainTex").x, -0.5f, -0.3f);
		Assert.Equal(0, strip.GetTextureOffset("_MainTex").x);

		// Within 0.06 s, Forward sets the forward bool, swaps colliders and trails, restarts the
		// arms' Change state and knocks the marble toward -x. Back clears forward and blades[0]
		// within 0.04 s.
		state.Play("Pusher2Forward", 0);
		run(0.06f);
		Assert.True(state.GetBool("forward") && blades[0].enabled && !blades[1].enabled && pc.t1.activeSelf && !pc.t2.activeSelf);
		Assert.InRange(pc.arms.GetCurrentAnimatorStateInfo(0).normalizedTime, 0, 0.1f);
		Assert.True(pc.arms.GetCurrentAnimatorStateInfo(0).IsName("Change"));
		Assert.True(m.GetComponent<Rigidbody>().velocity.x < -0.3f);
		state.Play("Pusher2Back", 0);
		run(0.04f);
		Assert.False(state.GetBool("forward") || blades[0].enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void teleporterSendsTheMarbleToAMovingExitAside () {
		GameObject m = marble(false);
		GameObject p = piece("Teleporter");
		GameObject portal = part("Portal", p, 1, typeof(BoxCollider), typeof(teleporterController));
		// The portal sits 5 toward -x and both exits 5 toward +x, all 1 up.
		portal.transform.localPosition = new Vector3(-5, 0, 1);
		teleporterController t = portal.GetComponent<teleporterController>();
		t.tracker1 = part("Exit 1", p, 1).transform;
		t.tracker2 = part("Exit 2", p, 1).transform;
		t.tracker1.localPosition = t.tracker2.localPosition = new Vector3(5, 0, 1);
		t.teleportEffectIn = part("Effect In", p, 1);
		t.teleportEffectOut = part("Effect Out", p, 1);
		Scenes.particles(t.teleportEffectIn, true, false).duration = 1;
		Scenes.particles(t.teleportEffectOut, true, false).duration = 1;
		t.psEffects = new[] { Scenes.make("Glow", portal) };
		deploy(p);
		Assert.False(t.psEffects[0].activeSelf || t.teleportEffectIn.activeSelf);
		// Within 0.2 s the upper exit has moved to between 3 above the portal's across position
		// and 9.
		float y = portal.transform.localPosition.y, exit = t.tracker1.localPosition.y;
		run(0.2f);
		Assert.NotEqual(exit, t.tracker1.localPosition.y);
		Assert.InRange(t.tracker1.localPosition.y, y + 3, 9);
		// The lower exit mirrors it, between 3 under the portal and depth 9.
		float low = t.tracker2.localPosition.y;
		Assert.InRange(low, -9, y - 3);
		run(0.2f);
		Assert.NotEqual(low, t.tracker2.localPosition.y);
		Assert.InRange(t.tracker2.localPosition.y, -9, y - 3);

		// Rolling into the portal puts the marble at x 5 and at least 3 along z from the portal,
		// with the in effect on the marble and the out effect on. Both effects end after their 1 s
		// duration.
		place(m, portal, -1.02f, 0, 1);
		Assert.True(runUntil(() => t.teleportEffectIn.activeSelf, 0.2f));
		Assert.InRange((t.teleportEffectIn.transform.position - m.transform.position).magnitude, 0, 1e-4f);
		Assert.Equal(5, m.transform.position.x, 3);
		Assert.True(Math.Abs(m.transform.position.z - portal.transform.position.z) >= 3);
		Assert.True(t.teleportEffectOut.activeSelf);
		run(1.1f);
		Assert.False(t.teleportEffectIn.activeSelf || t.teleportEffectOut.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void liftRisesWithItsDeckAndSinksWhenTheMarbleIsFar () {
		GameObject m = marble(true);
		GameObject p = piece("Elevator");
		GameObject lift = part("Lift", p, 1, typeof(Animator), typeof(elevatorController));
		elevatorController e = lift.GetComponent<elevatorController>();
		e.boxCollider = Scenes.make("Deck", lift);
		e.playMe = Scenes.sound(lift, 1);
		Animator a = lift.GetComponent<Animator>();
		a.AddStateBehaviour("LiftUp", new elevatorDetect());
		a.AddTransition("up", "LiftUp");
		a.AddTransition("down", "LiftDown");
		// Once isUp is set the deck has a BoxCollider of fixed size and centre, and the lift sound
		// plays a moment later.
		deploy(p);
		Assert.True(runUntil(() => a.GetBool("isUp"), 3));
		BoxCollider deck = e.boxCollider.GetComponent<BoxCollider>();
		Assert.Equal(new Vector3(1.94f, 1.94f, 0.146f), deck.size);
		Assert.Equal(new Vector3(0, 0, -0.135f), deck.center);
		run(0.04f);
		Assert.True(e.playMe.isPlaying);

		// With the marble 30 away, the deck collider is removed within 1.1 s and the lift goes to
		// LiftDown with isUp false. It rises again within 3 s with the collider back.
		m.transform.position = new Vector3(30, 1, 0);
		Assert.True(runUntil(() => !e.boxCollider.GetComponent<BoxCollider>(), 1.1f));
		Assert.True(a.GetCurrentAnimatorStateInfo(0).IsName("LiftDown"));
		Assert.False(a.GetBool("isUp"));
		Assert.True(runUntil(() => a.GetBool("isUp"), 3));
		Assert.True(e.boxCollider.GetComponent<BoxCollider>());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void moonDoorsSwitchEveryOneToThreeSecondsAlsoAfterReuse () {
		marble(true);
		GameObject p = piece("Moon Doors");
		Animator doors = part("Doors", p, 0, typeof(Animator), typeof(openFenseController)).GetComponent<Animator>();
		doors.AddTransition("switch", "Switch");
		deploy(p);
		// Each round covers 10 s (500 steps of 0.02 s) and records when Switch starts, meaning
		// normalized time is under 0.03. It needs at least four starts, each 0.98 to 3.02 s apart.
		// Reactivating the piece repeats the check.
		for (int reuse = 0; reuse < 2; reuse++) {
			List<float> at = new List<float>();
			for (int i = 0; i < 500; i++) {
				AnimatorStateInfo now = doors.GetCurrentAnimatorStateInfo(0);
				if (now.IsName("Switch") && now.normalizedTime < 0.03f) {
					at.Add(Time.time);
				}
				run(0.02f);
			}
			Assert.True(at.Count >= 4);
			for (int i = 1; i < at.Count; i++) {
				Assert.InRange(at[i] - at[i - 1], 0.98f, 3.02f);
			}
			p.SetActive(false);
			p.SetActive(true);
			run(0.02f);
		}
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Each spike starts in its Spike state with a completion detector and stays inactive until the
	/// ramp controller places it.
	/// </summary>
	static GameObject spike (string name, GameObject ramp, bool side) {
		GameObject s = part(name, ramp, 0, typeof(Animator), typeof(spikeController));
		s.GetComponent<spikeController>().side = side;
		Scenes.sound(s, 0.5f);
		s.GetComponent<Animator>().Play("Spike", 0);
		s.GetComponent<Animator>().AddStateBehaviour("Spike", new spikeCompleteDetector());
		s.SetActive(false);
		return s;
	}

	[Fact]
	public void spikesRamOutAtNewPlacesEachSecondOneSoundAtATime () {
		GameObject m = marble(true);
		GameObject p = piece("Spikes");
		spikeRampController s = part("Spikes", p, 0, typeof(spikeRampController)).GetComponent<spikeRampController>();
		s.spike1 = spike("Spike 1", s.gameObject, true);
		s.spike2 = spike("Spike 2", s.gameObject, false);
		deploy(p);
		// On deploy both spikes are out. Spike 1, with side true, is on positive y up to 6.3 and 1
		// to 4 toward -x, and spike 2 is on negative y. Only spike 1 sounds.
		Vector3 first = s.spike1.transform.localPosition;
		Assert.True(s.spike1.activeSelf && s.spike2.activeSelf);
		Assert.InRange(first.y, 0, 6.3f);
		Assert.InRange(s.spike2.transform.localPosition.y, -6.3f, 0);
		Assert.InRange(first.x, -4, -1);
		Assert.True(playing(s.spike1));
		Assert.False(playing(s.spike2));

		// The complete bool stays false. Spike 1 leaves between 0.9 and 1.1 s, comes back within
		// 1.1 s at a new place on its own side, and complete is false again.
		run(0.9f);
		Assert.False(s.spike1.GetComponent<Animator>().GetBool("complete"));
		Assert.True(runUntil(() => !s.spike1.activeSelf, 0.2f));
		Assert.True(runUntil(() => s.spike1.activeSelf, 1.1f));
		Assert.NotEqual(first, s.spike1.transform.localPosition);
		Assert.InRange(s.spike1.transform.localPosition.y, 0, 6.3f);
		Assert.False(s.spike1.GetComponent<Animator>().GetBool("complete"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void twirlerOpensItsArmsOnATimerAndWhirsNearTheMarble () {
		GameObject m = marble(true);
		GameObject p = piece("Twirler");
		GameObject tw = part("Twirler", p, 1, typeof(Animator), typeof(twirlerController));
		Scenes.sound(tw, 0.5f);
		twirlerController t = tw.GetComponent<twirlerController>();
		t.blades = new[] { Scenes.particles(Scenes.make("Blade", tw), true) };
		Animator a = tw.GetComponent<Animator>();
		a.AddStateBehaviour("twirler", new twirlerOpenDetector());
		a.AddStateBehaviour("twirler 0", new twirlerOpenDetector());
		a.AddTransition("trigger", "twirler");
		deploy(p);
		// Next to the marble, the blade particles are not emitting yet and the twirler sits within
		// 3.3 across. Within 0.04 s isOpen is set and the sound plays.
		place(m, tw, 2);
		Assert.False(controller.getemission(t.blades[0]));
		Assert.InRange(tw.transform.localPosition.y, -3.3f, 3.3f);
		run(0.04f);
		Assert.True(a.GetBool("isOpen"));
		Assert.True(playing(tw));

		// Playing twirler 0 clears isOpen and stops the sound within 0.6 s. The arms open again
		// within 3 s and the sound resumes.
		a.Play("twirler 0", 0);
		run(0.6f);
		Assert.False(a.GetBool("isOpen") || playing(tw));
		Assert.True(runUntil(() => a.GetBool("isOpen"), 3));
		run(0.04f);
		Assert.True(playing(tw));
		Assert.Empty(Host.Errors);
	}
}
