using UnityEngine;
using Xunit;

// the engine's state is one per process: the tests run one at a time, each from an empty scene
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Match {
	// the scene as the example builds it, with the players brought in through the lobby
	public static heroControl[] start(params string[] players) {
		Scene.Build();
		heroControl[] heroes = Scene.StartMatch(players.Length > 0 ? players : new[] { "Player", "DireBot" });
		Engine.Frame(0.02f);
		return heroes;
	}

	// away from the fountains
	public static void place(Component unit, float x, float z = 30) {
		unit.transform.position = new Vector3(x, 0, z);
	}

	public static HealthArmor health(Component unit) {
		return unit.GetComponent<HealthArmor>();
	}

	public static float damage(float d, float armor) {
		return d * (1 - 0.06f * armor / (1 + 0.06f * Mathf.Abs(armor)));
	}
}
