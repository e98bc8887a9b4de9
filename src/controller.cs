/*
 * Holds static shared state for the game: level flags, references to the player, camera and other
 * scene objects, and small helpers for ranges, random values, player distance, colors and particle
 * emission. Other scripts read and write these fields directly, so the values outlast scene loads
 * until code changes them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public static class controller
{
	public static bool adEnabled = true;
	public static GameObject stopButton;
	public static GameObject jumpButton;
	public static string message;
	//the follwing are all variables that may or may not be unique to each level.
	public static controllerController controllercontroller;
	public static bool armsUp = true;
	public static int mineTimer;
	public static bool minePass;
	public static bool ballslow;
	public static bool ballbrakes;
	public static bool shipCalled;
	public static bool virus;
	public static bool isNight;
	public static bool fenseUp;
	
	public static GameObject player;
	public static GameObject rampPool;
	public static GameObject camera;
	public static GameObject gameCanvas;
	public static bool playerDead = false;
	public static bool mine;
	public static bool enemyDet = false;
	public static bool gameStarted;
	public static bool enableCheckpoint;
	public static bool partyMode;
	public static bool highGraphics;

	public static bool isBetween (float check, float start, float end)
	{
		bool inRange = false;
		// Both bounds are exclusive: isBetween(5, 5, 10) is false and isBetween(7, 5, 10) is true.
		if (check > start && check < end) {
			inRange = true;
		}
		return inRange;
	}
	
	public static bool randomBool ()
	{
		if (UnityEngine.Random.value >= 0.5f) {
			return true;
		} else {
			return false;
		}
	}
	
	public static float playerDistance (GameObject self)
	{
		// With no player this returns 100, which is farther than the mine's 5-unit check.
		if (player) {
			return (player.transform.position - self.transform.position).magnitude;
		} else {
			return 100;
		}
	}
	
	public static void soundDistance (AudioSource self)
	{
		if (player) {
			// Sources farther than 15 units are disabled. With no player, their enabled state is
			// left as it is.
			if ((player.transform.position - self.transform.position).magnitude < 15) {
				self.enabled = true;
			} else {
				self.enabled = false;
			}
		}
	}
	
	public static Color HexColor (string hex)
	{
		Color color;
		// The caller passes the hex digits without the leading hash; for example, "FF0000" is
		// parsed as "#FF0000".
		ColorUtility.TryParseHtmlString ("#" + hex, out color);
		return color;
	}
	
	public static void emission (ParticleSystem ps, bool setter)
	{
		// EmissionModule is a struct that forwards to its particle system, so setting enabled on
		// this local copy still changes the system.
		ParticleSystem.EmissionModule em = ps.emission;
		em.enabled = (setter);
	}
	
	public static bool getemission (ParticleSystem ps)
	{
		return ps.emission.enabled;
	}
	
	public static int exludeRandomInt (int lowerBound, int UpperBound, int Exlude)
	{
		int result;
		
		// Adding 1 makes UpperBound inclusive. For example, (1, 3, 2) redraws until it gets 1 or
		// 3. The range must hold some value other than Exlude, or the loop never ends.
		result = UnityEngine.Random.Range (lowerBound, UpperBound + 1);
		while (result == Exlude) {	
			result = UnityEngine.Random.Range (lowerBound, UpperBound + 1);
		}
		return result;
	}
}
