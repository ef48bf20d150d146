// Stand-in for the game engine's networking (UnityEngine.Networking). One process is the host: server
// and its own client at once, so commands and client calls run where they are called. Connection 0
// is the host's own client. SyncVar hooks are called by Engine.Frame.
using System;

namespace UnityEngine.Networking {

	public class SyncVarAttribute : Attribute {
		public string hook;
	}

	public class CommandAttribute : Attribute {
	}

	public class ClientRpcAttribute : Attribute {
	}

	public class ServerAttribute : Attribute {
	}

	public class ServerCallbackAttribute : Attribute {
	}

	public class NetworkConnection {
		public int connectionId;

		public NetworkConnection(int connectionId) {
			this.connectionId = connectionId;
		}
	}

	public class NetworkIdentity : Behaviour {
		public NetworkConnection connectionToClient { get; internal set; }
		public bool isLocalPlayer { get; internal set; }
	}

	public class NetworkBehaviour : MonoBehaviour {
		public bool isServer { get { return NetworkServer.active; } }
		public bool isLocalPlayer { get { return GetComponent<NetworkIdentity>() is NetworkIdentity id && id.isLocalPlayer; } }

		public virtual void OnStartClient() {
		}

		public virtual void OnStartLocalPlayer() {
		}
	}

	public static class NetworkServer {
		public static bool active;

		public static void Spawn(GameObject obj) {
			foreach (NetworkBehaviour nb in obj.GetComponents<NetworkBehaviour>()) nb.OnStartClient();
		}

		public static void Destroy(GameObject obj) {
			Object.Destroy(obj);
		}

		public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId) {
			return ReplacePlayerForConnection(conn, player, playerControllerId);
		}

		// the object becomes the connection's player; on connection 0 it is the local player
		public static bool ReplacePlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId) {
			NetworkIdentity identity = player.GetComponent<NetworkIdentity>();
			identity.connectionToClient = conn;
			identity.isLocalPlayer = conn.connectionId == 0;
			Spawn(player);
			if (identity.isLocalPlayer) {
				foreach (NetworkBehaviour nb in player.GetComponents<NetworkBehaviour>()) nb.OnStartLocalPlayer();
			}
			return true;
		}
	}

	public class NetworkManager : MonoBehaviour {
		public void StartHost() { NetworkServer.active = true; }
		public void StopHost() { NetworkServer.active = false; }
	}
}
