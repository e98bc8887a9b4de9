/*
 * Checks the score list on the title screen. open stores up to five scores and dates under indexed
 * keys, wires a scoreLister and a completion message to one controllerStats, and steps 0.1 s so
 * they can read the stored values. The test checks the rows shown, the date format and the
 * completion percentage.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The score history on the title.</summary>
public class scoreHistoryTests : play {

	/// <summary>Stores the top five as controllerStats saves them, then opens the score screen.</summary>
	static GameObject open (params (int score, string date)[] top) {
		// Index 0 holds the best score, so the tuples are passed best first.
		for (int i = 0; i < top.Length; i++) {
			PlayerPrefs.SetInt("score" + i, top[i].score);
			PlayerPrefs.SetString("date" + i, top[i].date);
		}
		GameObject stats = Scenes.make("Music", null, typeof(controllerStats));
		GameObject screen = Scenes.make("Scores", null, typeof(scoreLister));
		screen.GetComponent<scoreLister>().reference = stats.GetComponent<controllerStats>();
		screen.GetComponent<scoreLister>().score = Scenes.scoreRow();
		scoreCompletionController done = Scenes.make("Completion", screen, typeof(scoreCompletionController)).GetComponent<scoreCompletionController>();
		done.reference = stats.GetComponent<controllerStats>();
		done.message = Scenes.make("Message", done.gameObject);
		done.message.SetActive(false);
		done.number = Scenes.make("Number", done.message, typeof(Text)).GetComponent<Text>();
		stats.SetActive(true);
		screen.SetActive(true);
		run(0.1f);
		return screen;
	}

	static string text (GameObject g) {
		return g.GetComponent<Text>().text;
	}

	[Fact]
	public void listsPositiveScoresWithDatesAndTheBestAsAPercentage () {
		// A best of 2500 shows "25.00 %", which is 2500 out of 10000 with two decimals. Only the
		// two stored scores get rows.
		GameObject screen = open((2500, "2023-12-31"), (40, "2024-01-02"));
		Assert.Equal("25.00 %", screen.GetComponentsInChildren<scoreCompletionController>().Single().number.text);
		Assert.Equal(2, screen.GetComponentsInChildren<scoreXController>().Length);

		// A best of 10000 shows the completion message in place of a percentage. The zero score
		// gets no row, and dates stored as year-month-day appear as Month-day-year.
		screen = open((10000, "2024-03-05"), (2500, "2023-12-31"), (40, "2024-01-02"), (0, "0001-01-01"));
		scoreCompletionController done = screen.GetComponentsInChildren<scoreCompletionController>().Single();
		Assert.True(done.message.activeSelf);
		Assert.Equal("Game Completed!", done.number.text);
		Assert.Equal(new[] { "10000 March-05-2024", "2500 December-31-2023", "40 January-02-2024" },
			screen.GetComponentsInChildren<scoreXController>().Select(row => text(row.scoreGO) + " " + text(row.dateGO)));
		Assert.Empty(Host.Errors);
	}
}
