using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Speed limit and brake.</summary>
public class brakeTests : play {

	[Fact]
	public void brakeHoldsTenAndLatchesAbove85 () {
		Scenes.level l = Scenes.buildLevel();
		GameObject m = controller.player;
		rollBall roll = m.GetComponent<rollBall>();
		ballstop brake = m.GetComponent<ballstop>();
		Rigidbody rb = m.GetComponent<Rigidbody>();
		Text display = l.speed.numberDisplayer.GetComponent<Text>();
		// The slowdown that one frame's Update pushes, in tenths, after the marble is set to v.
		Func<float, int> kick = v => {
			rb.velocity = new Vector3(v, 0, 0);
			Host.Step(0.02f);
			float before = rb.velocity.x;
			Host.Step(0.02f);
			return (int)Math.Round((before - rb.velocity.x) * 10);
		};
		Assert.True(runUntil(() => m.GetComponent<damangeFX>().beginDetect, 6));
		rb.velocity = new Vector3(30, 0, 0);
		run(0.1f);
		Assert.Equal("51", display.text);

		l.stop.onClick.Invoke();
		run(1);
		Assert.Equal(10, roll.cSpeed);
		Assert.Equal("17", display.text);
		Assert.True(brake.slowPS.emission.enabled);
		Assert.False(roll.acceleratable);
		brake.unslowdown();
		Host.Step(0.02f);
		Assert.False(brake.slowPS.emission.enabled);
		Assert.True(roll.acceleratable);

		// Above 85 ballstop's latch pushes on top of stopper's brake (shown above 80) each frame down to 50, and once more as it lets go.
		Assert.Equal(new[] { 16, 16, 16, 16, 8, 16 }, new[] { 100, 100, 60, 100, 40, 100 }.Select(v => kick(v)).ToArray());
		Assert.Empty(Host.Errors);
	}
}
