/*
 * Checks the tutorial notices and the message banner. The first test wires a
 * notificationController to the level's messenger and stats. It shows that the jump notice waits
 * while a message shows or the messenger is locked, then freezes time, pauses audio and blocks
 * jumping until dismissed. It shows that the stop notice sets timeScale to 0, and that after
 * jumpDS and stopDS neither notice reappears and both flags are saved to player prefs. The second
 * test samples the banner every 0.1 s as letters appear.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Tutorials and messages.</summary>
public class tutorialTests : play {

	[Fact]
	public void noticesPauseOnceAndWaitForMessages () {
		Scenes.level l = Scenes.buildLevel();
		GameObject n = Scenes.make("Notices", null, typeof(notificationController));
		notificationController notes = n.GetComponent<notificationController>();
		notes.messageLock = l.messenger;
		notes.getNotifies = l.stats;
		notes.jump = Scenes.make("Jump Notice", n, typeof(Animator));
		notes.stop = Scenes.make("Stop Notice", n, typeof(Animator));
		notes.stop.SetActive(false);
		n.SetActive(true);
		Animator banner = l.messenger.GetComponent<Animator>();
		banner.AddTransition("display", "messagerActive");
		rollBall roll = controller.player.GetComponent<rollBall>();
		// Jumping starts disabled so that only jumpGI can be shown to turn it on.
		roll.jumpEnabled = false;

		controller.message = "GO GO";
		l.messenger.trigger = true;
		run(0.1f);
		// The jump notice is requested while the message is still being shown.
		notes.triggerJump = true;
		run(0.6f);
		// The revealed text is padded with null characters, which are stripped before comparing;
		// the controller's message is consumed.
		Assert.Equal("GO GO", l.messenger.GetComponent<Text>().text.Replace("\0", ""));
		Assert.Null(controller.message);
		banner.Play("messager 0", 0);
		run(0.1f);
		// While the banner plays its message state, the messenger is locked and the notice stays
		// hidden with time running.
		Assert.True(l.messenger.locked);
		Assert.False(notes.jump.activeSelf);
		Assert.Equal(1, Time.timeScale);
		banner.Play("Idle", 0);
		run(0.04f);
		// Once the banner is back at Idle, the notice appears within 0.04 s, pausing audio and
		// clearing its trigger.
		Assert.True(notes.jump.activeSelf && AudioListener.pause);
		Assert.False(notes.triggerJump || roll.jumpEnabled);
		float t = Time.time;
		run(0.5f);
		// Time.time stands still over 0.5 s, so time is frozen while the notice shows.
		Assert.Equal(t, Time.time);

		// jumpGI acts at once on jumping and audio; the notice hides over the next 0.3 s.
		notes.jumpGI();
		Assert.True(roll.jumpEnabled);
		Assert.False(AudioListener.pause);
		run(0.3f);
		Assert.False(notes.jump.activeSelf);
		// After jumpGI, a new trigger shows the notice again.
		notes.triggerJump = true;
		run(0.04f);
		Assert.True(notes.jump.activeSelf);
		notes.jumpDS();
		run(0.3f);
		notes.triggerStop = true;
		run(0.04f);
		Assert.True(notes.stop.activeSelf && !notes.jump.activeSelf);
		Assert.Equal(0, Time.timeScale);
		notes.stopDS();
		// After jumpDS and stopDS, both triggers show nothing and time keeps running.
		notes.triggerJump = notes.triggerStop = true;
		run(0.3f);
		Assert.False(notes.stop.activeSelf || notes.jump.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// Both notices are stored as 1 in the prefs file.
		string saved = File.ReadAllText(Path.Combine(prefs, "playerprefs.txt"));
		Assert.Contains("jumpNotifier=1", saved);
		Assert.Contains("stopNotifier=1", saved);
		Assert.Empty(Host.Errors);
	}

	/// <summary>Sampled every 0.1 s from the first frame, repeats dropped; odd lengths wait one tick before the last letter.</summary>
	[Fact]
	public void messagesRevealFromTheCentreOutwards () {
		GameObject g = Scenes.make("Message", null, typeof(Text), typeof(Animator), typeof(messageController));
		g.SetActive(true);
		messageController messenger = g.GetComponent<messageController>();
		Text text = g.GetComponent<Text>();
		messenger.trigger = true;
		run(0.2f);
		// With no message, the trigger stays set and the text stays empty.
		Assert.True(messenger.trigger);
		Assert.Equal("", text.text);
		foreach (string[] c in new[] { new[] { "ABCD", "B", "BC", "ABC", "ABCD" }, new[] { "ABCDE", "B", "BC", "ABC", "ABCD", "ABCDE" } }) {
			controller.message = c[0];
			messenger.trigger = true;
			// One step lets the trigger be picked up before sampling starts.
			Host.Step(0.02f);
			List<string> seen = new List<string>();
			// Length + 1 samples are taken, so ABCD gives five samples whose repeat-free list must
			// be four steps.
			for (int i = 0; i <= c[0].Length; i++) {
				string now = text.text.Replace("\0", "");
				if (seen.Count == 0 || seen[seen.Count - 1] != now) {
					seen.Add(now);
				}
				run(0.1f);
			}
			// c[1..] drops the message itself, leaving only the expected steps.
			Assert.Equal(c[1..], seen);
			Assert.Null(controller.message);
		}
	}
}
