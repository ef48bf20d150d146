/*
 * Lets a caller switch its own object on or off.
 */
using UnityEngine;

public class setAct : MonoBehaviour {
	public void setAc(bool value) {
		gameObject.SetActive(value);
	}
}
