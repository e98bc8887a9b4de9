using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the title, clicks Play, and plays the level that loads until the game-over
/// screen completes, printing what the game's code reports. Scores are kept in playerprefs.txt in
/// the working directory, so a second run lists the first run's score.
/// </summary>
public static class Program {

	public static void Main () {
		Scenes.level level = null;
		SceneManager.sceneLoaded += (scene, mode) => {
			// The placeholder pieces carry no obstacle scripts, so only the types whose pieces rest
			// level with the track are drawn (lifts, trap doors and teleporters rest below it).
			RampRater.setStage(new int[] { 50, 15, 25, 4, 10, 0, 2, 10, 10, 0, 0, 10, 10, 10 });
			level = Scenes.buildLevel();
			Console.WriteLine("level " + scene.buildIndex + " loaded");
		};

		Scenes.title title = Scenes.buildTitle();
		Console.WriteLine("title: settings loaded, music " + (title.stats.getMusic() ? "on" : "off"));
		Host.Run(2);
		Console.WriteLine("title: camera " + title.controlTitle.cameraNumber + ", ramps built " + title.controlTitle.rampPool1.GetComponent<rampBuilder>().rampIndex);
		Console.WriteLine("click Play");
		title.play.onClick.Invoke();
		for (int i = 0; i < 200 && level == null; i++) {
			Host.Step(0.02f);
		}
		if (level == null) {
			Console.WriteLine("no level loaded");
			Environment.Exit(1);
		}

		// Hold the device normally: tilted forward, the marble rolls along the track.
		Input.acceleration = new Vector3(0, -0.6f, 0);
		bool landed = false, died = false;
		int lastRamps = -1;
		for (int frame = 1; frame <= 60 * 50 && !level.gameover.completed; frame++) {
			Host.Step(0.02f);
			if (lastRamps < 16 && level.builder.rampIndex >= 16) {
				Console.WriteLine("ramps built: " + level.builder.rampIndex + ", marble released");
			}
			lastRamps = level.builder.rampIndex;
			damangeFX fx = controller.player.GetComponent<damangeFX>();
			if (!landed && fx.beginDetect) {
				landed = true;
				Console.WriteLine("t=" + Time.time.ToString("F1") + "s marble landed at x=" + controller.player.transform.position.x.ToString("F1"));
			}
			if (landed && !died && frame % 150 == 0) {
				Console.WriteLine("t=" + Time.time.ToString("F1") + "s score " + level.score.actualScore + ", speed display " + level.speed.numberDisplayer.GetComponent<UnityEngine.UI.Text>().text + ", ramps built " + level.builder.rampIndex);
			}
			// After a while, tilt sideways and jump off the side of the track.
			if (landed && Time.time > 15 && Input.acceleration.x == 0) {
				Console.WriteLine("t=" + Time.time.ToString("F1") + "s jump to the side");
				Input.acceleration = new Vector3(0.8f, -0.6f, 0);
				level.jump.onClick.Invoke();
			}
			if (!died && controller.playerDead) {
				died = true;
				Console.WriteLine("t=" + Time.time.ToString("F1") + "s player died");
			}
		}
		if (!level.gameover.completed) {
			Console.WriteLine("game over screen did not complete");
			Environment.Exit(1);
		}
		Console.WriteLine("final score " + level.counter.UIText.GetComponent<UnityEngine.UI.Text>().text);
		if (level.gameover.highScore.activeSelf) {
			Console.WriteLine("banner: high score");
		} else if (level.gameover.newScore.activeSelf) {
			Console.WriteLine("banner: new score");
		} else {
			Console.WriteLine("banner: none");
		}
		Console.WriteLine("top five:");
		for (int i = 0; i < 5; i++) {
			if (level.stats.referenceScore[i] > 0) {
				Console.WriteLine("  " + (i + 1) + ". " + level.stats.referenceScore[i] + "  " + level.stats.referenceDate[i].ToString("yyyy-MM-dd"));
			}
		}
		Console.WriteLine("game over");
	}
}
