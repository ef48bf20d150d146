/*
 * Spawns a delayed strike that, on the server, collects enemy heroes standing in its trigger. At 2
 * s it deals pure damage from hsb to each one still inside and able to act, and at 3 s it destroys
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class InvokerSunStrike : NetworkBehaviour {

	public heroSkillBullet hsb; // damage - СПЕЛЛ БОНУС ОТ УРОВНЯ
	/// <summary>
	/// Enemy heroes currently inside the trigger. The Contains check keeps each hero in the list
	/// once.
	/// </summary>
	List<GameObject> gaList = new List<GameObject>() {};

	void Start () {
		Invoke ("Dest", 3f);
		Invoke ("dawtAttack", 2f);
	}
	
	void Update () {
		
	}

	//--- Проверки где находятся вражещскик герои

	[ServerCallback]
	void OnTriggerEnter (Collider other) {
		// The caster and its teammates are never added.
		if (other.gameObject.tag == "hero" &&  other.gameObject.GetComponent<heroControl> () && other.gameObject != hsb.owner1 && other.gameObject.GetComponent<heroControl>().Team != hsb.owner1.GetComponent<heroControl>().Team  && !gaList.Contains (other.gameObject) ) {
			gaList.Add (other.gameObject);
		}
	}
	[ServerCallback]
	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "hero" && other.gameObject.GetComponent<heroControl> () && other.gameObject != hsb.owner1 && other.gameObject.GetComponent<heroControl>().Team != hsb.owner1.GetComponent<heroControl>().Team && gaList.Contains (other.gameObject)) {
			gaList.Remove (other.gameObject);
		}
	}

	// наносим вред врагам получивщим вред

	[ServerCallback]
	void dawtAttack() {
		foreach (GameObject ga in gaList) {
            if (ga.gameObject.GetComponent<heroControl>().canCont)
            {
                // Heroes whose canCont is false, such as dead ones, take no damage. The caster is
                // recorded as the attacker.
                ga.gameObject.GetComponent<HealthArmor>().DeductHealth(hsb.damage, hsb.owner1, true);
            }
		}
	}


	public void Dest () {
		NetworkServer.Destroy(gameObject);
	}


}
