/*
 * Holds one shop item's stats and builds its UI from them. Start needs at least three children:
 * child 0 with an Image whose sprite becomes icon, child 1 with a Text for Cost, and child 2 with
 * a Text listing each positive stat on its own line. Start also adds this item to the tolgoiItem
 * list of each of its SubItems, so each sub-item lists every item that names it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;

public class item : MonoBehaviour {

	public string itemName;
	public bool damageClick;
	public int damage;
	public int damageSecond;
	public bool healthCLick;
	public int health;
	public int healthSec;

	public bool armorClick;
	public int armor;
	public int armorSec;

	public bool mSClick;
	public int moveSp;
	public int msSec;

	public int lifeSteal;
	public int attSpeed;
	public int criticalDamage;
	public float stunTime;

	public bool regeClickAble;
	public int regeHealth;
	public int regeSecHealt;

	public bool skillAvialable;
	public bool clickDestroy;
	public bool useToDest;
	
	public GameObject skill;
	
	public Sprite icon;
	
	public int Cost;

	public bool sub;

	public bool tolgoiBool;

	public item[] SubItems;
	public List<item> tolgoiItem = new List<item>();
	
	
	
	
	// Use this for initialization
	void Start () {
		icon = transform.GetChild(0).GetComponent<Image>().sprite;
		foreach (var item in SubItems) {
			item.tolgoiItem.Add(this);
		}
		Text cost = transform.GetChild(1).GetComponent<Text>();
		if(cost != null){
			cost.text = Cost + "";
		}

		Text info = transform.GetChild(2).GetComponent<Text>();

		// The order is fixed: damage, movement speed, life steal, regen, health, attack speed,
		// armor, critical. For damage 10 and armor 3 the text is "Damage: 10\nArmor: 3\n".
		string texty = string.Empty;

		if(damage >0){
			texty += "Damage: "+damage;
			texty += "\n";
		}
		if(moveSp > 0){
			texty += "MS: "+moveSp;
			texty += "\n";
		}
		if(lifeSteal > 0){
			texty += "LifeSteal: "+lifeSteal;
			texty += "\n";
		}
		if(regeHealth > 0){
			texty += "RegeHP: "+regeHealth;
			texty += "\n";
		}
		if(health > 0){
			texty += "HP: "+health;
			texty += "\n";
		}
		if(attSpeed > 0){
			texty += "Attack SP: "+attSpeed;
			texty += "\n";
		}
		if(armor > 0){
			texty += "Armor: "+armor;
			texty += "\n";
		}
		if(criticalDamage > 0){
			texty += "Critical: "+criticalDamage;
			texty += "\n";
		}
		info.text = texty;
	}

	// Update is called once per frame
	void Update () {

	}


	/// <summary>
	/// Only when there is no selected object, target or follow target does it reach clickRege.
	/// </summary>
	public void skillEnter(GameObject owner,GameObject selectedObj, Transform target,Transform followTarget){
		if(selectedObj != null){
			

		}else if(target!=null || followTarget != null){


		}else{
			clickRege();
		}

	}

	private void clickRege(){
		if(regeClickAble){
			



		}
	}
}
