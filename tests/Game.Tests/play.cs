using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine: no objects, the clock at 0, the shared controller state
/// as a new game has it, RampRater's data set up as the title does, and saved settings in an empty
/// folder of its own.
/// </summary>
public abstract class play : IDisposable {

	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "marble-tests-" + Guid.NewGuid().ToString("N"));

	protected play () {
		Host.Reset();
		Application.persistentDataPath = prefs;
		UnityEngine.Random.InitState(7);
		foreach (FieldInfo f in typeof(controller).GetFields(BindingFlags.Public | BindingFlags.Static)) {
			f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}
		controller.adEnabled = true;
		controller.armsUp = true;
		RampRater.initalizeData();
	}

	public void Dispose () {
		Host.Reset();
		if (Directory.Exists(prefs)) {
			Directory.Delete(prefs, true);
		}
	}

	protected static void run (float seconds) {
		Host.Run(seconds);
	}

	/// <summary>Steps frames until the condition holds; false if it never did within the time.</summary>
	protected static bool runUntil (Func<bool> done, float seconds) {
		for (int i = 0; i < seconds / 0.02f; i++) {
			if (done()) {
				return true;
			}
			Host.Step(0.02f);
		}
		return done();
	}
}
