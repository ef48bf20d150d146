/*
 * Steers a lane unit on the server: it walks toward its current waypoint, keeps a list of enemy
 * heroes, creeps and towers inside its trigger, and hands the chosen one to attacking.
 * OnTriggerEnter and OnTriggerExit maintain that list, selectHero picks from it, and Update drops
 * a target beyond cancelRange and returns to the waypoint. The Tower flag marks a tower target so
 * heroes and creeps can take over from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class creepsControl : NetworkBehaviour {
	public attacking attack;
	public moveSpeedMovement ms;
	public int Team;
	[SyncVar]public GameObject target;
	public Transform ochihTargets;
	public bool Tower;
	/// <summary>
	/// Enemies currently inside the trigger; destroyed entries compare equal to null and are
	/// skipped by selectHero.
	/// </summary>
	public List<GameObject> enteredHeros=new List<GameObject>();
	public int cancelRange = 15;
	public GameObject miniMap;
	// Use this for initialization
	void Start () {
		goTo (ochihTargets);
		// The marker is parented to the unit so it follows it.
		GameObject mini=Instantiate(miniMap,transform.position,Quaternion.identity);
		mini.name="mini";
		mini.transform.parent=gameObject.transform;
	}
	
	// Update is called once per frame
	[ServerCallback]
	void Update () {
		if(target!=null&&target!=gameObject){//如果目标既不是空的，也不是自己
			// A hero target that is neither juggerHealth nor canCont passes neither branch, so the
			// target is kept but nothing is done this frame.
			if(target.GetComponent<heroControl>()==null||target.GetComponent<HealthArmor>().juggerHealth|| target.GetComponent<heroControl>().canCont){//如果目标没有heroControl，或者目标处于juggerHealth状态，或者目标的canCont为true
			// Out of reach: look for a nearer enemy; selectHero may pick the same one again.
			if(Vector3.Distance(transform.position,target.transform.position)>attack.attackRange){//如果小兵到目标的距离大于自己的攻击范围
				selectHero();
			}
			// The attacking component is cleared too, otherwise it would keep chasing the old
			// target.
			if(Vector3.Distance(transform.position,target.transform.position)>=cancelRange){//如果小兵到目标的距离大于等于cancelRange
				target=null;
				attack.target=null;
				goTo(ochihTargets);//小兵就移动到当前路点

			}
		}
		}
		else{
			target=null;
			goTo(ochihTargets);//小兵就移动到当前路点
			selectHero();	
		}

	}
	void goTo(Transform targe){
		ms.setMoveTarget(targe);
	}
	public void nextFlag(Transform flag){
		ochihTargets=flag;
		goTo (ochihTargets);
	}
	void AttackTO(GameObject obj){
		attack.setAttackTarget(obj);
	}
	[ServerCallback]
	void OnTriggerEnter(Collider other){//有碰撞器进入这个collider的时候
		if(other.tag=="hero" && other.gameObject!=gameObject){
			if(other.gameObject.GetComponent<heroControl>()){//如果碰到的目标有heroControl这个脚本
				if(other.gameObject.GetComponent<heroControl>().Team!=Team){//如果队伍不是自己就。
					enteredHeros.Add(other.gameObject);
					// Heroes and creeps replace a tower target, while a tower below is taken only
					// when there is no target.
					if(target==null||Tower){//没有目标 或者 攻击TOwer
						Tower=false;
						target=other.gameObject;
						AttackTO(target);//就攻击那个目标
					}
				}
			}
			else if(other.gameObject.GetComponent<creepsControl>()){//如果碰到的目标有creepsControl这个脚本
				if(other.gameObject.GetComponent<creepsControl>().Team!=Team){	//如果队伍不是自己就。
					enteredHeros.Add(other.gameObject);
					if(target==null||Tower){//没有目标 或者 攻击TOwer
						Tower=false;
						target=other.gameObject;
					AttackTO(target);//就攻击那个目标
					}

				}
			}
			else if(other.gameObject.GetComponent<TowerAttack>()){//如果碰到的目标有TowerAttack这个脚本
				if(other.gameObject.GetComponent<TowerAttack>().Team!=Team){	//如果队伍不是自己就。
					enteredHeros.Add(other.gameObject);
					if(target==null){//如果没有目标者
						Tower=true;
						target=other.gameObject;
						AttackTO(target);//就攻击那个目标
					}
					
				}
			}
		}
	}
	void OnTriggerStay(Collider other){//物体停留在碰撞器内的时候

	}
	[ServerCallback]
	void OnTriggerExit(Collider other){
		if(other.tag=="hero"&&other.gameObject!=gameObject){//如果碰到的目标不是自己
			if(other.gameObject.GetComponent<heroControl>()){//如果碰到的目标有heroControl这个脚本
				if(other.gameObject.GetComponent<heroControl>().Team!=Team){//如果队伍不是自己
						enteredHeros.Remove(other.gameObject);
				}
			}
			else if(other.gameObject.GetComponent<creepsControl>()){//如果碰到的目标有creepsControl这个脚本
				if(other.gameObject.GetComponent<creepsControl>().Team!=Team){	//如果队伍不是自己
						enteredHeros.Remove(other.gameObject);	
				}
			}
			else if(other.gameObject.GetComponent<TowerAttack>()){//如果碰到的目标有TowerAttack这个脚本
				if(other.gameObject.GetComponent<TowerAttack>().Team!=Team){//如果队伍不是自己
						enteredHeros.Remove(other.gameObject);	
				}
			}
			// The list has already been updated above, so the reselection draws only on enemies
			// still inside.
			if(other.gameObject==target){//如果离开的碰撞器的目标者是自己的目标者
				selectHero();//就选择一个敌人
			}
				
		}
	}
	[ServerCallback]
	public void selectHero(){//选择一个敌人
		// Enemies 100 or more away are never picked by the distance branch, and if nothing
		// qualifies the old target stays.
		float dis=100;//给距离一个100的初值
		GameObject Dhero=null;//给目标者空值
		foreach(GameObject hero in enteredHeros){//每一个最近遭遇的目标者
			if(hero != null){//如果目标不为空
				// While Tower is set, each entry is taken regardless of distance until a non-tower
				// clears the flag. E.g. Tower true and [tower, hero at 50, creep at 30]: tower
				// taken, hero taken (Tower false, dis 50), then the creep at 30 wins.
				if(Tower){//如果是TOwer
					dis=Vector3.Distance(transform.position,hero.transform.position);//那么距离等于自己到目标的距离
					Dhero=hero;//那么现在的目标就是这个
					if(hero.GetComponent<TowerAttack>()){//如果这个目标有TOwerAttack这个脚本
						Tower=true;//就可以攻击TOwer
					}
					else Tower=false;
				}
				else if(Vector3.Distance(transform.position,hero.transform.position)<dis){//如果不是TOWer并且自己到目标的距离小于当前最近距离
					if(Tower && Dhero!=null)continue;//有可能跳过
						dis=Vector3.Distance(transform.position,hero.transform.position);//那么距离等于自己到目标的距离
					Dhero=hero;//那么现在的目标就是这个
					if(hero.GetComponent<TowerAttack>()){//如果这个目标有TOwerAttack这个脚本
						Tower=true;//就可以攻击TOwer
					}
					else Tower=false;
				}
			
			} 

		}
		if(Dhero!=null){//如果这时候存在一个目标
			target=Dhero;
			AttackTO(target);//就攻击这个目标
		} 
	}
}
