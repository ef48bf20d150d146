using UnityEngine;

// marks a tower and its team
public class TowerAttack : MonoBehaviour {
	public int Team;
}
