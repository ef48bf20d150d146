/*
 * Runs only on a server. Each frame the projectile moves toward its target at speed units per
 * second; within 0.1 it deals damage credited to owner, calls bloodCr, stuns if stun is above
 * zero, and is destroyed. It is also destroyed at once if the target is gone.
 */
using UnityEngine;
using UnityEngine.Networking;

// the auto-attack projectile
public class heroBullet : NetworkBehaviour {
	public GameObject owner;
	public GameObject target;
	public int damage;
	public float stun;
	public float speed = 20f;

	[ServerCallback]
	void Update() {
		if (target == null) {
			NetworkServer.Destroy(gameObject);
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target.transform.position) < 0.1f) {
			HealthArmor health = target.GetComponent<HealthArmor>();
			health.DeductHealth(damage, owner, false);
			health.bloodCr();
			if (stun > 0) health.attackingStun(stun);
			NetworkServer.Destroy(gameObject);
		}
	}
}
