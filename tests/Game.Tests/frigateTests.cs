/*
 * Builds a frigate scene by hand and checks its whole run. The ship UI counts down to an Activate
 * button, and clicking it deploys the ship, whose canon knocks out tagged enemies one at a time,
 * nearest first. With no enemies left the ship flies out, and it can be sent again. countdown
 * wires a shipUI with two messages and two buttons; the first test adds listeners to the first
 * button, and the second test checks the timer text and button states on their own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>The frigate.</summary>
public class frigateTests : play {

	/// <summary>
	/// Returns the shipUI with timeLimit in seconds and restart set. The first button's Animator
	/// gets a "click" transition to shipButtonClick.
	/// </summary>
	static shipUI countdown (float limit) {
		GameObject g = make("Ship UI", null, typeof(Text), typeof(Animator), typeof(shipUI));
		shipUI ui = g.GetComponent<shipUI>();
		ui.timeLimit = limit;
		ui.message = make("Message", g, typeof(Text)).GetComponent<Text>();
		ui.message2 = make("Message 2", g, typeof(Text)).GetComponent<Text>();
		ui.button = make("Button", g, typeof(Animator), typeof(Button));
		ui.button2 = make("Button 2", g, typeof(Animator), typeof(Button));
		ui.button.GetComponent<Animator>().AddTransition("click", "shipButtonClick");
		ui.restart = true;
		return ui;
	}

	[Fact]
	public void frigateDeploysShootsTheNearestEnemiesThenFliesOut () {
		buildLevel();
		shipUI ui = countdown(3);

		GameObject frigate = make("Frigate", null, typeof(Animator), typeof(CSTrigger));
		// Three sounds go on the frigate, one on the lid and one on the grid. The grid and the
		// ship start inactive, and the ship's Animator begins in Deploy with door-open and
		// door-close detectors.
		sound(frigate, 5);
		sound(frigate, 1);
		sound(frigate, 1);
		CSTrigger cs = frigate.GetComponent<CSTrigger>();
		cs.lid = sound(make("Lid", frigate), 1);
		cs.grid = make("Grid", frigate, typeof(Animator), typeof(gridScanController));
		sound(cs.grid, 1);
		cs.grid.SetActive(false);
		cs.CS = make("Ship", frigate, typeof(Animator), typeof(CSThursters));
		Animator ship = cs.CS.GetComponent<Animator>();
		ship.Play("Deploy", 0);
		ship.AddStateBehaviour("Deploy", new shipDoorOpenDetect());
		ship.AddStateBehaviour("Deploy", new shipDoorCloseDetect());
		CSThursters thrust = cs.CS.GetComponent<CSThursters>();
		thrust.entire = ship;
		thrust.lid = cs.lid;
		thrust.feet = new[] { particles(make("Foot", cs.CS)) };
		thrust.back = new[] { particles(make("Back", cs.CS)) };
		GameObject canonGO = make("Canon", cs.CS, typeof(LineRenderer), typeof(CSCanonLookat), typeof(CScanonLaser));
		CSCanonLookat canon = canonGO.GetComponent<CSCanonLookat>();
		canon.parentCS = cs;
		canon.entire = ship;
		canon.findChance = 2;
		canon.replace = make("Canon Cover", cs.CS);
		canon.tipCanon = make("Tip", canonGO, typeof(Animator), typeof(CSCanonFiring)).GetComponent<CSCanonFiring>();
		// The large shell has gravity off and is registered with Host.Prefab before being handed
		// to the canon tip as its ammo.
		GameObject shell = make("Shell", null, typeof(Rigidbody), typeof(BoxCollider), typeof(canonShellLarge));
		shell.GetComponent<Rigidbody>().useGravity = false;
		canonShellLarge sl = shell.GetComponent<canonShellLarge>();
		sl.spaker = make("Spark", shell);
		particles(sl.projectile1 = make("Trail", shell));
		Host.Prefab(shell);
		canon.tipCanon.ammo = shell;
		canon.tipCanon.ammos = new List<GameObject>();
		canon.tipCanon.size = 2;
		canon.tipCanon.speed = 20;
		cs.CS.SetActive(false);
		frigate.transform.position = new Vector3(40, 20, -10);
		// Enemies sit at x 65, 60 and 55, level with the frigate at x 40. Only enemies 1 and 2 are
		// activated, so the first target must be enemy 2, 15 units away, ahead of enemy 1 at 20.
		GameObject[] enemies = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			enemies[i] = make("Enemy", null, typeof(BoxCollider));
			enemies[i].tag = "enemy";
			enemies[i].transform.position = new Vector3(65 - 5 * i, 20, -10);
		}
		// The Activate button, wired as the scene does.
		Button click = ui.button.GetComponent<Button>();
		click.onClick.AddListener(cs.triggerCS);
		click.onClick.AddListener(ui.disableMe);
		foreach (GameObject g in new[] { ui.gameObject, frigate, enemies[1], enemies[2] }) {
			g.SetActive(true);
		}
		LineRenderer laser = canonGO.GetComponent<LineRenderer>();

		Text text = ui.GetComponent<Text>();
		// The text reads Activate Frigate once the 3-second limit passes. The click then triggers
		// the frigate and disables the UI.
		Assert.True(runUntil(() => text.text == "Activate Frigate", 5));
		click.onClick.Invoke();
		run(0.02f);
		Assert.True(cs.CS.activeSelf && frigate.GetComponent<Animator>().enabled);
		// While attacking, the laser and grid are on and the button is hidden.
		Assert.True(runUntil(() => !enemies[2].activeSelf, 4));
		Assert.Same(enemies[2], canon.target);
		Assert.True(laser.enabled && cs.grid.activeSelf && !ui.button.activeSelf);
		Assert.True(runUntil(() => !enemies[1].activeSelf, 10));
		Assert.True(runUntil(() => !laser.enabled, 5));
		// With both enemies gone the laser goes off. Enabling enemy 0 afterwards shows the canon
		// still picks up new targets while deployed.
		enemies[0].SetActive(true);
		Assert.True(runUntil(() => laser.enabled, 4));
		Assert.Same(enemies[0], canon.target);
		Assert.True(runUntil(() => !enemies[0].activeSelf, 7));
		// After the last kill the ship sets flyOut, shows the canon cover and fires its back
		// thrusters. It then goes inactive, the frigate Animator is disabled and the UI text is
		// cleared.
		Assert.True(runUntil(() => ship.GetBool("flyOut"), 8));
		Assert.True(canon.replace.activeSelf);
		run(0.1f);
		Assert.True(thrust.back[0].isPlaying);
		Assert.True(runUntil(() => !cs.CS.activeSelf, 9));
		Assert.False(frigate.GetComponent<Animator>().enabled);
		Assert.Equal("", text.text);

		// Sent again with no enemies left, it comes up with its back thrusters off and fires them as it flies out.
		cs.triggerCS();
		run(0.1f);
		Assert.False(thrust.flyout || thrust.back[0].isPlaying);
		Assert.True(runUntil(() => thrust.back[0].isPlaying, 20));
		Assert.True(ship.GetBool("flyOut"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void countdownShowsMinutesAndSecondsUntilTheFrigateCanBeActivated () {
		// Elapsed time is 0.02 s, then 1.02, 2.02 and 60.52 s. At 60.52 s, 0.48 s remain and the
		// text reads 00:01, so partial seconds round up. Both buttons only become interactable
		// once the limit passes.
		shipUI ui = countdown(61);
		ui.gameObject.SetActive(true);
		Text text = ui.GetComponent<Text>();
		Button[] buttons = { ui.button.GetComponent<Button>(), ui.button2.GetComponent<Button>() };
		Host.Step(0.02f);
		Assert.Equal("01:01", text.text);
		Assert.Equal("Pending", ui.message2.text);
		Assert.True(ui.button.activeSelf && ui.button2.activeSelf);
		run(1);
		Assert.Equal("01:00", text.text);
		run(1);
		Assert.Equal("00:59", text.text);
		run(58.5f);
		Assert.Equal("00:01", text.text);
		Assert.DoesNotContain(buttons, b => b.interactable);
		run(0.5f);
		Assert.Equal("Activate Frigate", text.text);
		Assert.Equal("Activate", ui.message.text);
		Assert.All(buttons, b => Assert.True(b.interactable));
		Assert.Empty(Host.Errors);
	}
}
