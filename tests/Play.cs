using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene, time and input are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the engine stand-in as the example does, loading levels through its builder.</summary>
static class Play {
	public static GameObject enemy;
	public static GameObject rock;
	public static GameObject[] pickups;

	/// <summary>Loads a level with time, the cursor and input reset.</summary>
	public static void Level(int level) {
		Time.timeScale = 1;
		Screen.lockCursor = false;
		Engine.quit = false;
		Engine.Hold();
		Levels.Start(level);
	}

	/// <summary>An empty scene, with the levels registered.</summary>
	public static void Space() {
		Level(0);
		Clear();
	}

	/// <summary>Level 1 with play started and space cleared but for the ship; its prefabs stay at hand.</summary>
	public static ShipController Ship() {
		Level(1);
		enemy = GameObject.Find("Enemy spawner").GetComponent<Spawn>().roidPrefab[0];
		rock = GameObject.Find("Asteroid field").GetComponent<Spawn>().roidPrefab[0];
		pickups = GameObject.Find("Pickup field").GetComponent<Spawn_1>().roidPrefab;
		Click("Start Game");
		Clear("Playership");
		return GameObject.Find("Playership").GetComponent<ShipController>();
	}

	static void Clear(string keep = null) {
		foreach (GameObject go in Engine.scene.Where(go => go.name != keep).ToArray()) Object.Destroy(go);
		Engine.Frame();
	}

	public static GameObject Place(GameObject prefab, Vector3 at) {
		return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
	}

	public static void Click(string label) {
		Engine.Click(label);
		Engine.Frame();
	}

	public static void Hold(float seconds, params string[] keys) {
		Engine.Hold(keys);
		Engine.Run(seconds);
		Engine.Hold();
	}

	public static GameObject[] Named(string name) {
		return Engine.scene.Where(go => go.name == name).ToArray();
	}
}
