/*
 * Tests power-up pickups on a built level. A droper spawns pickups ahead of the marble, and each
 * pickup lands and later times out into a spark. Touching each kind changes shared controller
 * state, the arm and fence rig, the marble's speed or its visibility, all for a limited time.
 * pickup builds a registered prefab, landed waits for the marble to settle, and touch rolls the
 * marble into a fresh copy by tilting Input.acceleration.
 */
using UnityEngine;
using Xunit;

/// <summary>Power-ups.</summary>
public class powerupTests : play {

	/// <summary>A pickup prefab: it falls, lands, times out, and vanishes when touched.</summary>
	static GameObject pickup (string tag) {
		GameObject p = Scenes.make(tag, null, typeof(Rigidbody), typeof(BoxCollider), typeof(MeshRenderer), typeof(Animator), typeof(powerupController), typeof(killMyself), typeof(removeOnColl));
		p.tag = tag;
		Scenes.sound(p, 0.5f);
		GameObject spark = Scenes.make("Spark", null);
		spark.tag = "spark";
		Host.Prefab(spark);
		p.GetComponent<killMyself>().spark = spark;
		// The timeout stays off on the prefab; the droper test expects it to be enabled only once
		// a drop has landed, so a falling pickup cannot expire.
		p.GetComponent<killMyself>().enabled = false;
		p.GetComponent<removeOnColl>().spark = spark;
		Host.Prefab(p);
		return p;
	}

	static void landed () {
		Scenes.buildLevel();
		// beginDetect is used as the sign that the marble has settled. The assert makes a failed
		// landing stop the test here, within 10 s, rather than showing up as a confusing later
		// failure.
		Assert.True(runUntil(() => controller.player.GetComponent<damangeFX>().beginDetect, 10));
	}

	[Fact]
	public void droperDropsPickupsAheadThatLandAndTimeOut () {
		landed();
		GameObject g = Scenes.make("Droper", null, typeof(droper));
		droper d = g.GetComponent<droper>();
		d.drops = new GameObject[] { pickup("speedPU") };
		d.dropType = 1;
		d.enablePU = true;
		d.secondsCheck = 0.5f;
		g.SetActive(true);

		// The first drop is expected 40 units ahead of and 8 above the marble, and it stays
		// unparented while it falls.
		Assert.True(runUntil(() => GameObject.FindGameObjectsWithTag("speedPU").Length > 0, 10));
		GameObject drop = GameObject.FindGameObjectsWithTag("speedPU")[0];
		Vector3 marble = controller.player.transform.position;
		Assert.Equal(marble.x + 40, drop.transform.position.x, 1);
		Assert.Equal(marble.y + 8, drop.transform.position.y, 1);
		Assert.Null(drop.transform.parent);

		// Landing reparents the drop under rampPool within 2 s, at the marble's height. Only then
		// is its timeout enabled and its animator trigger set.
		Assert.True(runUntil(() => drop.transform.parent == controller.rampPool.transform, 2));
		Assert.Equal(marble.y, drop.transform.position.y, 1); // on the platform, as the marble is
		Assert.True(drop.GetComponent<killMyself>().enabled);
		Assert.True(drop.GetComponent<Animator>().GetBool("trigger"));

		// The spot is saved before the drop vanishes, because the spark from the timeout must
		// appear exactly there within 5.1 s.
		Vector3 at = drop.transform.position;
		Assert.True(runUntil(() => !drop, 5.1f));
		Assert.Equal(at, GameObject.FindGameObjectsWithTag("spark")[0].transform.position);
		Assert.Empty(Host.Errors);
	}

	/// <summary>Drops a pickup onto the track ahead and rolls the marble into it: one touch, one spark.</summary>
	static GameObject touch (GameObject prefab) {
		// Sparks are counted first so the final assert proves that this touch made exactly one new
		// spark.
		int sparks = GameObject.FindGameObjectsWithTag("spark").Length;
		GameObject p = Object.Instantiate(prefab, controller.player.transform.position + new Vector3(4, 1, 0), prefab.transform.rotation);
		// A forward tilt rolls the marble into the copy placed 4 ahead and 1 up. The collider
		// turning off marks the touch, and the tilt is then cleared so later steps do not keep
		// rolling.
		Input.acceleration = new Vector3(0, -0.3f, 0);
		Assert.True(runUntil(() => !p.GetComponent<BoxCollider>().enabled, 4));
		Input.acceleration = new Vector3();
		Assert.Equal(sparks + 1, GameObject.FindGameObjectsWithTag("spark").Length);
		return p;
	}

