/*
 * On Start, puts the hero at its team's start object and initialises its health. It then carries
 * out orders: moves through one reused marker object, an instant jump when portal or blink is set,
 * and skill casts that spawn a bullet owned by this hero. Kill turns off the agent and schedules
 * respawn. A stun turns off attacking and movement until a scheduled stunOver.
 */
using UnityEngine;
using UnityEngine.Networking;

// the hero: its player, team and orders
public class heroControl : NetworkBehaviour {
	[SyncVar] public string playerName;
	[SyncVar] public Color color;
	[SyncVar] public int Team;
	public Sprite icon;
	public bool canCont = true;
	public GameObject startPos;
	public bool portal;
	public bool blink;
	public GameObject[] skills;
	GameObject moveMark;
	float stunEnd;

	void Start() {
		if (startPos == null) startPos = GameObject.Find(Team == 1 ? "radStartPos" : "direStartPos");
		transform.position = startPos.transform.position;
		GetComponent<HealthArmor>().Init();
	}

	public void Kill(int respawnSec) {
		GetComponent<NavMeshAgent>().enabled = false;
		Invoke("respawn", respawnSec);
	}

	void respawn() {
		GetComponent<HealthArmor>().enableRes();
	}

	// no moving or attacking for time seconds
	public void stunStart(float time) {
		// Only a stun ending later than the current one counts. Stunned at t=10 for 3 s, a 1 s
		// stun at t=11 returns, since 12 <= 13.
		if (time <= 0 || Time.time + time <= stunEnd) return;
		stunEnd = Time.time + time;
		stunned(true);
		// Cancelling first leaves only one pending stunOver, so an earlier, shorter stun cannot
		// end a longer one.
		CancelInvoke("stunOver");
		Invoke("stunOver", time);
	}

	void stunOver() {
		stunned(false);
	}

	void stunned(bool on) {
		GetComponent<attacking>().attackFalser();
		GetComponent<attacking>().enabled = !on;
		GetComponent<moveSpeedMovement>().enabled = !on;
		GetComponent<NavMeshAgent>().isStopped = on;
	}

	// the player's move order; with portal or blink the hero is put there at once
	public void moveTo(Vector3 point) {
		if (!canCont) return;
		if (portal || blink) {
			portal = false;
			blink = false;
			transform.position = point;
			GetComponent<items>().usedItem();
			return;
		}
		if (moveMark == null) moveMark = new GameObject("moveMark");
		moveMark.transform.position = point;
		GetComponent<attacking>().target = null;
		GetComponent<moveSpeedMovement>().setMoveTarget(moveMark.transform);
	}

	// the player's cast order
	public void cast(int skill, Vector3 point, GameObject target) {
		if (!canCont) return;
		GameObject bullet = Instantiate(skills[skill], point, Quaternion.identity);
		heroSkillBullet hsb = bullet.GetComponent<heroSkillBullet>();
		hsb.owner1 = gameObject;
		hsb.target = target;
		NetworkServer.Spawn(bullet);
	}
}
