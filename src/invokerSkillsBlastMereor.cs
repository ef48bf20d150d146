/*
 * Short-lived server-side blast that destroys itself after 0.8 seconds. Each hero that enters its
 * trigger and is not on hsb.owner1's team is stunned for hsb.stunTime and takes hsb.damage once.
 * gaList keeps a hero that leaves and comes back from being hit again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;

public class invokerSkillsBlastMereor : NetworkBehaviour {
	
	public Rigidbody rigid;
	public heroSkillBullet hsb;
	private List<GameObject> gaList = new List<GameObject>();
	public float speed = 20f;
	
	// Use this for initialization
	void Start () {
		Invoke("Dest",0.8f);

		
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
			if (other.gameObject != hsb.owner1 && other.gameObject.GetComponent<heroControl> ().Team != hsb.owner1.GetComponent<heroControl> ().Team && !gaList.Contains(other.gameObject)) {
				gaList.Add(other.gameObject);
				other.gameObject.GetComponent<heroControl> ().stunStart (hsb.stunTime);
				other.gameObject.GetComponent<HealthArmor>().DeductHealth(hsb.damage, hsb.owner1, false);
			}
		}
	}
	
	public void Dest(){
		NetworkServer.Destroy (this.gameObject);
		
	}
}
