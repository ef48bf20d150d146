/*
 * Keeps one hero's inventory of up to six items and applies their stats to the HealthArmor,
 * moveSpeedMovement and attacking components on the same GameObject, with gold held in
 * levelKillDead. Buying adds an item's passive stats and charges its full price. Selling takes
 * those stats back and refunds half the price, or the full price through popItemFullCost. Clicking
 * an item grants its click stats for a time and stores them in the private totals until a delayed
 * Invoke reverts them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;

public class items : MonoBehaviour {
	
	
	public sellItems _sellItems;
	public List<item> itemList = new List<item>(6);
	public List<Button> sellButtons = new List<Button>();
	private item currentSkillItem;

	/// <summary>
	/// Totals of the active click bonuses; each revert method hands its total back and sets it to
	/// zero.
	/// </summary>
	private int health = 0;
	private int armor = 0;
	private int ms = 0;
	private int damage = 0;
	private int regeHealth = 0;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public bool pushItem(item single){
		// A count above 5 means six items are already held, so a seventh is refused.
		if (itemList.Count > 5) {
			return false;
		}
		levelKillDead levelKD =  this.GetComponent<levelKillDead> ();
		int Gold = levelKD.gold;
		if (single.Cost <= Gold) {
			
			itemPutPop(true, single);
			itemList.Add(single);
			// Gold is taken through CmdGold with a negative amount, while the sell methods add to
			// gold directly.
			this.GetComponent<levelKillDead>().CmdGold(-1*single.Cost);
			return true;

		}
		return false;
	}
	public void popItemFullCost(item single){
		itemPutPop (false, single);
		levelKillDead lk = this.GetComponent<levelKillDead> ();
		lk.gold = lk.gold + single.Cost;
		itemList.Remove (single);

	}
	public void popItem(){
		itemPutPop (false, itemList[itemList.Count-1]);
		levelKillDead lk =  this.GetComponent<levelKillDead> ();
		// Integer halving: an item that costs 125 refunds 62. The list must not be empty.
		lk.gold =  (lk.gold + itemList [itemList.Count - 1].Cost/2);
		itemList.RemoveAt (itemList.Count-1);
		
		
	}
	public void popItem(item single){
		itemPutPop (false, single);
		levelKillDead lk =  this.GetComponent<levelKillDead> ();
		lk.gold =  (lk.gold + single.Cost/2);
		itemList.Remove (single);
		
		
	}
	public void popItemIndex(int i){
		item temp = itemList [i];
		itemPutPop (false, temp);
		levelKillDead lk =  this.GetComponent<levelKillDead> ();
		lk.gold =  (lk.gold + temp.Cost/2);
		itemList.Remove (temp);
		
		
	}

	public void clickItem(int t){
		// Only items that have a skill and are destroyed on click are sold from here, at half
		// price.
		if (itemList [t] != null && itemList [t].skillAvialable && itemList [t].clickDestroy) {
						popItem (itemList [t]);

				}
	}
	
	private void itemPutPop(bool pushPop,item single){
		// plus is 1 on a purchase and -1 on a sale, so the same item sends equal and opposite
		// amounts; for health 200, a sale sends -200.
		int plus = pushPop ? 1 : -1;
		
		HealthArmor heAr = this.GetComponent<HealthArmor> ();
		// Stats marked as click-only are skipped here, because itemClicked grants them for a
		// limited time.
		if(!single.healthCLick){
			heAr.CmdMaxHealth(plus*single.health);
			}
		if(!single.armorClick){
			heAr.CmdArmor(plus*single.armor);
			}
		if(!single.regeClickAble){
			heAr.regeHealth = heAr.regeHealth + plus*single.regeHealth;
			}
		
		moveSpeedMovement msm = this.GetComponent<moveSpeedMovement> ();
		if(!single.mSClick){
			msm.changeMs(plus*single.moveSp);
		}
		attacking atck = this.GetComponent<attacking> ();
		if(!single.damageClick){
			atck.CmdDamage(plus*single.damage);
		}
		// Attack speed, critical, life steal and stun time have no click flag, so they are applied
		// on every purchase and sale.
		atck.CmdAttSp(plus*single.attSpeed);
		atck.CmdCritical(plus*single.criticalDamage);
		atck.CmdregeChance(plus*single.lifeSteal);
		atck.CmdStunTime(plus*single.stunTime);
		
		
	}

	public void itemClicked(item single){
		if(single.skillAvialable){
			if(single.itemName == "portal"){
				this.GetComponent<heroControl>().portal = true;
			}
			if(single.itemName == "blink"){
				this.GetComponent<heroControl>().blink = true;
			}

		}
			if(single.healthCLick){
				HealthArmor heAr = this.GetComponent<HealthArmor> ();
				heAr.Maxhealth = heAr.Maxhealth + single.health;
				heAr.health = heAr.health + single.health;
				// A new use adds to the stored amount and restarts the timer, whose revert takes
				// back all of it.
				health = health + single.health;
				CancelInvoke("healthClick");
				Invoke("healthClick",single.healthSec);
		}
			if(single.damageClick){
				attacking atck = this.GetComponent<attacking> ();
				atck.damage = atck.damage + single.damage;
				damage = damage + single.damage;
				CancelInvoke("damageClick");
				Invoke("damageClick",single.damageSecond);
		}
		if(single.regeClickAble){
			HealthArmor heAr = this.GetComponent<HealthArmor> ();
			heAr.regeHealth = heAr.regeHealth + single.regeHealth;
			regeHealth = regeHealth + single.regeHealth;
			CancelInvoke("regeHealthClick");
			Invoke("regeHealthClick",single.regeSecHealt);
		}
		
		if(single.mSClick){
			moveSpeedMovement msm = this.GetComponent<moveSpeedMovement> ();
			msm.changeMs(single.moveSp);
			ms = ms + single.moveSp;
			CancelInvoke("msClick");
			Invoke("msClick",single.msSec);
		}
		if(single.armorClick){
			HealthArmor heAr = this.GetComponent<HealthArmor> ();
			heAr.armor = heAr.armor + single.armor;
			armor = armor + single.armor;
			CancelInvoke("armorClick");
			Invoke("armorClick",single.armorSec);
		}
		// Items destroyed on click leave the list through removeItem, which refreshes the shop
		// buttons but refunds no gold.
		if(single.clickDestroy){
			removeItem(single);
		}
		// Remembered so that usedItem can remove it later if the item is used up.
		currentSkillItem = single;
		Debug.Log("daragaw");
		
	}
	/// <summary>
	/// Each revert removes the whole stored total. After two uses of a +10 damage item, damage
	/// drops by 20 when the later timer ends.
	/// </summary>
	private void damageClick(){
		attacking atck = this.GetComponent<attacking> ();
		atck.damage = atck.damage - damage;
		damage = 0;

	}
	private void healthClick(){
		HealthArmor heAr = this.GetComponent<HealthArmor> ();
		heAr.Maxhealth = heAr.Maxhealth - health;
		heAr.health = heAr.health - health;
		health = 0;

	}
	private void regeHealthClick(){
		HealthArmor heAr = this.GetComponent<HealthArmor> ();
		heAr.regeHealth = heAr.regeHealth - regeHealth;
		regeHealth = 0;


	}
	private void armorClick(){
		HealthArmor heAr = this.GetComponent<HealthArmor> ();
		heAr.armor = heAr.armor - armor;
		armor = 0;


	}
	private void msClick(){
		moveSpeedMovement msm = this.GetComponent<moveSpeedMovement> ();
		msm.moveSpeed = msm.moveSpeed - ms;
		ms = 0;

	}
	public void usedItem(){
		if(currentSkillItem != null && currentSkillItem.useToDest){
			removeItem(currentSkillItem);
			currentSkillItem = null;
		}
	}
	
	
	private void removeItem(item i){
		itemList.Remove (i);
		_sellItems.updateBtns (itemList);
		_sellItems.updateSkillAv ();

	}
	
}
