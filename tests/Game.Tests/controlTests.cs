/*
 * Drives one level through tilt, jump and boost, and checks the marble, the ramp, a speed-bar HUD
 * and a camera-facing object. The HUD is built by hand and given the ramp's rotateRamp as its
 * speed source. The test then waits for damangeFX to begin detecting and feeds Input.acceleration
 * and the Jump button while stepping the Host clock. controller.virus and roll.jumpEnabled are
 * flipped partway through, so the checks depend on the order they run in.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Control.</summary>
public class controlTests : play {

	/// <summary>
	/// Counts the bars that are active themselves. moreBars and moreBars2 start empty here, so any
	/// bar counted was added by barsController.
	/// </summary>
	static int lit (List<GameObject> bars) {
		return bars.Count(b => b.activeSelf);
	}

	[Fact]
	public void tiltJumpAndBoostDriveTheMarble () {
		Scenes.level l = Scenes.buildLevel();
		GameObject hud = Scenes.make("Bars", null, typeof(barsController));
		barsController bars = hud.GetComponent<barsController>();
		bars.bars = Enumerable.Range(0, 25).Select(i => Scenes.make("Bar", hud, typeof(RectTransform))).ToArray();
		bars.moreBars = new List<GameObject>();
		bars.moreBars2 = new List<GameObject>();
		bars.getSpeed = l.pool.GetComponent<rotateRamp>();
		GameObject face = Scenes.make("Face", null, typeof(lookatCamera));
		face.transform.position = new Vector3(0, 60, 30);
		hud.SetActive(true);
		face.SetActive(true);
		GameObject m = controller.player;
		rollBall roll = m.GetComponent<rollBall>();
		Rigidbody rb = m.GetComponent<Rigidbody>();
		Transform ramp = l.pool.transform;
		Assert.True(runUntil(() => m.GetComponent<damangeFX>().beginDetect, 6));

		Input.acceleration = new Vector3(1, -0.6f, 0);
		run(2);
		Assert.InRange(ramp.eulerAngles.x, 29.5f, 30);
		Assert.InRange(rb.velocity.x, 17, 19);
		Assert.Equal(new[] { 40, 0 }, new[] { lit(bars.moreBars), lit(bars.moreBars2) });
		// With virus set, the same tilt turns the ramp to about 330 degrees (-30) instead of 30,
		// and the marble runs back along x. The lit bars move from the first list to the second.
		controller.virus = true;
		run(2.5f);
		Assert.InRange(ramp.eulerAngles.x, 330, 330.5f);
		Assert.InRange(rb.velocity.x, -5, -4);
		Assert.Equal(new[] { 0, 40 }, new[] { lit(bars.moreBars), lit(bars.moreBars2) });
		controller.virus = false;
		Input.acceleration = new Vector3();

		Animator anim = m.GetComponent<Animator>();
		// With jumping off, holding Jump for 0.2 s must neither start the jump state nor lift the
		// marble. Turning it back on makes the very next step jump while the button is still held.
		roll.jumpEnabled = false;
		Input.SetButton("Jump", true);
		run(0.2f);
		Assert.False(anim.GetCurrentAnimatorStateInfo(0).IsName("MarbleJump"));
		Assert.Equal(0, rb.velocity.y);
		roll.jumpEnabled = true;
		Host.Step(0.02f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("MarbleJump"));
		Assert.True(rb.velocity.y > 5 && roll.jumpPS.GetComponent<AudioSource>().isPlaying);
		run(0.9f);
		// The jump clip is near its end after about 0.9 s and has restarted 0.2 s later.
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f);
		run(0.2f);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.2f);
		Input.SetButton("Jump", false);

		roll.accelerate = true;
		Host.Step(0.02f);
		Assert.Equal(12, roll.force);
		// A boost of 12 outlasts 4.92 s but has dropped back to 3 by 5.12 s after it began.
		run(4.9f);
		Assert.Equal(12, roll.force);
		run(0.2f);
		Assert.Equal(3, roll.force);
		Assert.Equal(0, (m.transform.position - l.camera.transform.position).magnitude);
		Vector3 look = (l.camera.transform.position - face.transform.position).normalized - face.transform.forward;
		Assert.True(look.magnitude < 1e-3f);
		Assert.Empty(Host.Errors);
	}
}
