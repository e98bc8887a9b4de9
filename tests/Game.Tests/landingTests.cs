/*
 * Checks landing and death on a built level. A marble dropped from high up must land at depth zero
 * and then die with no ground under it, after which the died UI shows. After a scene reload, the
 * game starts once damage detection begins. hit rolls the marble into a tagged box to test
 * firewall flames and enemy-projectile damage, and the test ends by rolling the marble off forward
 * to see it die.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Landing and death.</summary>
public class landingTests : play {

	/// <summary>Rolls the marble into a box with the tag; whether the effect shows within 0.2 s.</summary>
	static bool hit (string tag, Func<bool> shows) {
		// The box is 2 units ahead on x and the marble moves at 10 units/s toward it. The box is
		// deactivated afterwards so it stays out of later checks.
		GameObject box = Scenes.make(tag, null, typeof(BoxCollider));
		box.tag = tag;
		box.transform.position = controller.player.transform.position + new Vector3(2, 0, 0);
		box.SetActive(true);
		controller.player.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
		bool seen = runUntil(shows, 0.2f);
		box.SetActive(false);
		return seen;
	}

	[Fact]
	public void landingStartsTheGameAndNoGroundKills () {
		Scenes.buildLevel();
		// Every scene load rebuilds the level, so LoadScene(1) below yields a fresh
		// controller.player.
		SceneManager.sceneLoaded += (s, mode) => Scenes.buildLevel();
		GameObject ui = Scenes.make("You Died", null, typeof(Text), typeof(Button), typeof(playerDiedUI));
		ui.SetActive(true);
		Text said = ui.GetComponent<Text>();
		GameObject m = controller.player;
		// Dropped at z 100, the marble is still alive at z 0 after 4.9 s and dies within the next
		// 0.2 s, which stops the game and disables rollBall.
		m.transform.position = new Vector3(40, 50, 100);
		run(4.9f);
		Assert.False(controller.playerDead || said.enabled);
		Assert.Equal(0, m.transform.position.z);
		Assert.True(runUntil(() => controller.playerDead, 0.2f));
		Assert.False(controller.gameStarted || m.GetComponent<rollBall>().enabled);
		run(0.1f);
		Assert.True(said.enabled && ui.GetComponent<Button>().enabled && said.fontSize > 14);

		SceneManager.LoadScene(1);
		Host.Step(0.02f);
		m = controller.player;
		damangeFX fx = m.GetComponent<damangeFX>();
		Assert.False(controller.playerDead);
		Assert.True(runUntil(() => fx.beginDetect, 6));
		Assert.True(controller.gameStarted && m.GetComponent<rollBall>().enabled);

		ParticleSystem flame = fx.damageFlame.GetComponent<ParticleSystem>();
		Func<bool> flames = () => controller.getemission(flame) && fx.damageFlame.GetComponent<AudioSource>().isPlaying;
		// Firewall flames only show with highGraphics on. Once lit they still emit 2.7 s later and
		// have stopped by 3.1 s.
		controller.highGraphics = false;
		Assert.False(hit("firewall", flames));
		controller.highGraphics = true;
		Assert.True(hit("firewall", flames));
		run(2.7f);
		Assert.True(controller.getemission(flame));
		run(0.4f);
		Assert.False(controller.getemission(flame));
		// The fourth AudioSource on the marble is the one expected to play on an enemyProj hit.
		AudioSource damage = m.GetComponents<AudioSource>()[3];
		Assert.True(hit("enemyProj", () => damage.isPlaying && fx.damageFX.GetComponent<ParticleSystem>().isPlaying));

		// Rolling forward at 20 units/s, the marble is past z 5.5 within 1 s and still alive 0.95
		// s later, then dies within another 0.5 s.
		m.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		Assert.True(runUntil(() => m.transform.position.z > 5.5f, 1));
		run(0.95f);
		Assert.False(controller.playerDead);
		Assert.True(runUntil(() => controller.playerDead, 0.5f));
		Assert.Empty(Host.Errors);
	}
}
