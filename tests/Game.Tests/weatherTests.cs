/*
 * Checks that the level's looks follow the sun, the virus state and the environment. Sun angles
 * below 20 give night looks on the marble. Virus switches to the virus body and turns the camera
 * blur on until it clears. The test then waits for the floor to take a listed colour and plays
 * until rain, snow and clear weather have all been seen, checking marble friction each frame.
 * Finally it checks that a spark is destroyed after emitting, rubble outlives it, and a dropped
 * can plays a sound.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Scenes;

/// <summary>Weather, night and looks.</summary>
public class weatherTests : play {

	/// <summary>
	/// Day looks as returned by looks(): gray body, white light off, plain core, lights off.
	/// </summary>
	const string day = "Gray Body, White Light Off, Core, False";

	/// <summary>The marble's body and light materials, its core and whether its lights are on.</summary>
	static string looks () {
		marbleMode m = controller.player.GetComponent<marbleMode>();
		Material[] body = m.matBody.GetComponent<MeshRenderer>().materials;
		// Only material slots 1 and 2 are compared; slot 0 is left out.
		return body[1].name + ", " + body[2].name + ", " + m.core.GetComponent<MeshRenderer>().material.name + ", " + m.lights.activeSelf;
	}

	[Fact]
	public void weatherNightFloorAndMarbleLooksFollowTheLevel () {
		level l = buildLevel();
		environment env = l.environment;
		BlurOptimized blur = l.camera.GetComponent<BlurOptimized>();
		Assert.True(runUntil(() => controller.gameStarted, 5));
		Assert.Equal(day, looks());

		foreach (float angle in new float[] { 10, -30, 50 }) {
			l.sun.transform.rotation = Quaternion.Euler(angle, 30, 0);
			// 2.1 s gives the controller time to react to the new angle.
			run(2.1f);
			// Angles 10 and -30 are under 20, so they give night; 50 gives day.
			Assert.Equal(angle < 20, controller.isNight);
			Assert.Equal(angle < 20 ? "Dark Body, White Light On, Core Night, True" : day, looks());
		}
		controller.virus = true;
		run(0.1f);
		// Virus changes only the body material and turns the lights on.
		Assert.Equal("Virus, White Light Off, Core, True", looks());
		Assert.True(blur.enabled);
		controller.virus = false;
		run(2.1f);
		Assert.Equal(day, looks());
		Assert.False(blur.enabled);

		// Full alpha is appended so parsed colours can equal the floor's colour exactly.
		Color[] palette = "001C30 002225 001C09 1C1B00 210C00 270000 1A001D 001523 1C1000 1E0021 1D0000".Split(' ').Select(h => controller.HexColor(h + "FF")).ToArray();
		Assert.True(runUntil(() => palette.Any(c => c == env.floor.color), 6));

		bool rain = false, snow = false, clear = false;
		Assert.True(runUntil(() => {
			bool r = env.rain.GetComponent<rainSnow>().enable, s = env.snow.GetComponent<rainSnow>().enable;
			// Friction is 0.5 in snow, 0.8 in rain and 1 when clear; snow is tested first, so it
			// wins if both are on.
			Assert.Equal(s ? 0.5f : r ? 0.8f : 1, env.marble.dynamicFriction);
			rain |= r;
			snow |= s;
			clear |= !r && !s;
			return rain && snow && clear;
		}, 600));
		run(0.02f);
		// After one step, the rain emitter's emission state matches its enable flag.
		Assert.Equal(env.rain.GetComponent<rainSnow>().enable, controller.getemission(env.rain.GetComponent<ParticleSystem>()));

		GameObject spark = make("Spark", null, typeof(killAfterEmit));
		particles(spark, true, false).duration = 1;
		GameObject rubble = make("Rubble", null, typeof(rubbleRotate), typeof(selfDestruct));
		GameObject can = make("Can", null, typeof(Rigidbody), typeof(BoxCollider), typeof(canSoundOnColl));
		can.GetComponent<canSoundOnColl>().bounceSounds = can;
		sound(can, 1);
		sound(can, 1);
		// Two sounds are added, and the can drops from 4 units above and 10 ahead of the player.
		can.transform.position = controller.player.transform.position + new Vector3(10, 4, 0);
		foreach (GameObject g in new[] { spark, rubble, can }) {
			g.SetActive(true);
		}
		run(1.1f);
		// The one-second spark is gone by 1.1 s while the rubble remains until after 2.1 s.
		Assert.True(spark == null && rubble != null);
		Assert.Contains(can.GetComponents<AudioSource>(), a => a.isPlaying);
		run(1);
		Assert.True(rubble == null);
		Assert.Empty(Host.Errors);
	}
}
