/*
 * Drives the game-over path. A level is reloaded, played to a chosen score and ended by setting
 * playerDead, and then the stored top five, the rank banners, the counting final score, the listed
 * rows and the frozen game are checked. PlayerPrefs is seeded once, so the three deaths in the
 * first test build on one another's stored lists. A separate test checks smoothCounter alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>Game over and the top five.</summary>
public class gameoverTests : play {

	/// <summary>A new level played until the score reaches the given value, then the player dies.</summary>
	static Scenes.level dieAt (int score) {
		Scenes.level l = levelRestart.load(Scenes.buildLevel);
		// Dies as a new ramp is built: Score would count it the next frame, were the player alive.
		Assert.True(runUntil(() => l.score.actualScore == score && l.builder.rampIndex - 20 > score, 4));
		Assert.False(l.gameover.gameObject.activeSelf);
		// Setting playerDead must show the game-over panel within 0.1 s without changing the
		// score, and stats must be recorded.
		controller.playerDead = true;
		run(0.1f);
		Assert.True(l.gameover.gameObject.activeSelf);
		Assert.Equal(score, l.score.actualScore);
		Assert.True(l.stats.recorded);
		return l;
	}

	[Fact]
	public void finalScoreIsRankedStoredListedThenTheGameFreezes () {
		// Seeds scores 8, 7, 5, 3, 2 under score0 to score4 with date keys. A score of 1 leaves
		// the list as it is and shows no banner. A score of 4 enters fourth, pushing 3 with its
		// old date to fifth, and shows newScore. A score of 9 takes first and shows highScore
		// instead.
		int[] old = { 8, 7, 5, 3, 2 };
		for (int i = 0; i < 5; i++) {
			PlayerPrefs.SetInt("score" + i, old[i]);
			PlayerPrefs.SetString("date" + i, "2024-03-0" + (i + 1));
		}
		Scenes.level l = dieAt(1);
		Assert.Equal(old, l.stats.referenceScore);
		Assert.False(l.gameover.highScore.activeSelf || l.gameover.newScore.activeSelf);

		l = dieAt(4);
		Assert.Equal(new[] { 8, 7, 5, 4, 3 }, l.stats.referenceScore);
		Assert.Equal(DateTime.Today, l.stats.referenceDate[3]);
		Assert.Equal(new DateTime(2024, 3, 4), l.stats.referenceDate[4]);
		Assert.True(l.gameover.newScore.activeSelf);
		Assert.False(l.gameover.highScore.activeSelf);

		l = dieAt(9);
		Assert.Equal(new[] { 9, 8, 7, 5, 4 }, l.stats.referenceScore);
		Assert.Equal(DateTime.Today, l.stats.referenceDate[0]);
		Assert.True(l.gameover.highScore.activeSelf);
		Assert.False(l.gameover.newScore.activeSelf);
		Text final = l.counter.UIText.GetComponent<Text>();
		HashSet<string> shown = new HashSet<string>();
		// The counter text is sampled every frame until the panel completes. Seeing 5 on the way
		// shows the count climbs rather than jumping to 9.
		Assert.True(runUntil(() => { shown.Add(final.text); return l.gameover.completed; }, 3));
		Assert.Contains("5", shown);
		Assert.Equal("9", final.text);
		scoreXController[] rows = l.lister.GetComponentsInChildren<scoreXController>();
		Assert.Equal(new[] { "9", "8", "7", "5", "4" }, rows.Select(r => r.scoreGO.GetComponent<Text>().text));
		Assert.Equal(DateTime.Today.ToString("MMMM-d"), rows[0].dateGO.GetComponent<Text>().text);
		// A completed game over leaves the camera blurred, time and audio paused and the stop and
		// jump controls hidden.
		Assert.True(l.camera.GetComponent<BlurOptimized>().enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.False(l.stop.gameObject.activeSelf || l.jump.gameObject.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void counterRunsToTheTargetAndShowsItExactly () {
		GameObject g = Scenes.make("Counter", null, typeof(AudioSource), typeof(smoothCounter));
		smoothCounter c = g.GetComponent<smoothCounter>();
		c.UIText = Scenes.make("Number", g, typeof(Text));
		g.SetActive(true);
		Text text = c.UIText.GetComponent<Text>();
		// Steps are 1/50 of the gap; the last one overshoots (to 125.46, then to 21.97).
		foreach (int to in new[] { 123, 24 }) {
			float from = c.currentNumber;
			c.setTo = to;
			run(0.5f);
			float mid = float.Parse(text.text);
			// Halfway, the label is more than 20 inside both ends of the run. At the end the label
			// equals the target, but currentNumber formatted with no decimals does not, so the
			// label is not the rounded currentNumber.
			Assert.True(mid > Math.Min(from, to) + 20 && mid < Math.Max(from, to) - 20);
			run(1);
			Assert.Equal(to.ToString(), text.text);
			Assert.NotEqual(text.text, c.currentNumber.ToString("F0"));
		}
		Assert.Empty(Host.Errors);
	}
}
