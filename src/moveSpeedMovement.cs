/*
 * Each frame, and at once when the target changes, sets the NavMeshAgent's speed, halved until
 * slowEnd. It stops the agent when there is no target or the script is disabled, and otherwise
 * heads it to the target's current position.
 */
using UnityEngine;
using UnityEngine.Networking;

// walks the NavMeshAgent after a target at moveSpeed
public class moveSpeedMovement : NetworkBehaviour {
	public float moveSpeed;
	Transform moveTarget;
	float slowEnd;

	void Update() {
		steer();
	}

	public void setMoveTarget(Transform target) {
		moveTarget = target;
		steer();
	}

	public void stop() {
		moveTarget = null;
		steer();
	}

	public void changeMs(int val) {
		moveSpeed = moveSpeed + val;
	}

	// half the speed for time seconds
	public void slowStart(float time) {
		slowEnd = Time.time + time;
	}

	void steer() {
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		agent.speed = Time.time < slowEnd ? moveSpeed / 2 : moveSpeed;
		agent.isStopped = moveTarget == null || !enabled;
		if (moveTarget != null) agent.destination = moveTarget.position;
	}
}
