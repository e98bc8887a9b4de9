/*
 * Tests the score during play. The score follows the level builder's ramp count offset by a start
 * value, and the label stays blank at some values. Popups and messages appear at set marks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The score in play.</summary>
public class scoreTests : play {

	[Fact]
	public void scoreCountsNewRampsAndPopsUpEachHundred () {
		Scenes.level l = Scenes.buildLevel();
		// Obstacles are off and the tilt is steady, so the marble keeps rolling until the popup
		// appears.
		l.builder.noObs = true;
		Input.acceleration = new Vector3(0, -0.6f, 0);
		Text text = l.score.score.GetComponent<Text>();
		Host.Step(0.02f);
		for (int i = 0; i < 2500 && l.popup.textMesh.text == ""; i++) {
			int ramps = l.builder.rampIndex;
			Host.Step(0.02f);
			// After each step the score equals the ramp index read before it minus 20, and the
			// label stays blank until the score is positive.
			Assert.Equal(ramps - 20, l.score.actualScore);
			Assert.Equal(l.score.actualScore > 0 ? l.score.actualScore.ToString() : "", text.text);
		}
		// The loop stops on the first popup, at a score of 101, which shows "100!".
		Assert.Equal(101, l.score.actualScore);
		Assert.True(controller.gameStarted);
		Assert.Equal("100!", l.popup.textMesh.text);
		Assert.True(l.popup.textAudio.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void scoreStartsFromTheCheckpointOrAtThePartyMark () {
		PlayerPrefs.SetInt("checkPoint", 200);
		// Checkpoints off: 20 below zero; on: 50 below it and the first scoreJump step; party: 9975.
		// Each then gains a point for the first ramp.
		foreach ((bool checkpoint, bool party, int first) in new[] { (false, false, -19), (true, false, 152), (true, true, 9976) }) {
			// The flags are set after the rebuild but before the first step, and the expected
			// values depend on them.
			Scenes.level l = levelRestart.load(Scenes.buildLevel);
			controller.enableCheckpoint = checkpoint;
			controller.partyMode = party;
			Text text = l.score.score.GetComponent<Text>();
			Host.Step(0.02f);
			Assert.Equal(first, l.score.actualScore);
			// Worked case: 200 − 50 = 150, one scoreJump step gives 151, and the first ramp gives
			// 152. Only that run shows its label at once.
			Assert.Equal(first == 152 ? "152" : "", text.text);
			if (!party) {
				continue;
			}
			// In party mode the label stays blank at 10000 and shows at 10001. No popup appears,
			// and "Party!" is shown a second later.
			Assert.True(runUntil(() => l.score.actualScore == 10000, 3));
			Assert.Equal("", text.text);
			Assert.True(runUntil(() => l.score.actualScore == 10001, 0.2f));
			Assert.Equal("10001", text.text);
			Assert.Equal("", l.popup.textMesh.text);
			run(1);
			Assert.Equal("Party!", l.messenger.GetComponent<Text>().text);
		}
		Assert.Empty(Host.Errors);
	}
}
