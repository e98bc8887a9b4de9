/*
 * Checks the help panel's paging. Each next() shows one obstacle type on the isolated ramp pool,
 * named and described by RampRater, then five enemy preview pages, then a Platform page, and then
 * wraps back to Mines. shown reads which obstacle types are visible on the active ramps, and the
 * test compares that with the page index. Preview objects must stay hidden until their own page's
 * fade ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The obstacle guide (Info).</summary>
public class infoTests : play {

	/// <summary>The obstacle types shown on the track, by RampRater's index.</summary>
	static int[] shown (GameObject pool) {
		// Groups each active ramp's rampList pieces into 14 types in RampRater's order and keeps
		// the one type with an active piece; Single throws if a ramp shows none or several. The
		// result is the distinct types, sorted, so ramps showing closed and mines give {0, 1}.
		return pool.GetComponent<rampPool>().ramps.Where(r => r.activeSelf).Select(r => r.GetComponent<rampList>()).Select(l => new[] {
			new[] { l.closed }, l.mine, l.hole, new[] { l.canon }, new[] { l.firewall }, l.sink, new[] { l.glauncher },
			new[] { l.wind }, new[] { l.pusher }, new[] { l.teleport }, new[] { l.elevator }, new[] { l.openFense }, new[] { l.spike }, new[] { l.twirler }
		}.Select((pieces, type) => pieces.Any(p => p.activeSelf) ? type : -1).Single(type => type >= 0)).Distinct().OrderBy(type => type).ToArray();
	}

	[Fact]
	public void nextShowsEachObstacleAloneThenTheEnemiesAndWraps () {
		GameObject cam = Scenes.make("Info Camera", null, typeof(Camera));
		GameObject pool = Scenes.rampPool("Info Ramp Pool", cam.transform, 16, 20, Scenes.mat("Floor"));
		GameObject panel = Scenes.make("Help", null, typeof(Animator), typeof(helpController));
		helpController help = panel.GetComponent<helpController>();
		help.name = Scenes.make("Name", panel, typeof(Text)).GetComponent<Text>();
		help.info = Scenes.make("Info", panel, typeof(Text)).GetComponent<Text>();
		help.anime = panel.GetComponent<Animator>();
		help.anime.AddTransition("trigger", "InfoShow");
		help.anime.AddStateBehaviour("InfoShow", new UIInfoHiddenDetector2());
		help.faderGO = Scenes.make("Fader", panel, typeof(Animator));
		help.faderGO.SetActive(false);
		help.fader = help.faderGO.GetComponent<Animator>();
		// The fader starts inactive and runs titleFade before its exit transition.
		help.fader.AddTransition("fadeInOut", "titleFade", 1);
		help.fader.AddExitTransition("titleFade", null, 1);
		help.rampPool = pool.GetComponent<isolateRamp>();
		GameObject[] previews = { help.bot = Scenes.make("Bot", null), help.drone = Scenes.make("Drone", null), help.drone2 = Scenes.make("EMP", null),
			help.sdrone = Scenes.make("Spider Drone", null), help.spiders = Scenes.make("Spiders", null), help.powerup = Scenes.make("Pickups", null) };
		foreach (GameObject g in previews.Concat(new[] { cam, pool, panel })) {
			g.SetActive(true);
		}
		run(2);
		// Before any paging, more than two obstacle types are on the track.
		Assert.True(shown(pool).Length > 2);

		// Page n must name RampRater type n and leave only types 0 and n on the ramps; on page 0,
		// Distinct turns that into {0}.
		for (int page = 0; page < 14; page++) {
			help.next();
			run(2);
			Assert.Equal(RampRater.getName(page), help.name.text);
			Assert.Equal(RampRater.getInfo(page), help.info.text);
			Assert.Equal(new[] { 0, page }.Distinct(), shown(pool));
			Assert.DoesNotContain(previews, p => p.activeSelf);
		}
		string[] enemies = { "Bot", "Drone", "EMP Markers", "Spider Virus", "Pickups" };
		int[][] shows = { new[] { 0 }, new[] { 1 }, new[] { 2 }, new[] { 3, 4 }, new[] { 5 } };
		// The Spider Virus page turns on two previews, indices 3 and 4. Every enemy page leaves
		// only type 0 on the ramps.
		for (int page = 0; page < 5; page++) {
			help.next();
			run(0.5f);
			Assert.DoesNotContain(shows[page], i => previews[i].activeSelf); // not before its fade ends
			run(1);
			Assert.Equal(enemies[page], help.name.text);
			Assert.Equal(shows[page], Enumerable.Range(0, 6).Where(i => previews[i].activeSelf));
			Assert.Equal(new[] { 0 }, shown(pool));
		}
		// Platform comes up with every preview off, and the following page is Mines with types 0
		// and 1 shown.
		help.next();
		run(0.1f);
		Assert.Equal("Platform", help.name.text);
		Assert.DoesNotContain(previews, p => p.activeSelf);
		help.next();
		run(2);
		Assert.Equal("Mines", help.name.text);
		Assert.Equal(new[] { 0, 1 }, shown(pool));
		Assert.DoesNotContain(previews, p => p.activeSelf);
		Assert.Empty(Host.Errors);
	}
}
