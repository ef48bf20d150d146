/*
 * Runs a unit's auto-attack: Update turns toward the target, walks into range through
 * moveSpeedMovement, then steps the Animator's attack states and fires one shot per attack cycle.
 * CmdAttack builds the bullet on the server, adds periodic critical and stun bonuses and sends
 * critical numbers to the owner through RpcCri. Damage changes come back through the OnDamage
 * hook.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class attacking : NetworkBehaviour {
	[SyncVar (hook="OnDamage")]public int damage;//攻击力
	public int attackRange;//攻击范围
	[SyncVar]public int healthRegeChance;//攻击恢复
	public int stunChance;//晕眩机率
	[SyncVar]public int criticalChance;//攻击暴击机率
	/// <summary>
	/// Counted up only in CmdAttack, so they track shots made on the server.
	/// </summary>
	public int criCounter=0;//用来计算要不要爆击
	public int stuncounter=0;//用来计算要不要晕眩
	private int criticalPer=6;//多少次
	private int stunPer=7; //多少次
	public GameObject attackBullet;//击飞出去的子弹
	[SyncVar]public float attackSpeed; //攻击速度
	[SyncVar]public float stunTime;//晕眩时间
	public float lastAttackTime;//最近攻击时间间隔
	[SyncVar]public GameObject target;//目标者
	/// <summary>
	/// Set while the Animator is in layer.attack and cleared after firing, so each pass from attack
	/// into attack1 fires one shot.
	/// </summary>
	private bool attackBool;
	public Transform fireStartTrans;
	public Text damagetxt;

	void Start(){
		if (isLocalPlayer) {
			damagetxt = GameObject.Find ("damagetxt").GetComponent<Text> ();
			damagetxt.text=damage+"";
		}	}
	void Update(){
	
		if(target!=null&&target!=gameObject){
			// Targets with heroControl are skipped unless juggerHealth or canCont is set; targets
			// without heroControl are always engaged.
			if(target.GetComponent<heroControl>()==null||target.GetComponent<HealthArmor>().juggerHealth||target.GetComponent<heroControl>().canCont){
			setTurn();
			// Being inside an attack state keeps the swing going even if the target has stepped
			// out of attackRange.
			if(Vector3.Distance(target.transform.position,transform.position)<attackRange||(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash	==Animator.StringToHash("layer.attack")||GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash	==Animator.StringToHash("layer.attack1"))){
				GetComponent<Animator>().SetFloat("attackSpeed",attackSpeed);
				if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash	==Animator.StringToHash("layer.attack1")&&attackBool){
					attack(target);
					attackFalser();
					attackBool=false;
				}
				else if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash	==Animator.StringToHash("layer.attack")){
					attackBool=true;
				}
				else{
				GetComponent<Animator>().SetBool("Attack",true);
				}
				// Hold position while attacking; the else branch below resumes the chase.
				moveSpeedMovement mm=GetComponent<moveSpeedMovement>();
				mm.stop();
			}
			else{
				moveSpeedMovement mm=GetComponent<moveSpeedMovement>();
				mm.setMoveTarget(target.transform);
				GetComponent<Animator>().SetBool("Attack",false);

			}
			}
			else{
				GetComponent<Animator>().SetBool("Attack",false);
			}
		}
		else{
			GetComponent<Animator>().SetBool("Attack",false);
		}
	}

	[Command]
	public void CmdAttack(GameObject target){
			GameObject bullet=Instantiate(attackBullet,fireStartTrans.position,fireStartTrans.rotation);
			heroBullet hb=bullet.GetComponent<heroBullet>();
			hb.owner=gameObject;
			hb.target=target;
			criCounter++;//爆击时间点加1
		stuncounter++;//晕眩时间点加1
			int a;
		if(criticalChance!=0 &&criCounter%criticalPer==0){//如果玩家有不为零的暴击机率，并且现在到了爆击时间点
				// Integer arithmetic: damage 50 with criticalChance 150 gives 50*150/100 = 75 on
				// every sixth shot.
				hb.damage=(damage*criticalChance/100);//那子弹的伤害等于角色的伤害乘以角色的爆击除以100
				a=(damage*criticalChance/100);//a等于角色的伤害乘以角色的爆击除以100（用来给RpcCri（）发送信息）
				RpcCri(a);//给RpcCri函数值=角色的伤害乘以角色的爆击除以100

		}
		else{
			hb.damage=damage;//否则打击就是角色伤害
			a = damage;//a（用来给RpcCri（）发送信息）就等于角色的伤害
		}
		// Stun is attached to every seventh shot, for example shots 7, 14 and 21.
		if(stunTime>0 && stuncounter%stunPer==0){//如果晕眩时间大于0，并且到了晕眩时间点
			hb.stun=stunTime;//那子弹的晕眩时间就是角色的晕眩时间
		}
		// Passes the negated shot damage scaled by healthRegeChance/80, e.g. a = 40 and
		// healthRegeChance = 20 give -1*40*20/80 = -10; healthRegeChance 0 gives 0.
		GetComponent<HealthArmor>().DeductHealth (-1*a * healthRegeChance/80, null,true);//玩家血量更新
		NetworkServer.Spawn (bullet);//发送子弹网络
	}
	[ClientRpc]
	void RpcCri(int val){
		// Every client runs the RPC; only the owning player shows the red number 8 units above the
		// unit.
		if (isLocalPlayer) {//如果是本地玩家
			GameObject critText = Instantiate (GetComponent<levelKillDead>().goldAddText, new Vector3 (transform.position.x, transform.position.y + 8, transform.position.z),Quaternion.identity);//实例化出一个暴击数字
			critText.GetComponent<goldAddTextUp> ().setText (val+"", Color.red);//并且设置文字和颜色
			Debug.Log ("asdasdadasdasdasdasdasdasdasdsadasd");//调试
		}
	}

	void setTurn(){//转向函数
		if(target!=null){
			Quaternion targetRotation=Quaternion.LookRotation(target.transform.position-transform.position);
			// Keeps only the yaw so the unit turns without tilting; the Slerp factor deltaTime*10
			// turns part of the way each frame.
			targetRotation=Quaternion.Euler(0f,targetRotation.eulerAngles.y,0f);
		transform.rotation=Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime*10);
		}
	}
	public void attackFalser(){
		GetComponent<Animator>().SetBool("Attack",false);
	}
	[Command]
	public void CmdDamage(int val){
		damage = damage + val;
	}
	/// <summary>
	/// With a hook on a SyncVar the client value is not written automatically, so the hook assigns
	/// damage itself.
	/// </summary>
	void OnDamage(int val){
		damage = val;
		if (isLocalPlayer) {
			damagetxt.text=damage+"";
		}
	}
	[Command]
	public void CmdAttSp(int val){//增加攻击速度
		// Each point adds val/150, e.g. 30 raises attackSpeed by 0.2.
		attackSpeed=attackSpeed+val/150f;
	}
	[Command]
	public void CmdCritical(int chance){//增加爆击率
		criticalChance=criticalChance+chance;
	}
	[Command]
	public void CmdregeChance(int val){//增加攻击回血率
		healthRegeChance=healthRegeChance+val;
	}
	[Command]
	public void CmdStunTime(float val){//增加晕眩时间
		stunTime=stunTime+val;
	}
	public void attack(GameObject target){//攻击函数
		CmdAttack(target);//调用CmdAttack
	}
	public void setAttackTarget(GameObject target){//设置目标函数
		// Null and the current target are ignored, so this never clears the target.
		if(target!=null&&target!=this.target)
			this.target=target;
	}
}
