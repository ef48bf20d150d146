using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Networking;

//Example script showing how to pass information from the lobby to the game player
public class NetworkLobbyHook : LobbyHook
{
	public int kk;

	public NetworkLobbyHook()
	{
		
	}

	/// <summary>
	/// Runs on the server for each player when the match scene loads.
	/// </summary>
	public override void OnLobbyServerSceneLoadedForPlayer(UnityEngine.Networking.NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
    {
        LobbyPlayer lobby = lobbyPlayer.GetComponent<LobbyPlayer>();
        // Both components must be present; GetComponent returns null otherwise and the copies
        // below throw.
        heroControl player = gamePlayer.GetComponent<heroControl>();

		player.playerName =  lobby.playerName;
		player.color =  lobby.playerColor;
		player.Team = lobby.Team;
	}

	public void kkCount(int val)
	{
		kk = val;
	}
}
