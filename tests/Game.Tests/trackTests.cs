/*
 * Checks the endless track and two ramp helpers. The first test waits for 15 ramps while the
 * player is held kinematic, then for all 30. It checks that the ramps sit 20 units apart, each
 * with one piece shown. It then checks that tilting forward recycles the same 30 objects ahead of
 * the camera. The second test checks that rampMultiplier lays nGenerate copies plus the last ramp,
 * and that rampFollow lays size copies behind the followed object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The endless track.</summary>
public class trackTests : play {

	[Fact]
	public void rampsArePlacedOffsetApartAndReusedAhead () {
		Scenes.level l = Scenes.buildLevel();
		rampPool pool = l.pool.GetComponent<rampPool>();
		GameObject first = pool.ramps[0];

		// The player is released within 0.5 s of the 15th ramp, and more ramps follow.
		Assert.True(runUntil(() => l.builder.rampIndex == 15, 3));
		Assert.True(controller.player.GetComponent<Rigidbody>().isKinematic);
		Assert.True(runUntil(() => !controller.player.GetComponent<Rigidbody>().isKinematic, 0.5f));
		Assert.True(l.builder.rampIndex > 15);

		run(2);
		Assert.Equal(30, l.builder.rampIndex);
		float[] xs = pool.ramps.Select(r => r.transform.position.x).OrderBy(x => x).ToArray();
		// Sorted x positions must be 20, 40, … 600, so ramp i sits at i × 20.
		Assert.Equal(Enumerable.Range(1, 30).Select(i => i * 20f), xs);
		foreach (GameObject r in pool.ramps) {
			rampList pieces = r.GetComponent<rampList>();
			// Every piece is gathered, including the hole, mine and sink arrays, so exactly one
			// per ramp may be active.
			GameObject[] all = new[] { pieces.closed, pieces.pusher, pieces.glauncher, pieces.canon, pieces.wind, pieces.teleport, pieces.elevator, pieces.firewall, pieces.openFense, pieces.spike, pieces.twirler }
				.Concat(pieces.hole).Concat(pieces.mine).Concat(pieces.sink).ToArray();
			Assert.Single(all, p => p.activeSelf);
		}

		Input.acceleration = new Vector3(0, -0.6f, 0);
		// Eight seconds of tilt must carry the player far enough that ramps past the 30th are
		// placed.
		run(8);
		Assert.True(l.builder.rampIndex > 30);
		// Still 30 distinct objects, so placing new ramps moves old ones rather than making more.
		Assert.Equal(30, pool.ramps.Distinct().Count());
		float behind = l.camera.transform.position.x - l.builder.backLimit;
		// No active ramp may lie farther behind the camera than backLimit.
		Assert.All(pool.ramps.Where(r => r.activeSelf), r => Assert.True(r.transform.position.x >= behind));
		// The first ramp ends beyond 30 × 20 = 600, so it was moved ahead.
		Assert.True(first.transform.position.x > 30 * 20);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Registering the object as a prefab makes instantiated copies carry the (Clone) suffix
	/// checked below.
	/// </summary>
	static GameObject prefab (string name) {
		GameObject g = Scenes.make(name, null);
		Host.Prefab(g);
		return g;
	}

	[Fact]
	public void rampMultiplierEndsWithTheLastRampAndRampFollowLaysCopiesOneStepApart () {
		rampMultiplier line = Scenes.make("Line", null, typeof(rampMultiplier)).GetComponent<rampMultiplier>();
		line.ramps = new[] { prefab("Ramp") };
		line.lastRamp = prefab("Last");
		line.nGenerate = 3;
		line.generateRamp = true;
		line.gameObject.SetActive(true);
		// generateRamp clears itself once generation is done.
		Assert.True(runUntil(() => !line.generateRamp, 1));
		run(0.1f);
		// Sorted by x, the three copies come first and the last ramp is farthest.
		Assert.Equal(new[] { "Ramp(Clone)", "Ramp(Clone)", "Ramp(Clone)", "Last(Clone)" },
			line.GetComponentsInChildren<Transform>().Skip(1).OrderBy(t => t.position.x).Select(t => t.gameObject.name));
		Assert.Equal(20, line.GetComponentsInChildren<Transform>().Max(t => t.position.x));

		rampFollow follow = Scenes.make("Follow", null, typeof(rampFollow)).GetComponent<rampFollow>();
		follow.duplicate = prefab("Copy");
		follow.size = 3;
		follow.followThis = Scenes.make("Marble", null);
		follow.followThis.transform.position = new Vector3(30, 0, 0);
		follow.offset = 10;
		follow.gameObject.SetActive(true);
		run(0.1f);
		// With the marble at x 30, offset 10 and size 3, copies land at 20, 25 and 30.
		Assert.Equal(new[] { 20f, 25, 30 }, follow.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position.x));
		Assert.Empty(Host.Errors);
	}
}
