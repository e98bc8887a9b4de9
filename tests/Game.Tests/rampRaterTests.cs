/*
 * Checks that RampRater picks ramp types by the per-type weights from setStage, and that
 * isolateRamp narrows the picks.
 */
using System.Linq;
using Xunit;

/// <summary>Rules: RampRater's weights, isolation and stage set-up.</summary>
public class rampRaterTests : play {

	static int[] picks (int n) {
		return Enumerable.Range(0, n).Select(i => RampRater.useType()).ToArray();
	}

	[Fact]
	public void weightsDecideThePicks () {
		int[] stage = new int[RampRater.rampType];
		stage[13] = 3;
		RampRater.setStage(stage);
		Assert.All(picks(200), type => Assert.Equal(13, type));

		stage[13] = 0;
		// With weights 25 and 75, about 1500 of 2000 picks should be type 6; the range 1350–1650
		// allows for sampling noise.
		stage[2] = 25;
		stage[6] = 75;
		RampRater.setStage(stage);
		int[] drawn = picks(2000);
		Assert.All(drawn, type => Assert.Contains(type, new[] { 2, 6 }));
		Assert.InRange(drawn.Count(type => type == 6), 1350, 1650);

		// Isolating 7 leaves only types 0 and 7, while isolating 0 leaves only 0.
		RampRater.isolateRamp(7);
		drawn = picks(400);
		Assert.Equal(new[] { 0, 7 }, drawn.Distinct().OrderBy(type => type));
		RampRater.isolateRamp(0);
		Assert.All(picks(50), type => Assert.Equal(0, type));

		int[] defined = null;
		// A stage of the wrong length yields a zeroed array of rampType entries. A full-length
		// stage is copied into a new array, not shared.
		RampRater.initStages(ref defined, new int[] { 1, 2, 3 });
		Assert.Equal(new int[RampRater.rampType], defined);
		RampRater.initStages(ref defined, stage);
		Assert.Equal(stage, defined);
		Assert.NotSame(stage, defined);
	}
}
