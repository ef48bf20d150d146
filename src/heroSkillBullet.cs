using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Skill projectile or area spell. Movement and damage run only on the server, and clients see only
/// synced state.
/// </summary>
public class heroSkillBullet :  NetworkBehaviour {

	[SyncVar] public GameObject owner1;
	//nxatak
	[SyncVar] public GameObject target;
	//the particle to be spawned when the bullet explodes

	public GameObject particle;
	public int range;
	//der hasnum e sksum push anel
	public int rangeOirtoh;
	//stun
	public float stunTime;
	public float slow;
	//der raspy damage anelu hamar
	public float decHealth;
	//der time decrease 
	public float decHeTime;
	public int damage;

	//masva te che
	public bool allType = false;
	//vordvac cux kgna te che
	public bool teamMate;
	[SyncVar] public int dawtCount = 0;
	//orinak fireball e te che
	public bool dawtBool;
	//karutyun uni
	public bool daga;
	public bool sven;


	public float speed = 1f;
	// Use this for initialization
	void Start () {
		// A repeating area spell ticks only if dawtCount is already positive when Start runs.
		if (dawtBool && dawtCount > 0) {
			dawtalt();
		} 
	
	}
	
	// Update is called once per frame
	[ServerCallback]
	void Update () {

		if(!NetworkServer.active){
			return;
		}

		//move the bullet towards the target
		float wSpeed = speed * Time.deltaTime;

		// Homing hit. The flags are cleared after the hit so this branch cannot deal damage again
		// on later frames.
		if (daga) {
						if (target != null) {
								Vector3 targetPosition = target.transform.position;
								transform.position = Vector3.MoveTowards (transform.position, targetPosition, wSpeed);
								if (Vector3.Distance (targetPosition, transform.position) < rangeOirtoh) {
										if (!allType) {
												takeDamage ();
										} else {
												allAttack ();
										}
										Debug.Log("sddddd");
										daga = false;
										allType = false;
								}
						} else {
								DestroyThis ();
						}

		} else if (allType && !dawtBool) {
						allAttack ();
						DestroyThis ();
		} else if(!dawtBool){
			if(target != null){
				Vector3 targetPosition = target.transform.position;
				transform.position = Vector3.MoveTowards(transform.position, targetPosition, wSpeed);
				// This hit test uses range with <=, while the homing hit above uses rangeOirtoh
				// with <.
				if(Vector3.Distance(targetPosition, transform.position) <= range){
					takeDamage();
				}
			}else{
				DestroyThis();
			}
		}
	}
	
	
	[ServerCallback]
	void takeDamage(){

		if(!NetworkServer.active){
			return;
		}
		if(target != null){
			// The target must have HealthArmor; only a hero is stunned. The stun is always applied,
			// even when stunTime is zero, and the slow only when it is positive.
			target.GetComponent<HealthArmor>().DeductHealth(damage, owner1,false);
			target.GetComponent<HealthArmor>().attackingStun(stunTime);
			if(slow>0){
				target.GetComponent<moveSpeedMovement>().slowStart(slow);
			}
		}
		DestroyThis();
	}
	[ServerCallback]
	void takeSkillDamage(GameObject tar){

		if(!NetworkServer.active){
			return;
		}
		if(tar != null){
			tar.GetComponent<HealthArmor>().DeductHealth(damage, owner1,false);
			tar.GetComponent<heroControl>().stunStart(stunTime);

		}
	}

	/// <summary>
	/// The first tick fires at once and then every 0.5 s. With dawtCount 4, ticks land at 0, 0.5,
	/// 1.0 and 1.5 s, and the last one destroys the object.
	/// </summary>
	public void dawtalt(){
		InvokeRepeating ("dawt", 0, 0.5f);
	}

	[ServerCallback]
	void dawt(){
		if(!NetworkServer.active){
			return;
		}
		allAttack ();
		dawtCount = dawtCount - 1;
		if (dawtCount <= 0) {
			DestroyThis ();
		}
	}

	/// <summary>
	/// The particle is spawned before the destroy so it appears where the bullet was.
	/// </summary>
	private void DestroyThis(){
		if (particle != null) {
						CmdcrePar();

		}
		NetworkServer.Destroy (this.gameObject);
	}

	[Server]
	void CmdcrePar(){
		GameObject pa = Instantiate(particle, this.transform.position, Quaternion.identity);
		NetworkServer.Spawn (pa);
	}

	[ServerCallback]
	void allAttack(){
		if(!NetworkServer.active){
			return;
		}

		// Range is measured from the owner, not from the bullet. With teamMate set, allies
		// including the owner are hit, otherwise only enemies. sven skips the range check.
		GameObject[] targets = GameObject.FindGameObjectsWithTag("hero");
		foreach(GameObject tar in targets){
			if(teamMate || tar != owner1){
				if(tar.GetComponent<heroControl>()){
					if(sven){
						if(teamMate){
							if(tar.GetComponent<heroControl>().Team == owner1.GetComponent<heroControl>().Team){
								takeSkillDamage(tar);
							}
						}else{
							if(tar.GetComponent<heroControl>().Team != owner1.GetComponent<heroControl>().Team){
								takeSkillDamage(tar);
							}
						}
					}else{
						if(Vector3.Distance(tar.transform.position,owner1.transform.position) < range){
							
							
							if(teamMate){
								if(tar.GetComponent<heroControl>().Team == owner1.GetComponent<heroControl>().Team){
									takeSkillDamage(tar);
								}
							}else{
								if(tar.GetComponent<heroControl>().Team != owner1.GetComponent<heroControl>().Team){
									takeSkillDamage(tar);
								}
							}
						}
					
					}
				}
			}
		}
		// Repeating spells are removed by dawt once their count runs out.
		if (!dawtBool) {
			DestroyThis();
		}

	
	}
}
