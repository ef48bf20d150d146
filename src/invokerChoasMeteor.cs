/*
 * Server-side damage zone that destroys itself after three seconds. Heroes that enter its trigger
 * are added to gaList if they are not hsb.owner1 and not on the owner's team, and they are removed
 * when they leave. Starting at once and then every half second, dawtAttack hits each listed hero
 * whose heroControl.canCont is true for half of hsb.damage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;

public class invokerChoasMeteor : NetworkBehaviour {
	
	public Rigidbody rigid;
	public heroSkillBullet hsb;
	private List<GameObject> gaList = new List<GameObject>();
	public float speed = 20f;
	
	// Use this for initialization
	void Start () {
		Invoke("Dest",3);

		InvokeRepeating ("dawtAttack", 0f, 0.5f);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	
	[ServerCallback]
	void OnTriggerEnter(Collider other) {
		
		if (!NetworkServer.active) {
			return;
		}
		if (other.gameObject.tag == "hero" && other.gameObject.GetComponent<heroControl> ()) {
						// The Contains check keeps a hero from being listed twice, so it takes one
						// hit per tick.
						if (other.gameObject != hsb.owner1 && other.gameObject.GetComponent<heroControl> ().Team != hsb.owner1.GetComponent<heroControl> ().Team && !gaList.Contains(other.gameObject)) {
						gaList.Add(other.gameObject);
						}
				}
	}

	[ServerCallback]
	void OnTriggerExit(Collider other) {
		
		if (!NetworkServer.active) {
			return;
		}
		if (other.gameObject.tag == "hero" && other.gameObject.GetComponent<heroControl> ()) {
			if (other.gameObject != hsb.owner1 && other.gameObject.GetComponent<heroControl> ().Team != hsb.owner1.GetComponent<heroControl> ().Team && gaList.Contains(other.gameObject)) {
				gaList.Remove(other.gameObject);
			}
		}
	}

	[ServerCallback]
	void dawtAttack(){
		if (!NetworkServer.active) {
			return;
		}
		foreach (var item in gaList) {
			if(item.gameObject.GetComponent<heroControl>().canCont){
				// Integer division: a damage of 15 deals 7 per tick.
				item.gameObject.GetComponent<HealthArmor>().DeductHealth(hsb.damage/2, hsb.owner1, false);
			}
		}
	}

	public void Dest(){
		NetworkServer.Destroy (this.gameObject);
	
	}
}
