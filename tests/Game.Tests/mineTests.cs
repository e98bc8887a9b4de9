/*
 * Tests the blinking mine on a built level. mine sets controller.mineTimer, waits for the marble
 * to land, and places the mine 20 units along z from it. Moving the mine to 3 units starts a
 * countdown that turns on controller.mine, the siren and the alert overlay, and then the mine
 * blows and throws the marble. Moving the mine away and back restarts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Mines.</summary>
public class mineTests : play {

	/// <summary>The alert overlay: mine icon, arms-down edge, flashing rectangle.</summary>
	internal static AlertUI alertUI () {
		GameObject g = Scenes.make("Alert UI", null, typeof(Animator), typeof(AlertUI));
		AlertUI a = g.GetComponent<AlertUI>();
		a.mines = Scenes.make("Mine Icon", g);
		a.edge = Scenes.make("Edge", g);
		a.rect = Scenes.make("Rect", g);
		a.rectFill = Scenes.make("Rect Fill", g);
		a.rectBoarder = Scenes.make("Rect Border", g, typeof(Image));
		a.message = Scenes.make("Message", g);
		g.SetActive(true);
		return a;
	}

	/// <summary>A mine 20 units beside the landed marble; the level's mineTimer as its controller publishes it.</summary>
	static blinkMulti mine (int timer) {
		Scenes.buildLevel();
		// mineTimer is set before the marble lands. The mine is out of range at 20 units, and 0.6
		// s pass before it is returned.
		controller.mineTimer = timer;
		Assert.True(runUntil(() => controller.player.GetComponent<damangeFX>().beginDetect, 10));
		GameObject g = Scenes.make("Mine", null, typeof(MeshRenderer), typeof(blinkMulti));
		Scenes.sound(g, 2);
		g.transform.position = controller.player.transform.position + new Vector3(0, 0, 20);
		blinkMulti b = g.GetComponent<blinkMulti>();
		b.main = Scenes.mat("Main");
		b.off = Scenes.mat("Off");
		b.on = Scenes.mat("On");
		b.alert = Scenes.mat("Alert");
		g.GetComponent<MeshRenderer>().materials = new Material[] { b.main, b.off };
		b.mn = 1;
		b.exploder = Scenes.make("Exploder", g);
		Scenes.particles(b.exploder);
		g.SetActive(true);
		run(0.6f);
		return b;
	}

	/// <summary>
	/// Places the mine at a fixed z offset from the marble's current position, which may be moving.
	/// </summary>
	static void move (blinkMulti b, float z) {
		b.transform.position = controller.player.transform.position + new Vector3(0, 0, z);
	}

	[Fact]
	public void mineCountsDownNearThenBlowsAndAlerts () {
		blinkMulti b = mine(8);
		GameObject g = Scenes.make("Alert Audio", null, typeof(AlertAudio));
		AudioSource siren = Scenes.sound(g, 0.5f);
		g.GetComponent<AlertAudio>().source = siren;
		g.SetActive(true);
		AlertUI ui = alertUI();
		run(0.5f);
		// At 20 units nothing is on. Within 0.5 s at 3 units, the alert is up and the mine's
		// materials change to Alert and On.
		Assert.False(controller.mine || siren.isPlaying || ui.mines.activeSelf || ui.rectFill.activeSelf);

		move(b, 3);
		run(0.5f);
		Assert.True(controller.mine && siren.isPlaying && ui.mines.activeSelf && ui.rectFill.activeSelf && ui.rect.activeSelf);
		Material[] m = b.GetComponent<MeshRenderer>().materials;
		Assert.Equal(new[] { "Alert", "On" }, new[] { m[0].name, m[1].name });
		// With timer 8, the mine has not blown 1.9 s after coming near and must blow within the
		// next 0.6 s, damaging the marble and hiding its own mesh.
		run(1.4f);
		Assert.False(b.exploder.activeSelf);

		Rigidbody rb = controller.player.GetComponent<Rigidbody>();
		Assert.True(runUntil(() => b.exploder.activeSelf, 0.6f));
		Assert.True(controller.player.GetComponents<AudioSource>()[3].isPlaying);
		Assert.True(controller.player.GetComponent<damangeFX>().damageFX.GetComponent<ParticleSystem>().isPlaying);
		Assert.True(b.exploder.GetComponent<ParticleSystem>().isPlaying && b.GetComponents<AudioSource>()[0].isPlaying);
		Assert.False(b.GetComponent<MeshRenderer>().enabled);
		// One 0.02 s step after the blast, the marble gains more than 5 upward and more than 5
		// toward minus z.
		Vector3 v = rb.velocity;
		Host.Step(0.02f);
		Assert.True(rb.velocity.y - v.y > 5 && rb.velocity.z - v.z < -5);

		// Another 1.5 s later, the mine flag, siren and icon are all off again.
		run(1.5f);
		Assert.False(controller.mine || siren.isPlaying || ui.mines.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void leavingTheMineRestartsTheCountdown () {
		// With timer 4, the mine is near for 0.8 s, away for 0.5 s, then near again. It blows 1 to
		// 1.4 s after returning, so the earlier 0.8 s near it does not count.
		blinkMulti b = mine(4);
		move(b, 3);
		run(0.8f);
		move(b, 20);
		run(0.5f);
		move(b, 3);
		float back = Time.time;
		Assert.True(runUntil(() => b.exploder.activeSelf, 2));
		Assert.InRange(Time.time - back, 1, 1.4f);
	}
}
