/*
 * Drives the title scene through the info, back and Play buttons. With only entry 3 of the stage
 * table nonzero, it checks that info swaps to the second camera and ramp pool while the fade is
 * black. It checks that back swaps to the first camera again. It checks that Play blurs the
 * camera, stops and destroys the intro music, and loads a level scene after about 1.4 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>The title menu and Play.</summary>
public class titleTests : play {

	[Fact]
	public void infoSwitchesCamerasOnBlackAndPlayLoadsALevel () {
		int[] canonOnly = new int[RampRater.rampType];
		canonOnly[3] = 100;
		// The stage table is set before buildTitle so the pools are built from it.
		RampRater.setStage(canonOnly);
		Scenes.title t = Scenes.buildTitle();
		Animator fade = t.actions.canvas.GetComponent<Animator>();
		run(2);
		Assert.Contains(t.controlTitle.rampPool1.GetComponent<rampPool>().ramps, r => r.GetComponent<rampList>().closed.activeSelf);
		Assert.True(t.cam1.enabled && !t.cam2.enabled && !t.controlTitle.rampPool2.activeSelf);

		t.info.onClick.Invoke();
		// One step lets the click be handled; cameraNumber changes before the camera swap.
		Host.Step(0.02f);
		Assert.Equal(1, t.controlTitle.cameraNumber);
		Assert.True(runUntil(() => t.cam2.enabled, 0.1f));
		Assert.True(fade.GetBool("isBlack"));
		Assert.True(!t.cam1.enabled && t.controlTitle.rampPool2.activeSelf && !t.controlTitle.rampPool1.activeSelf && !t.controlTitle.drone.activeSelf);
		// The fade clears within 1.5 s, and back is pressed only after that.
		Assert.True(runUntil(() => !fade.GetBool("isBlack"), 1.5f));
		t.back.onClick.Invoke();
		Host.Step(0.02f);
		// Back sets cameraNumber to 2, not 0.
		Assert.Equal(2, t.controlTitle.cameraNumber);
		Assert.True(runUntil(() => t.cam1.enabled && !t.cam2.enabled && t.controlTitle.rampPool1.activeSelf, 0.1f));

		// -1 means no scene has loaded yet; the handler records the next loaded scene's build
		// index.
		int loaded = -1;
		SceneManager.sceneLoaded += (scene, mode) => loaded = scene.buildIndex;
		GameObject intro = t.music.musicIntroGO;
		Assert.Contains(intro.GetComponents<AudioSource>(), a => a.isPlaying);
		t.play.onClick.Invoke();
		Assert.True(t.cam1.GetComponent<BlurOptimized>().enabled);
		Assert.DoesNotContain(intro.GetComponents<AudioSource>(), a => a.isPlaying);
		Host.Step(0.02f);
		// Destroyed objects compare equal to null only after the next step.
		Assert.True(intro == null && t.music == null);
		run(1.4f);
		// Nothing may load during the first 1.4 s, but the load must land in the next 0.1 s.
		Assert.Equal(-1, loaded);
		Assert.True(runUntil(() => loaded != -1, 0.1f));
		Assert.InRange(loaded, 1, 9);
		Assert.True(t.controlTitle == null);
		Assert.Empty(Host.Errors);
	}
}