	[Fact]
	public void pickupsBoostLowerArmsRaiseFenceAndHide () {
		landed();
		GameObject arms = Scenes.make("Arms", null, typeof(Animator), typeof(playAnimation), typeof(armFense), typeof(cautionLights));
		armFense af = arms.GetComponent<armFense>();
		af.fense = Scenes.make("Fence", arms);
		af.arm1 = Scenes.make("Arm 1", arms, typeof(MeshRenderer));
		af.arm2 = Scenes.make("Arm 2", arms, typeof(MeshRenderer));
		af.arm1.GetComponent<MeshRenderer>().materials = new Material[] { Scenes.mat("Arm"), Scenes.mat("Green") };
		af.arm2.GetComponent<MeshRenderer>().materials = new Material[] { Scenes.mat("Arm"), Scenes.mat("Green") };
		af.greenOn = Scenes.mat("Green On");
		af.greenOff = Scenes.mat("Green Off");
		GameObject glow = Scenes.make("Glow", arms);
		arms.GetComponent<cautionLights>().glowerSprite = new GameObject[] { glow };
		arms.SetActive(true);
		AlertUI alert = mineTests.alertUI();
		Animator anim = arms.GetComponent<Animator>();
		GameObject marble = controller.player;
		AudioSource[] sounds = marble.GetComponents<AudioSource>();

		// The ramp pickup lowers the arms, plays the marble's third sound, and after 1.1 s shows
		// armsDown, the Green Off light, the glow and the alert. The pickup itself is gone by
		// then.
		GameObject ramp = touch(pickup("RampPU"));
		Assert.Equal(1, GameObject.FindGameObjectsWithTag("spark").Length);
		Assert.False(controller.armsUp);
		Assert.True(sounds[2].isPlaying);
		run(1.1f);
		Assert.True(anim.GetBool("armsDown") && !anim.GetBool("armsUp"));
		Assert.Equal("Green Off", af.arm2.GetComponent<MeshRenderer>().materials[1].name);
		Assert.True(glow.activeSelf && alert.alert && alert.rect.activeSelf && alert.edge.activeSelf);
		Assert.False(ramp);

		// The fence pickup sets armsUp and fenseUp and plays the second sound. Lights and alerts
		// are restored after 1.1 s, but the fence object appears only one second later.
		touch(pickup("FensePU"));
		Assert.True(controller.armsUp && controller.fenseUp);
		Assert.True(sounds[1].isPlaying);
		run(1.1f);
		Assert.True(anim.GetBool("armsUp") && !anim.GetBool("armsDown"));
		Assert.Equal("Green On", af.arm1.GetComponent<MeshRenderer>().materials[1].name);
		Assert.False(af.fense.activeSelf || glow.activeSelf || alert.edge.activeSelf || alert.rect.activeSelf);
		run(1);
		Assert.True(af.fense.activeSelf);

		rollBall roll = marble.GetComponent<rollBall>();
		// Speed and invisibility are taken together. One step applies force 12, the Invisible tag
		// and layer 15, and after 5 s force 3, Player and layer 14 return.
		touch(pickup("speedPU"));
		touch(pickup("invisaPU"));
		Host.Step(0.02f);
		Assert.True(roll.isAcc);
		Assert.Equal(12, roll.force);
		Assert.Equal("Invisible", marble.tag);
		Assert.Equal(15, marble.layer);
		Assert.True(marble.GetComponent<PUpickup>().invisible.activeSelf);
		run(5);
		Assert.False(roll.isAcc);
		Assert.Equal(3, roll.force);
		Assert.Equal("Player", marble.tag);
		Assert.Equal(14, marble.layer);
		Assert.False(marble.GetComponent<PUpickup>().invisible.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void aPickupIsClearedFiveSecondsAfterItIsTaken () {
		landed();
		PUpickup pu = controller.player.GetComponent<PUpickup>();
		touch(pickup("RampPU"));
		// The ramp flag clears within 5.1 s. The fence flag is still set at 4.5 s and is gone by
		// 5.5 s, so the clearing falls between those times.
		Assert.True(runUntil(() => !pu.ramp, 5.1f));
		touch(pickup("FensePU"));
		run(4.5f);
		Assert.True(pu.fense);
		Assert.True(runUntil(() => !pu.fense, 1));
		Assert.Empty(Host.Errors);
	}
}
