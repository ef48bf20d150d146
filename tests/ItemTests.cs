/*
 * Buys, sells and uses shop items through a hero's items bag, then checks gold, the bag's list and
 * the stats these actions add to or take back from the hero's attacking, health, level and
 * movement scripts. Shop cards are plain objects built by card, whose children give the icon, cost
 * and info widgets in that order. The start helper plays one frame after the match begins and then
 * sets the gold, so all purchases spend from that amount.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests {
	heroControl hero;
	items bag;
	levelKillDead level;
	HealthArmor ha;
	attacking at;

	void start(int gold) {
		hero = Match.start()[0];
		Match.place(hero, 0);
		Engine.Frame(0.02f);
		bag = hero.GetComponent<items>();
		level = hero.GetComponent<levelKillDead>();
		level.gold = gold;
		ha = Match.health(hero);
		at = hero.GetComponent<attacking>();
	}

	// a shop card: its icon, cost and info as children
	static item card(string name, int cost) {
		// The order of the children matters: GetChild reads the icon at 0, the cost at 1 and the
		// info at 2.
		item single = Scene.make<item>(name);
		single.Cost = cost;
		Scene.make<Image>("icon", single.transform).sprite = new Sprite();
		Scene.make<Text>("cost", single.transform);
		Scene.make<Text>("info", single.transform);
		return single;
	}

	[Fact]
	public void BuyingAppliesTheStatsAndSpendsTheCost() {
		start(1000);
		item sword = card("sword", 400);
		sword.damage = 20;
		sword.health = 100;
		sword.moveSp = 3;
		sword.lifeSteal = 10;
		Assert.True(bag.pushItem(sword));
		Engine.Frame(0.02f);
		// Gold goes 1000 − 400 = 600; damage 45 + 20 = 65, Maxhealth 600 + 100 = 700, move speed 5
		// + 3 = 8, and lifesteal goes to healthRegeChance.
		Assert.Equal(600, level.gold);
		Assert.Equal(65, at.damage);
		Assert.Equal(700, ha.Maxhealth);
		Assert.Equal(8, hero.GetComponent<moveSpeedMovement>().moveSpeed);
		Assert.Equal(10, at.healthRegeChance);
	}

	[Fact]
	public void AtMostSixItemsAndOnlyWithEnoughGold() {
		start(100);
		// A cost of 101 is more than the 100 gold and is refused; a cost of exactly 100 is allowed
		// and leaves 0.
		Assert.False(bag.pushItem(card("big", 101)));
		Assert.True(bag.pushItem(card("exact", 100)));
		level.gold = 1000;
		for (int i = 0; i < 5; i++) Assert.True(bag.pushItem(card("cheap", 10)));
		// Six items fill the bag, so the seventh is refused and nothing is charged: 1000 − 5 × 10
		// = 950.
		Assert.False(bag.pushItem(card("seventh", 10)));
		Assert.Equal(6, bag.itemList.Count);
		Assert.Equal(950, level.gold);
	}

	[Fact]
	public void SellingRefundsHalfOrAllAndRemovesTheStats() {
		start(2000);
		item[] held = new item[5];
		for (int i = 0; i < 5; i++) {
			held[i] = card("armor" + i, 125);
			held[i].armor = 2;
			bag.pushItem(held[i]);
		}
		level.gold = 0;
		bag.popItem();
		// A plain sale refunds half of 125, truncated to 62.
		Assert.Equal(62, level.gold);
		bag.popItem(held[0]);
		bag.popItemIndex(0);
		// Three half-price sales give 3 × 62 = 186; a full-cost sale then adds 125, for 311.
		Assert.Equal(186, level.gold);
		bag.popItemFullCost(held[2]);
		Assert.Equal(311, level.gold);
		// One card is left, so armor is the base 3 plus that card's 2.
		Assert.Equal(5, ha.armor);
		held[3].skillAvialable = true;
		// Clicking an item that has a skill keeps it and refunds nothing; once clickDestroy is
		// set, the click sells it for 62, for 373 in total.
		bag.clickItem(0);
		Assert.Equal(311, level.gold);
		held[3].clickDestroy = true;
		bag.clickItem(0);
		Assert.Equal(373, level.gold);
		Assert.Empty(bag.itemList);
	}

	[Fact]
	public void UsedBonusesEndAfterTheirSeconds() {
		start(1000);
		item potion = card("potion", 0);
		potion.healthCLick = true;
		potion.health = 100;
		potion.healthSec = 1;
		potion.damageClick = true;
		potion.damage = 30;
		potion.damageSecond = 1;
		potion.regeClickAble = true;
		potion.regeHealth = 10;
		potion.regeSecHealt = 1;
		potion.mSClick = true;
		potion.moveSp = 4;
		potion.msSec = 1;
		potion.armorClick = true;
		potion.armor = 5;
		potion.armorSec = 1;
		bag.pushItem(potion);
		Assert.Equal(600, ha.Maxhealth);
		bag.itemClicked(potion);
		Engine.Frame(0.02f);
		// The boosts add up as 600+100, 45+30, 2+10, 5+4 and 3+5, and each lasts 1 s.
		Assert.Equal(new float[] { 700, 75, 12, 9, 8 }, new float[] { ha.Maxhealth, at.damage, ha.regeHealth, hero.GetComponent<moveSpeedMovement>().moveSpeed, ha.armor });
		Scene.Run(1);
		Assert.Equal(new float[] { 600, 45, 2, 5, 3 }, new float[] { ha.Maxhealth, at.damage, ha.regeHealth, hero.GetComponent<moveSpeedMovement>().moveSpeed, ha.armor });
		// used again before the first use is over: none of it stays
		bag.itemClicked(potion);
		Scene.Run(0.5f);
		// The second use comes 0.5 s after the first, so by 1.6 s both have run out.
		bag.itemClicked(potion);
		Scene.Run(1.1f);
		Assert.Equal(new float[] { 600, 45, 2, 5, 3 }, new float[] { ha.Maxhealth, at.damage, ha.regeHealth, hero.GetComponent<moveSpeedMovement>().moveSpeed, ha.armor });
	}

	[Fact]
	public void PortalJumpsOnTheNextMoveAndIsDropped() {
		start(1000);
		item portal = card("portal", 100);
		portal.itemName = "portal";
		portal.skillAvialable = true;
		portal.useToDest = true;
		item potion = card("potion", 50);
		potion.clickDestroy = true;
		item ring = card("ring", 50);
		bag.pushItem(portal);
		bag.pushItem(potion);
		bag.pushItem(ring);
		bag.itemClicked(potion);
		// A clickDestroy item leaves the bag when clicked, and the items after it move up one
		// place.
		Assert.Equal(new[] { portal, ring }, bag.itemList);
		Assert.False(Scene.itemButtons[2].gameObject.activeSelf);
		Assert.Same(ring.icon, Scene.itemButtons[1].GetComponent<Image>().sprite);
		// Only the portal has a skill, so only its button can be pressed.
		Assert.True(Scene.itemButtons[0].interactable);
		Assert.False(Scene.itemButtons[1].interactable);
		bag.itemClicked(portal);
		hero.moveTo(new Vector3(40, 0, 0));
		// The move after the portal click jumps straight to the point and spends the portal.
		Assert.Equal(new Vector3(40, 0, 0), hero.transform.position);
		Assert.Equal(new[] { ring }, bag.itemList);
		hero.moveTo(new Vector3(40, 0, 10));
		Engine.Frame(0.02f);
		// Without the portal the hero walks again: one 0.02 s frame at speed 5 moves it 0.1.
		Assert.Equal(0.1f, hero.transform.position.z, 3);
	}

	[Fact]
	public void ShopCardShowsItsIconCostAndPositiveStats() {
		start(0);
		item boots = card("boots", 450);
		boots.moveSp = 50;
		boots.armor = -1;
		boots.attSpeed = 10;
		item part = card("part", 100);
		boots.SubItems = new[] { part };
		Engine.Frame(0.02f);
		Assert.Same(boots.transform.GetChild(0).GetComponent<Image>().sprite, boots.icon);
		Assert.Equal("450", boots.transform.GetChild(1).GetComponent<Text>().text);
		// Only positive stats are listed, so the −1 armor is left out.
		Assert.Equal("MS: 50\nAttack SP: 10\n", boots.transform.GetChild(2).GetComponent<Text>().text);
		// After one frame the part lists the items it is built into.
		Assert.Equal(new[] { boots }, part.tolgoiItem);
	}
}
