using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as example/ does, then plays commands through the scenes it builds.
/// </summary>
public abstract class GameTest {

	protected GameTest () {
		AdNetwork.videoWatched = true;
		Host.Start ();
	}

	protected static void Do (params string[] commands) {
		foreach (string command in commands) {
			Host.Run (command);
		}
	}

	protected static void Load (string scene, params (string key, int value)[] prefs) {
		foreach ((string key, int value) in prefs) {
			PlayerPrefs.SetInt (key, value);
		}
		Engine.LoadScene (scene);
	}

	protected static GameObject Obj (string name) {
		return Engine.objects.First (go => go.name == name);
	}

	protected static bool Shown (string name) {
		return Obj (name).activeInHierarchy;
	}

	protected static T Get<T> (string name) {
		return Obj (name).GetComponent<T> ();
	}

	protected static T Script<T> () where T : Object {
		return Object.FindObjectOfType<T> ();
	}

	protected static bool Printed (string line) {
		return Host.Printed.Contains (line);
	}
}
