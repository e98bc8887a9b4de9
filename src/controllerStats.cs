using UnityEngine;
using System;

/// <summary>
/// Keeps the player's settings and the top five scores in PlayerPrefs, and records the final score
/// once the player dies.
/// </summary>
public class controllerStats : MonoBehaviour {

	public int[] referenceScore = new int[5];
	public DateTime[] referenceDate = new DateTime[5];
	public bool highScore;
	public bool newScore;
	public bool recorded;
	public bool reset;

	bool music, sound, highGraphics, jumpNotifier, stopNotifier;

	// Loaded in Awake so every other script's Start sees the saved settings.
	void Awake () {
		music = PlayerPrefs.GetInt("music", 1) == 1;
		sound = PlayerPrefs.GetInt("sound", 1) == 1;
		highGraphics = PlayerPrefs.GetInt("highGraphics", 1) == 1;
		jumpNotifier = PlayerPrefs.GetInt("jumpNotifier", 0) == 1;
		stopNotifier = PlayerPrefs.GetInt("stopNotifier", 0) == 1;
		for (int i = 0; i < referenceScore.Length; i++) {
			referenceScore[i] = PlayerPrefs.GetInt("score" + i, 0);
			DateTime.TryParse(PlayerPrefs.GetString("date" + i, ""), out referenceDate[i]);
		}
		AudioListener.volume = sound ? 1 : 0;
	}

	void Update () {
		if (controller.playerDead && !recorded) {
			record(controller.gameCanvas.GetComponent<Score>().actualScore);
		}
	}

	/// <summary>
	/// Puts the score into the table where it ranks, best first; the fifth entry drops out. The
	/// checkpoint kept is the last 100-point mark the score passed.
	/// </summary>
	void record (int score) {
		if (score > 0) {
			int rank = 0;
			while (rank < referenceScore.Length && score <= referenceScore[rank]) {
				rank++;
			}
			if (rank < referenceScore.Length) {
				highScore = rank == 0;
				newScore = rank > 0;
				for (int i = referenceScore.Length - 1; i > rank; i--) {
					referenceScore[i] = referenceScore[i - 1];
					referenceDate[i] = referenceDate[i - 1];
				}
				referenceScore[rank] = score;
				referenceDate[rank] = DateTime.Today;
			}
			PlayerPrefs.SetInt("checkPoint", (score - 1) / 100 * 100);
		}
		for (int i = 0; i < referenceScore.Length; i++) {
			PlayerPrefs.SetInt("score" + i, referenceScore[i]);
			PlayerPrefs.SetString("date" + i, referenceDate[i].ToString("yyyy-MM-dd"));
		}
		PlayerPrefs.Save();
		recorded = true;
	}

	public int getCheckPoint () {
		return PlayerPrefs.GetInt("checkPoint", 0);
	}

	public int getPartCheckPoint () {
		return PlayerPrefs.GetInt("partCheckPoint", 0);
	}

	public bool getMusic () {
		return music;
	}

	public void setMusic (bool on) {
		music = on;
		save("music", on);
	}

	public bool getSound () {
		return sound;
	}

	public void setSound (bool on) {
		sound = on;
		AudioListener.volume = on ? 1 : 0;
		save("sound", on);
	}

	public bool getHighGraphics () {
		return highGraphics;
	}

	public void setHighGraphics (bool on) {
		highGraphics = on;
		save("highGraphics", on);
	}

	public bool getJumpNotifier () {
		return jumpNotifier;
	}

	public void setJumpNotifer (bool seen) {
		jumpNotifier = seen;
		save("jumpNotifier", seen);
	}

	public bool getStopNotifier () {
		return stopNotifier;
	}

	public void setStopNotifer (bool seen) {
		stopNotifier = seen;
		save("stopNotifier", seen);
	}

	void save (string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
		PlayerPrefs.Save();
	}
}
