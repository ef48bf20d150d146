/*
 * Every frame on the server, moves this object toward skb.owner1 at 4 units per second while it is
 * more than 5 units away.
 */
using UnityEngine;
using UnityEngine.Networking;

public class juggerHealthSkill : NetworkBehaviour {
	
	public heroSkillBullet skb;
	// Use this for initialization
	void Start () {
		if(isServer){
		daga();
		}
	}
	
	[ServerCallback]
	void daga(){
		if(!NetworkServer.active){
			return;
		}
		
		if (Vector3.Distance (this.transform.position, skb.owner1.transform.position) > 5) {
			this.transform.position = Vector3.MoveTowards(this.transform.position, skb.owner1.transform.position, 4f*Time.deltaTime);
		}
	}
	void Update () {
		daga();
	}
	

}
