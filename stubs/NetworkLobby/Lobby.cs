// Stand-in for the network lobby (namespace Prototype.NetworkLobby) that the game's lobby hook and
// victory screen use: lobby players with a name, colour and team, and a manager that starts the match.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Prototype.NetworkLobby {

	public class LobbyHook : MonoBehaviour {
		public virtual void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer) {
		}
	}

	public class LobbyPlayer : NetworkBehaviour {
		public string playerName;
		public Color playerColor = Color.white;
		public int Team;
	}

	public class LobbyManager : NetworkManager {
		public static LobbyManager s_Singleton;
		public GameObject gamePlayerPrefab;
		public List<LobbyPlayer> lobbySlots = new List<LobbyPlayer>();

		void Awake() {
			s_Singleton = this;
		}

		// a player joins the lobby on the next connection
		public LobbyPlayer AddPlayer(string playerName, Color color, int team) {
			GameObject obj = new GameObject("LobbyPlayer");
			LobbyPlayer player = obj.AddComponent<LobbyPlayer>();
			player.playerName = playerName;
			player.playerColor = color;
			player.Team = team;
			obj.AddComponent<NetworkIdentity>().connectionToClient = new NetworkConnection(lobbySlots.Count);
			lobbySlots.Add(player);
			return player;
		}

		// each lobby player gets a game player, passed through the LobbyHook on this object
		public void StartMatch() {
			foreach (LobbyPlayer lobbyPlayer in lobbySlots) {
				GameObject gamePlayer = Instantiate(gamePlayerPrefab);
				LobbyHook hook = GetComponent<LobbyHook>();
				if (hook != null) hook.OnLobbyServerSceneLoadedForPlayer(this, lobbyPlayer.gameObject, gamePlayer);
				NetworkServer.AddPlayerForConnection(lobbyPlayer.GetComponent<NetworkIdentity>().connectionToClient, gamePlayer, 0);
			}
		}

		public void GoBackButton() {
			Debug.Log("lobby: back from the match");
			StopHost();
		}
	}
}
