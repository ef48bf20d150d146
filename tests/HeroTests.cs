/*
 * Starts a small match through Match.start, changes a hero's stats or position, advances time with
 * Engine.Frame for one 0.02 s step or Scene.Run for a stretch of seconds, and then reads hero
 * components and scene texts. Health, death and respawn, bounty and experience, auto attacks,
 * critical hits, lifesteal, bullets, stun and move speed are checked this way. The expected
 * numbers come from Match.damage with the heroes' armor of 3, so a hit of d removes d times 1
 * minus 0.18/1.18.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests {
	[Fact]
	public void DamageFollowsArmorAndShowsThroughTheHealthHook() {
		heroControl[] heroes = Match.start();
		HealthArmor ha = Match.health(heroes[0]);
		ha.DeductHealth(100, heroes[1].gameObject, false);
		Engine.Frame(0.02f);
		// With armor 3, a 100 hit removes 100 × (1 − 0.18/1.18) ≈ 84.75, so the expected health is
		// about 515.25.
		float expected = 600 - Match.damage(100, 3);
		Assert.Equal(expected, ha.health, 3);
		Assert.Equal(expected, ha.healtSlider.value, 3);
		// The hero list slot shows a fraction of full health, about 515.25/600 ≈ 0.859.
		Assert.Equal(expected / 600, Scene.heroList.heroList[0].health.value, 3);
		// The int cast truncates 515.25, so the label reads "515/600".
		Assert.Equal((int)expected + "/600", GameObject.Find("healthTxt").GetComponent<Text>().text);
		Assert.Equal("+102.0", GameObject.Find("regetxt").GetComponent<Text>().text);
	}

	[Fact]
	public void PureDamageIgnoresArmor() {
		heroControl[] heroes = Match.start();
		HealthArmor ha = Match.health(heroes[0]);
		// Negative armor would raise normal damage to 100 × (1 + 0.6/1.6) = 137.5, so a result of
		// exactly 500 shows that the pure hit skipped armor.
		ha.armor = -10;
		ha.DeductHealth(100, null, true);
		Engine.Frame(0.02f);
		Assert.Equal(500, ha.health, 3);
	}

	[Fact]
	public void RegenerationStartsAtFiveSecondsAndStopsAtMaxhealth() {
		heroControl[] heroes = Match.start();
		Match.place(heroes[1], 0);
		HealthArmor ha = Match.health(heroes[1]);
		ha.health = 595;
		// Nothing is regained up to 4.9 s, 2 points by 5.1 s, and by 8.1 s health rests at the 600
		// cap rather than rising past it.
		Scene.Run(4.9f);
		Assert.Equal(595, ha.health);
		Scene.Run(0.2f);
		Assert.Equal(597, ha.health);
		Scene.Run(3);
		Assert.Equal(600, ha.health);
	}

	/// <summary>
	/// The victim is 5 units from the killer at z 30, and 1000 pure damage is more than its 600
	/// health.
	/// </summary>
	static void kill(heroControl killer, heroControl victim) {
		Match.place(killer, 0);
		Match.place(victim, 5);
		Match.health(victim).DeductHealth(1000, killer.gameObject, true);
		Engine.Frame(0.02f);
	}

	[Fact]
	public void DeadHeroHidesCountsDownAndRespawnsAtItsBase() {
		heroControl[] heroes = Match.start();
		HealthArmor ha = Match.health(heroes[1]);
		kill(heroes[0], heroes[1]);
		Assert.False(heroes[1].canCont);
		// The gold popup shows the victim's name.
		Assert.Equal("DireBot", GameObject.Find("goldAddText(Clone)").GetComponent<Text>().text);
		Assert.False(ha.heroDetals[0].activeSelf);
		// The first Dire hero takes hero list slot 3, because slots 0 to 2 belong to the other
		// team.
		returnHeroList slot = Scene.heroList.heroList[3];
		Assert.Equal(Color.gray, slot.icon.color);
		// At level 1 the respawn takes 5 + 1 = 6 s, so 6 − 1.6 = 4.4 s remain and the countdown
		// shows "4"; the body already waits at the Dire base.
		Scene.Run(1.6f);
		Assert.Equal("4", slot.text.text);
		Assert.Equal(Scene.direBase.transform.position, heroes[1].transform.position);
		// The total is 5.8 s, still short of 6; the next 0.3 s passes it.
		Scene.Run(4.2f);
		Assert.False(heroes[1].canCont);
		Scene.Run(0.3f);
		Assert.True(heroes[1].canCont);
		Assert.Equal(600, ha.health);
		Assert.True(ha.heroDetals[0].activeSelf);
		Assert.Equal(Color.white, slot.icon.color);
		// After respawning the hero takes move orders again.
		heroes[1].moveTo(new Vector3(70, 0, 10));
		Scene.Run(1);
		Assert.Equal(5, heroes[1].transform.position.z, 3);
	}

	[Fact]
	public void RespawnTakesFivePlusLevelSeconds() {
		heroControl[] heroes = Match.start();
		// At level 3 the wait is 8 s: the hero is still down at 7.9 s and back at 8.1 s.
		heroes[1].GetComponent<levelKillDead>().Lvl = 3;
		kill(heroes[0], heroes[1]);
		Scene.Run(7.9f);
		Assert.False(heroes[1].canCont);
		Scene.Run(0.2f);
		Assert.True(heroes[1].canCont);
	}

	[Fact]
	public void BountyPaysTheKillerAndXpRaisesTheLevel() {
		heroControl[] heroes = Match.start("Player", "DireBot", "Ally");
		levelKillDead killer = heroes[0].GetComponent<levelKillDead>(), victim = heroes[1].GetComponent<levelKillDead>();
		heroes[2].GetComponent<levelKillDead>().xp = 50;
		// The ally stands 2 units from the victim, near enough that it too reaches level 2.
		Match.place(heroes[2], 3);
		kill(heroes[0], heroes[1]);
		// The killer's gold is checked against a range, not an exact sum.
		Assert.InRange(killer.gold, 190, 209);
		Assert.Equal(1, killer.kill);
		Assert.Equal(1, victim.dead);
		Assert.Equal(2, killer.Lvl);
		Assert.Equal(0, killer.xp);
		Assert.Equal(2, heroes[2].GetComponent<levelKillDead>().Lvl);
		Assert.Equal(50, heroes[2].GetComponent<levelKillDead>().xp);
		Assert.Equal(0, victim.xp);
	}

	[Fact]
	public void AutoAttackWalksIntoRangeAndShoots() {
		heroControl[] heroes = Match.start();
		Match.place(heroes[0], 0);
		// The heroes start 12 apart, so the attacker must walk in before it shoots.
		Match.place(heroes[1], 12);
		attacking at = heroes[0].GetComponent<attacking>();
		at.setAttackTarget(heroes[1].gameObject);
		Scene.Run(4);
		Assert.InRange(Vector3.Distance(heroes[0].transform.position, heroes[1].transform.position), 4.5f, 5);
		// A hit through armor 3 removes 45 × 0.8475 ≈ 38.14, so health under about 524.7 means at
		// least two hits landed.
		Assert.True(Match.health(heroes[1]).health < 600 - 2 * Match.damage(45, 3) + 1);
		at.CmdDamage(10);
		at.CmdAttSp(150);
		at.CmdCritical(20);
		at.CmdregeChance(5);
		at.CmdStunTime(0.5f);
		Engine.Frame(0.02f);
		// The label shows the 45 base damage plus the 10 added.
		Assert.Equal("55", GameObject.Find("damagetxt").GetComponent<Text>().text);
		Assert.Equal(2.5f, at.attackSpeed);
		Assert.Equal(new[] { 20, 5 }, new[] { at.criticalChance, at.healthRegeChance });
		Assert.Equal(0.5f, at.stunTime);
	}

	// the drop of each of seven shots
	[Fact]
	public void SixthShotIsCriticalAndSeventhStuns() {
		heroControl[] heroes = Match.start();
		Match.place(heroes[0], 0);
		Match.place(heroes[1], 3);
		attacking at = heroes[0].GetComponent<attacking>();
		// A chance above 100 makes the crit happen whenever the attack code lets one happen; here
		// the sixth shot doubles and the seventh does not.
		at.criticalChance = 200;
		at.stunTime = 1;
		HealthArmor target = Match.health(heroes[1]);
		float[] drops = new float[7];
		for (int i = 0; i < 7; i++) {
			float before = target.health;
			at.CmdAttack(heroes[1].gameObject);
			Scene.Run(0.3f);
			drops[i] = before - target.health;
		}
		// Normal shots remove ≈ 38.14 and the doubled one ≈ 76.27; the popup shows the raw 90.
		Assert.Equal(Match.damage(45, 3), drops[4], 3);
		Assert.Equal(Match.damage(90, 3), drops[5], 3);
		Assert.Equal(Match.damage(45, 3), drops[6], 3);
		Assert.Equal("90", GameObject.Find("goldAddText(Clone)").GetComponent<Text>().text);
		Assert.False(heroes[1].GetComponent<attacking>().enabled);
		// A 1 s stun disables the target's attacking script until the time has run out.
		Scene.Run(1);
		Assert.True(heroes[1].GetComponent<attacking>().enabled);
	}

	[Fact]
	public void LifestealHealsTheAttacker() {
		heroControl[] heroes = Match.start();
		Match.place(heroes[0], 0);
		HealthArmor ha = Match.health(heroes[0]);
		ha.health = 300;
		attacking at = heroes[0].GetComponent<attacking>();
		at.healthRegeChance = 40;
		at.CmdAttack(heroes[1].gameObject);
		Engine.Frame(0.02f);
		// The expected value uses integer arithmetic: 45 × 40 / 80 is 1800 / 80, truncated to 22,
		// so health becomes 322.
		Assert.Equal(300 + 45 * 40 / 80, ha.health);
	}

	[Fact]
	public void BulletHitsWithArmorBloodAndStunThenGoesWithItsTarget() {
		heroControl[] heroes = Match.start();
		Match.place(heroes[1], 10);
		PlayerPrefs.SetInt("blood", 1);
		HealthArmor ha = Match.health(heroes[1]);
		ha.Blood = Scene.prefab("blood");
		// The bullet starts 10 units from the target at (10, 0, 30) and hits within 0.6 s.
		heroBullet bullet = Object.Instantiate(Scene.bulletPrefab, new Vector3(0, 0, 30), Quaternion.identity).GetComponent<heroBullet>();
		bullet.owner = heroes[0].gameObject;
		bullet.target = heroes[1].gameObject;
		bullet.damage = 100;
		bullet.stun = 1;
		Scene.Run(0.6f);
		Assert.Equal(600 - Match.damage(100, 3), ha.health, 3);
		Assert.Same(heroes[0].gameObject, ha.attackHero);
		Assert.NotNull(GameObject.Find("blood(Clone)"));
		Assert.False(heroes[1].GetComponent<attacking>().enabled);
		// A hit destroys the bullet, and the stub makes a destroyed object compare equal to null.
		Assert.True(bullet == null);

		// If its target is destroyed first, the bullet removes itself as well.
		GameObject gone = Scene.make("gone", new Vector3(50, 0, 0));
		bullet = Object.Instantiate(Scene.bulletPrefab).GetComponent<heroBullet>();
		bullet.target = gone;
		Object.Destroy(gone);
		Scene.Run(0.1f);
		Assert.True(bullet == null);
	}

	[Fact]
	public void StunStopsMovingAndAttackingForItsTime() {
		heroControl[] heroes = Match.start();
		Match.place(heroes[0], 0);
		// A zero-second stun leaves attacking enabled.
		heroes[0].stunStart(0);
		Assert.True(heroes[0].GetComponent<attacking>().enabled);
		Match.health(heroes[0]).attackingStun(1);
		heroes[0].moveTo(new Vector3(0, 0, 0));
		// During the 1 s stun the hero stays at z 30 and canCont stays true; only attacking and
		// movement stop.
		Scene.Run(0.9f);
		Assert.Equal(30, heroes[0].transform.position.z, 3);
		Assert.False(heroes[0].GetComponent<attacking>().enabled);
		Assert.True(heroes[0].canCont);
		// After 2.0 s in total the hero has walked only the last 1 s, at speed 5, which puts it at
		// z 25.
		Scene.Run(1.1f);
		Assert.True(heroes[0].GetComponent<attacking>().enabled);
		Assert.Equal(25, heroes[0].transform.position.z, 1);
	}

	[Fact]
	public void MoveSpeedItemsAndSlow() {
		heroControl[] heroes = Match.start();
		Match.place(heroes[0], 0);
		moveSpeedMovement ms = heroes[0].GetComponent<moveSpeedMovement>();
		ms.setMoveTarget(Scene.make("flag", new Vector3(0, 0, -30)).transform);
		Scene.Run(1);
		// The base speed of 5 moves the hero from 30 to 25 in 1 s; changeMs(5) doubles this to 10
		// per second, so it reaches 15.
		Assert.Equal(25, heroes[0].transform.position.z, 2);
		ms.changeMs(5);
		Scene.Run(1);
		Assert.Equal(15, heroes[0].transform.position.z, 2);
		ms.slowStart(1);
		Scene.Run(0.5f);
		// While slowed it covers 2.5 units in 0.5 s, half of the 10 per second.
		Assert.Equal(12.5f, heroes[0].transform.position.z, 2);
		ms.stop();
		Scene.Run(1);
		Assert.Equal(12.5f, heroes[0].transform.position.z, 2);
	}
}
