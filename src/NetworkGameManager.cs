/*
 * Keeps the last started instance in sInstance. Either win command opens the victory screen with a
 * team number, 1 from CmdRadWin and 2 from CmdDireWin, and the kill count of the first
 * local-player hero found, or 0 if there is none.
 */
using UnityEngine;
using UnityEngine.Networking;

// the match: shows the victory screen when a tower falls
public class NetworkGameManager : NetworkBehaviour {
	public static NetworkGameManager sInstance;
	public victoryScript victory;

	void Start() {
		sInstance = this;
	}

	[Command]
	public void CmdRadWin() {
		victory.star(1, localKills());
	}

	[Command]
	public void CmdDireWin() {
		victory.star(2, localKills());
	}

	int localKills() {
		foreach (GameObject hero in GameObject.FindGameObjectsWithTag("hero")) {
			levelKillDead level = hero.GetComponent<levelKillDead>();
			if (level != null && level.isLocalPlayer) return level.kill;
		}
		return 0;
	}
}
