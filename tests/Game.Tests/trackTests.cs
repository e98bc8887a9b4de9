using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 5: the endless track.</summary>
public class trackTests : play {

	[Fact]
	public void rampsArePlacedOffsetApartAndReusedAhead () {
		Scenes.level l = Scenes.buildLevel();
		rampPool pool = l.pool.GetComponent<rampPool>();
		GameObject first = pool.ramps[0];

		Assert.True(runUntil(() => l.builder.rampIndex == 15, 3));
		Assert.True(controller.player.GetComponent<Rigidbody>().isKinematic);
		Assert.True(runUntil(() => !controller.player.GetComponent<Rigidbody>().isKinematic, 0.5f));
		Assert.True(l.builder.rampIndex > 15);

		run(2);
		Assert.Equal(30, l.builder.rampIndex);
		float[] xs = pool.ramps.Select(r => r.transform.position.x).OrderBy(x => x).ToArray();
		Assert.Equal(Enumerable.Range(1, 30).Select(i => i * 20f), xs);
		foreach (GameObject r in pool.ramps) {
			rampList pieces = r.GetComponent<rampList>();
			GameObject[] all = new[] { pieces.closed, pieces.pusher, pieces.glauncher, pieces.canon, pieces.wind, pieces.teleport, pieces.elevator, pieces.firewall, pieces.openFense, pieces.spike, pieces.twirler }
				.Concat(pieces.hole).Concat(pieces.mine).Concat(pieces.sink).ToArray();
			Assert.Single(all, p => p.activeSelf);
		}

		Input.acceleration = new Vector3(0, -0.6f, 0);
		run(8);
		Assert.True(l.builder.rampIndex > 30);
		Assert.Equal(30, pool.ramps.Distinct().Count());
		float behind = l.camera.transform.position.x - l.builder.backLimit;
		Assert.All(pool.ramps.Where(r => r.activeSelf), r => Assert.True(r.transform.position.x >= behind));
		Assert.True(first.transform.position.x > 30 * 20);
		Assert.Empty(Host.Errors);
	}
}
