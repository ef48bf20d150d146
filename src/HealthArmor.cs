/*
 * Tracks a unit's networked health and armor, turns incoming damage into health loss, and drives
 * death, respawn, rewards and the health bars. Damage enters through DeductHealth, which records
 * the attacker and lowers health. The health hook clamps the value, refreshes the bars and, at
 * zero or below, runs the death command. A juggerHealth object is destroyed on death and, when
 * named radTower or direTower, ends the match. A hero is disabled, counts down its respawn and is
 * moved to its start position while enemies nearby get gold and experience. Cmdres brings the hero
 * back with full health and control.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Rand = UnityEngine.Random;

public class HealthArmor : NetworkBehaviour {

	[SyncVar(hook="OnHealthChanged")]public float health;
	[SyncVar(hook="OnMaxHealthChanged")]public float Maxhealth;
	[SyncVar(hook="OnArmorChanged")] public float armor;
	[SyncVar] public float missChance;
	[SyncVar] public float regeHealth;
	/// <summary>
	/// Last recorded damage source. On death it decides who gets the kill message, the gold and the
	/// kill count.
	/// </summary>
	[SyncVar] public GameObject attackHero;
	[SyncVar] public Color color = Color.red;

	Slider healtRoot;
	public Slider healtSlider;
	public Slider healtSliderRoot;
	public Image Fill;

	public returnHeroList heroList;
	public GameObject[] heroDetals;
	public int goldAdd;
	public int xpAdd;

	public bool juggerHealth;
	/// <summary>
	/// Recomputed on each death and then decremented once per second for the respawn countdown.
	/// </summary>
	int respawnSec = 10;
	// menu
	Text healthTxt, manaTxt, armortxt, regetxt;
	public GameObject Blood;

	void Start() {
		// Regeneration starts 5 s after Start and repeats every second. juggerHealth objects never
		// regenerate.
		if (!juggerHealth) InvokeRepeating ("regePerSec", 5, 1);
	}

	/// <summary>
	/// Keeps the hero-list entry returned here so that health and the respawn icon and countdown
	/// can be shown in that panel.
	/// </summary>
	public void Init() {
		Fill.color = GetComponent<heroControl>().color;
		manaHealthStart ();	

		var levelKill = GetComponent<levelKillDead> ();
		GameObject heroLists = GameObject.Find ("heroList");
		heroLiskIcons heroIc = heroLists.GetComponent<heroLiskIcons> ();
		heroList = heroIc.addHero ( GetComponent<heroControl>().Team, GetComponent<heroControl>().icon, levelKill );
	}

	public override void OnStartClient() {		
		manaHealthStart ();
	}

	public override void OnStartLocalPlayer() {
		// Bots skip the HUD lookup, so healtSliderRoot stays null and UpdateHealthBar leaves the
		// HUD untouched for them.
		if (GetComponent<heroControl>().playerName != "RadiantBot" && GetComponent<heroControl>().playerName != "DireBot") {
			healtSliderRoot = GameObject.Find("healthRoot").GetComponent<Slider>();
			healthTxt = GameObject.Find("healthTxt").GetComponent<Text>();
			armortxt = GameObject.Find("armortxt").GetComponent<Text>();
			regetxt = GameObject.Find("regetxt").GetComponent<Text>();
			Image image = GameObject.Find("heroIconImage").GetComponent<Image>();
			image.sprite = GetComponent<heroControl>().icon;
			manaHealthStart ();	
			armortxt.text = armor + "";
		}
	}

	void regePerSec() {
		// Adds regeHealth without passing the maximum. Health 95, max 100 and rege 10 give 100.
		// Anything already above the maximum snaps down to it.
		if (health <= Maxhealth) {
			health = Mathf.Min(health + regeHealth, Maxhealth);
		} else {
			health = Maxhealth;
		}
	}

	// здоровье ---------------------
	public void DeductHealth(int damage, GameObject attacker, bool pure) {
		// An object with creepsControl records even a null attacker, which clears the previous
		// one. Other objects keep their last non-null attacker.
		if (attacker != null || GetComponent<creepsControl>()) {
			attackHero = attacker;
		}
		
		CmdHealthDed(damage, pure);
	}

	void CmdHealthDed(int damage, bool pure) {
		if (pure) {
			health = health - damage;
		} else {
			// Armor scales the damage by 1 - 0.06a/(1+0.06|a|). With armor 5, 100 damage becomes
			// about 76.9. With armor -5 it becomes about 123.
			health = health - damage * (1 - 0.06f * armor / (1 + 0.06f * Mathf.Abs(armor))); // снижает получаемый урон от брони в процентах	
		}
	}

	void OnHealthChanged(float hel) {
		health = hel;
		// The death check comes before the clamp, so any value at or below zero triggers Cmd_dead.
		if (health <= 0) {
			Cmd_dead ();
		}
		if (health >= Maxhealth) {
			health = Maxhealth;
		}
		UpdateHealthBar (health);
	}

	[Server]
	public void CmdMaxHealth(int val) {  // max health increase
		Maxhealth = Maxhealth + val; 
	} 
		
	void OnMaxHealthChanged(float value) {
		Maxhealth = value;
		healtSlider.maxValue = Maxhealth;
	}

	void OnArmorChanged(float value) {
		armor = value;
		if (isLocalPlayer && armortxt) {
			armortxt.text = armor + "";
		}
	}

	// -----------------         Health  regeneration     ---------

	void regeHealthMana() {
		health = health + regeHealth;
	}

	[Command]
	void Cmd_dead() {
		if (juggerHealth) {
			if (gameObject.name == "radTower") NetworkGameManager.sInstance.CmdDireWin();
			if (gameObject.name == "direTower") NetworkGameManager.sInstance.CmdRadWin();
			addKillDead ();
			NetworkServer.Destroy (gameObject);
		} else if (GetComponent<heroControl>() && GetComponent<heroControl>().canCont) {
			// Clearing canCont first means a second death call made while the hero is already dead
			// does nothing.
			GetComponent<heroControl>().canCont = false;
			// Attackers with these creep and tower names get no kill message.
			if (attackHero != null && attackHero.name != "direMeleeIdle(Clone)" && attackHero.name != "direRangeIdle(Clone)" && attackHero.name != "radMeleeIdle(Clone)" && attackHero.name != "radRangeIdle(Clone)" && attackHero.name != "direTower" && attackHero.name != "radTower") {
				attackHero.GetComponent<levelKillDead>().RpckillMessage (GetComponent<heroControl>().playerName, GetComponent<heroControl>().color);
			}
			Rpcdead();
			addKillDead ();
		}
	}

	[ClientRpc]
	void Rpcdead() {
		GetComponent<CapsuleCollider> ().isTrigger = true;
		heroDetals[0].SetActive (false);
		Invoke ("realDead", 1);
		// Respawn time grows with level: a level 3 hero waits 8 seconds.
		respawnSec = 5 + GetComponent<levelKillDead>().Lvl;
		if (GetComponent<heroControl>()) {
			GetComponent<heroControl>().Kill(respawnSec);
			heroList.icon.color = Color.gray;
			InvokeRepeating ("resTimeCounter", 0 ,1);
			attacking attack = GetComponent<attacking> ();
			moveSpeedMovement move = GetComponent<moveSpeedMovement>();
			if (attack != null && move != null) {
				move.stop();
				attack.target = null;
			}
		}
		// The hero is moved back to its start position six times, every 0.1 s from 1.0 s to 1.5 s.
		Invoke("enableRes1", 1.0f);
		Invoke("enableRes1", 1.1f);
		Invoke("enableRes1", 1.2f);
		Invoke("enableRes1", 1.3f);
		Invoke("enableRes1", 1.4f);
		Invoke("enableRes1", 1.5f);
	}

	void enableRes1() {
		transform.position = GetComponent<heroControl> ().startPos.transform.position;
	}

	void addKillDead() {
		if (attackHero != null && attackHero.GetComponent<levelKillDead> ()) {
			levelKillDead level = attackHero.GetComponent<levelKillDead>();
			if (GetComponent<heroControl>()) {
				if (attackHero.GetComponent<heroControl>().Team != GetComponent<heroControl>().Team) {
					// The integer Range excludes its upper bound, so goldAdd 50 pays between 40
					// and 59. Gold goes only to an attacker on the other team.
					level.CmdaddGold (Rand.Range (goldAdd - 10, goldAdd + 10));
				}
			} else if (GetComponent<creepsControl>() && attackHero.GetComponent<heroControl>().Team != GetComponent<creepsControl>().Team) {  
				level.CmdaddGold (Rand.Range (goldAdd - 10, goldAdd + 10));
			}
			if (GetComponent<heroControl>()) level.CmdKill ();
		} 
		// Every hero-tagged object with heroControl within 20 units that is on the other team gets
		// xpAdd, whether or not it landed the kill.
		GameObject[] heroes = GameObject.FindGameObjectsWithTag("hero");
		foreach (GameObject hero in heroes) {
			if(Vector3.Distance(hero.transform.position, transform.position) < 20f && hero.GetComponent<heroControl>())
			{
				if (GetComponent<heroControl>()) {
					if (hero.GetComponent<heroControl>().Team != GetComponent<heroControl>().Team) {
						levelKillDead level = hero.GetComponent<levelKillDead>();
						level.CmdaddXp (xpAdd);
					}
				} else if (GetComponent<creepsControl>() && hero.GetComponent<heroControl>().Team != GetComponent<creepsControl>().Team) {  
					levelKillDead level = hero.GetComponent<levelKillDead>();
					level.CmdaddXp (xpAdd);
				}
			}
		}
		if (GetComponent<levelKillDead>() != null) GetComponent<levelKillDead>().CmdDead ();
	}

	public void enableRes() {
		Cmdres ();
	}

	public void UpdateHealthBar (float health) {
		healtSlider.value = health;
		if (heroList != null) {
			heroList.health.value = healtSlider.value / healtSlider.maxValue;
		}
		if (isLocalPlayer && healtSliderRoot != null) {
			healtSliderRoot.value = healtSlider.value/healtSlider.maxValue;
			// Health is truncated for display, so 57.8 out of 100 shows as "57/100".
			healthTxt.text = "" + (int)health + "/" + Maxhealth;
			// A positive rate gets a plus sign and one decimal, so 2.5 shows "+2.5" and 0 shows
			// "0.0".
			regetxt.text = (regeHealth > 0 ? "+" : "") + string.Format("{0:0.0}",regeHealth);
		}
	}

	void manaHealthStart () {
		healtSlider.maxValue = Maxhealth;
		UpdateHealthBar (health);
	}

	[Command]
	void Cmdres () {
		// Health and canCont are restored on the server here and again on each client in Rpcres.
		health = Maxhealth;
		GetComponent<heroControl>().canCont = true;
		Rpcres ();
	}

	[ClientRpc]
	void Rpcres () {
		health = Maxhealth;
		GetComponent<CapsuleCollider> ().isTrigger = false;
		GetComponent<NavMeshAgent> ().enabled = true;
		deadVisible (true);
		GetComponent<heroControl>().canCont = true;
		CancelInvoke ("resTimeCounter");
		heroList.icon.color = Color.white;
	}

	void realDead() {
		deadVisible(false);
	}

	void deadVisible(bool val) {
		foreach (GameObject heroDetal in heroDetals) {
			heroDetal.SetActive (val);
		}
	}

	void resTimeCounter() {
		respawnSec--;
		// The countdown text is cleared once it reaches zero instead of showing 0.
		heroList.text.text = respawnSec > 0 ? respawnSec + "" : "";
	}


	[Command]
	public void CmdArmor (int val) { // armor increase
		armor = armor + val;
		if (isLocalPlayer && armortxt) {
			armortxt.text = armor + "";
		}
	}

	public void bloodCr() {
		if (Blood) {
			Cmdblood ();
		}
	}

	[Command]
	void Cmdblood() {
		blood ();
		Rpcblood ();
	}

	[ClientRpc]
	void Rpcblood() {
		blood ();
	}

	void blood() { 
		//если герой идет не упал - то делаем
		if (heroDetals[0].activeSelf && PlayerPrefs.GetInt("blood") != 0) { 
			Instantiate (Blood, new Vector3(transform.position.x, 2.85f, transform.position.z), Quaternion.identity); 
		}
	}

	public void attackingStun(float time) {
		if (GetComponent<heroControl>()) {
			GetComponent<heroControl>().stunStart (time);
		}
	}

}
