/*
 * Keeps a hero's gold, kills, deaths, level and experience as synced fields that server commands
 * change. Gold gains and kill messages float a text above the hero only on the local player.
 */
using UnityEngine;
using UnityEngine.Networking;

// the hero's gold, kills, deaths and level
public class levelKillDead : NetworkBehaviour {
	[SyncVar] public int gold;
	[SyncVar] public int kill;
	[SyncVar] public int dead;
	[SyncVar] public int Lvl = 1;
	[SyncVar] public int xp;
	public GameObject goldAddText;

	[Command]
	public void CmdGold(int val) {
		gold = gold + val;
	}

	[Command]
	public void CmdaddGold(int val) {
		gold = gold + val;
		RpcgoldMessage(val);
	}

	[ClientRpc]
	void RpcgoldMessage(int val) {
		if (isLocalPlayer) showText("+" + val, Color.yellow);
	}

	[Command]
	public void CmdaddXp(int val) {
		xp = xp + val;
		// Each level costs Lvl*100 xp and the rest carries over. At level 1 with 50 xp, gaining
		// 260 makes 310: level 2 with 210, then level 3 with 10.
		while (xp >= Lvl * 100) {
			xp = xp - Lvl * 100;
			Lvl++;
		}
	}

	[Command]
	public void CmdKill() {
		kill++;
	}

	[Command]
	public void CmdDead() {
		dead++;
	}

	[ClientRpc]
	public void RpckillMessage(string playerName, Color color) {
		if (isLocalPlayer) showText(playerName, color);
	}

	void showText(string text, Color color) {
		GameObject txt = Instantiate(goldAddText, new Vector3(transform.position.x, transform.position.y + 8, transform.position.z), Quaternion.identity);
		txt.GetComponent<goldAddTextUp>().setText(text, color);
	}
}
