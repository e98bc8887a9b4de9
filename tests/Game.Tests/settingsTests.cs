/*
 * Tests the music, sound and graphics toggles and their survival across a restart through saved
 * settings, then tests track cycling. level builds a level whose three game tracks last 1 s each,
 * plus a menu whose toggles all read from the level's controllerStats. playing returns indexes of
 * the audio sources now playing, game tracks first and then intro tracks. looks checks every high
 * or low graphics switch at once. levelRestart reloads the scene and builds again inside the load
 * callback, so the test sees a fresh level under the same stored settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>Music, sound and graphics settings, kept after a restart.</summary>
public class settingsTests : play {

	/// <summary>A level with 1 s game tracks and a settings menu holding the three toggles.</summary>
	static (Scenes.level, GameObject) level () {
		Scenes.level l = Scenes.buildLevel();
		// Tracks of 1 s each make a track change happen within the test's 1.1 s wait.
		l.music.musicGameGO = Scenes.tracks("Game Music", 1, 1, 1);
		GameObject menu = Scenes.make("Settings", null, typeof(musicButtonController), typeof(soundButtonController), typeof(graphicButton));
		musicButtonController m = menu.GetComponent<musicButtonController>();
		soundButtonController s = menu.GetComponent<soundButtonController>();
		graphicButton g = menu.GetComponent<graphicButton>();
		m.getSettings = s.getSettings = g.getSettings = l.stats;
		g.ctrlgfx = l.graphics;
		m.musicOn = Scenes.make("Music On", menu);
		m.musicOff = Scenes.make("Music Off", menu);
		s.soundOn = Scenes.make("Sound On", menu);
		s.soundOff = Scenes.make("Sound Off", menu);
		g.graphicsOn = Scenes.make("Graphics On", menu);
		g.graphicsOff = Scenes.make("Graphics Off", menu);
		menu.SetActive(true);
		return (l, menu);
	}

	static int[] playing (musicController m) {
		// Game sources come first, so an intro index is offset by the number of game tracks.
		AudioSource[] all = m.musicGameGO.GetComponents<AudioSource>().Concat(m.musicIntroGO.GetComponents<AudioSource>()).ToArray();
		return Enumerable.Range(0, all.Length).Where(i => all[i].isPlaying).ToArray();
	}

	static void looks (Scenes.level l, GameObject menu, bool high) {
		Transform marble = controller.player.transform;
		Assert.Equal(high, l.sun.activeSelf);
		Assert.Equal(!high, l.sunLow.activeSelf);
		Assert.Equal(high, l.environment.gameObject.activeSelf);
		Assert.Equal(high, marble.Find("Point light").GetComponent<Light>().enabled);
		Assert.Equal(high, marble.Find("Point light jump").GetComponent<Light>().enabled);
		Assert.Equal(high, marble.Find("ballStop").gameObject.activeSelf);
		Assert.Equal(high, l.camera.GetComponent<BloomOptimized>().enabled);
		Assert.Equal(high, menu.GetComponent<graphicButton>().graphicsOn.activeSelf);
		Assert.Equal(!high, menu.GetComponent<graphicButton>().graphicsOff.activeSelf);
	}

	[Fact]
	public void settingsSwitchAndAreKeptAfterRestart () {
		(Scenes.level l, GameObject menu) = level();
		Host.Step(0.02f);
		int first = Assert.Single(playing(l.music));
		Assert.True(runUntil(() => !playing(l.music).Contains(first), 1.1f));
		// The next track follows in order with wrap-around, for example 2 then 0.
		Assert.Equal(new[] { (first + 1) % 3 }, playing(l.music));
		looks(l, menu, true);

		// With all three off, no track plays even after 2 s, the volume is 0 and the low graphics
		// set is shown.
		menu.GetComponent<musicButtonController>().turnOff();
		menu.GetComponent<soundButtonController>().turnOff();
		menu.GetComponent<graphicButton>().turnOff();
		Host.Step(0.02f);
		Assert.Empty(playing(l.music));
		run(2);
		Assert.Empty(playing(l.music));
		Assert.Equal(0, AudioListener.volume);
		looks(l, menu, false);

		(l, menu) = levelRestart.load(level);
		Host.Step(0.02f);
		Assert.Empty(playing(l.music));
		Assert.True(menu.GetComponent<musicButtonController>().musicOff.activeSelf);
		Assert.True(menu.GetComponent<soundButtonController>().soundOff.activeSelf);
		Assert.Equal(0, AudioListener.volume);
		looks(l, menu, false);

		// With privateGraphics false, turnOn changes nothing and stats still reports low graphics.
		// With it true, the high set returns.
		l.control.privateGraphics = false;
		menu.GetComponent<graphicButton>().turnOn();
		looks(l, menu, false);
		Assert.False(l.stats.getHighGraphics());
		l.control.privateGraphics = true;
		menu.GetComponent<graphicButton>().turnOn();
		looks(l, menu, true);

		menu.GetComponent<musicButtonController>().turnOn();
		menu.GetComponent<soundButtonController>().turnOn();
		Host.Step(0.02f);
		Assert.Single(playing(l.music));
		Assert.Equal(1, AudioListener.volume);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void musicMovesToTheNextTrackAndWrapsToTheFirst () {
		// Intro mode has two tracks and game mode three, each 0.5 s long. 150 steps of 0.02 s give
		// 3 s, which is enough to pass through more than n tracks.
		foreach (bool intro in new[] { false, true }) {
			GameObject g = Scenes.make("Music", null, typeof(controllerStats), typeof(musicController));
			musicController m = g.GetComponent<musicController>();
			m.IntroMode = intro;
			m.musicIntroGO = Scenes.tracks("Intro Music", 0.5f, 0.5f);
			m.musicGameGO = Scenes.tracks("Game Music", 0.5f, 0.5f, 0.5f);
			g.SetActive(true);
			Host.Step(0.02f);
			int n = intro ? 2 : 3;
			List<int> order = new List<int>();
			for (int i = 0; i < 150; i++) {
				// In intro mode 3 is subtracted to map the indexes back to 0–1.
				int now = Assert.Single(playing(m)) - (intro ? 3 : 0);
				if (order.Count == 0 || order.Last() != now) {
					order.Add(now);
				}
				Host.Step(0.02f);
			}
			Assert.True(order.Count > n);
			// Each recorded track follows the one before it modulo n; starting at 1 with n = 3,
			// the order is 1, 2, 0, 1.
			Assert.Equal(order.Select((t, k) => (order[0] + k) % n), order);
		}
		Assert.Empty(Host.Errors);
	}
}

/// <summary>Restarts a level as the game does: every scene object goes, then the level is built again.</summary>
static class levelRestart {

	/// <summary>
	/// The handler builds the level when the scene load fires, and the step lets the queued load
	/// run. The handler is then removed so later loads do not rebuild, and default is returned if
	/// the load never fired.
	/// </summary>
	public static T load<T> (Func<T> build) {
		T made = default(T);
		UnityAction<Scene, LoadSceneMode> loaded = (s, m) => made = build();
		SceneManager.sceneLoaded += loaded;
		SceneManager.LoadScene(1);
		Host.Step(0.02f);
		SceneManager.sceneLoaded -= loaded;
		return made;
	}
}
