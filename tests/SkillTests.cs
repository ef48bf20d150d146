/*
 * Tests heroSkillBullet and the scripts layered on it by building the player's first skill in
 * code, casting it and advancing the scene. Each test first calls start to line up three heroes.
 * It then calls skill to make the prefab and sets fields on the returned component, or adds a
 * skill script that points back at it. It casts slot 0, runs the scene for a set time, and reads
 * health, the attacking component or the NavMeshAgent. A null from cast means the spawned copy is
 * gone.
 */
using UnityEngine;
using Xunit;

public class SkillTests {
	/// <summary>
	/// These are filled by start, which every test calls first; the order follows the names passed
	/// to Match.start.
	/// </summary>
	heroControl player, dire, ally;
	HealthArmor direHealth;

	// the player in the middle, the Dire bot 3 units away, an ally 3 units to the other side
	void start() {
		heroControl[] heroes = Match.start("Player", "DireBot", "Ally");
		player = heroes[0];
		dire = heroes[1];
		ally = heroes[2];
		Match.place(player, 0);
		Match.place(dire, 3);
		Match.place(ally, -3);
		direHealth = Match.health(dire);
	}

	// the player's first skill: a heroSkillBullet with a trigger of that radius; with its own script
	// the skill's heroSkillBullet is a repeating one with no ticks, that neither flies nor hits
	heroSkillBullet skill(float radius, int damage, bool ownScript = true) {
		GameObject prefab = Scene.prefab("skill");
		heroSkillBullet hsb = prefab.AddComponent<heroSkillBullet>();
		hsb.damage = damage;
		hsb.dawtBool = ownScript;
		SphereCollider area = prefab.AddComponent<SphereCollider>();
		area.isTrigger = true;
		area.radius = radius;
		// The prefab is the only entry in the skill list, so cast(0, ...) spawns it. Fields set
		// later on the returned component change the prefab, so they apply to every cast made
		// after them.
		player.skills = new[] { prefab };
		return hsb;
	}

	static GameObject cast() {
		// Unity names an instantiated copy after its prefab with "(Clone)", so this finds the live
		// cast or returns null once it is destroyed.
		return GameObject.Find("skill(Clone)");
	}

	[Fact]
	public void CastPutsTheSkillOutWithItsOwnerAndTarget() {
		start();
		skill(1, 0);
		// The point and target passed here are read back from the spawned copy.
		player.cast(0, new Vector3(5, 0, 5), dire.gameObject);
		heroSkillBullet hsb = cast().GetComponent<heroSkillBullet>();
		Assert.Same(player.gameObject, hsb.owner1);
		Assert.Same(dire.gameObject, hsb.target);
		Assert.Equal(new Vector3(5, 0, 5), hsb.transform.position);
	}

	[Fact]
	public void HomingHitDamagesStunsAndSlows() {
		start();
		heroSkillBullet hsb = skill(1, 100, false);
		hsb.daga = true;
		hsb.rangeOirtoh = 1;
		hsb.speed = 20;
		hsb.stunTime = 1;
		hsb.slow = 2;
		hsb.particle = Scene.prefab("particle");
		player.cast(0, player.transform.position, dire.gameObject);
		Scene.Run(0.3f);
		// At speed 20 the bullet covers the 3 units to the Dire bot well within 0.3 s, so this
		// checks exactly one hit.
		Assert.Equal(600 - Match.damage(100, 3), direHealth.health, 3);
		// A disabled attacking component is how these tests see a stun.
		Assert.False(dire.GetComponent<attacking>().enabled);
		Scene.Run(1);
		Assert.Equal(2.5f, dire.GetComponent<NavMeshAgent>().speed);
		// The bullet removes itself after the hit and leaves a copy of its particle prefab behind.
		Assert.Null(cast());
		Assert.NotNull(GameObject.Find("particle(Clone)"));
		// a creep is hit once too
		GameObject creep = Scene.spawnCreep(Scene.direMelee, new Vector3(6, 0, 30), Scene.direBase);
		player.cast(0, player.transform.position, creep);
		Scene.Run(0.5f);
		Assert.Equal(200, creep.GetComponent<HealthArmor>().health);
	}

	[Fact]
	public void AreaHitsEnemiesOrWithTeamMateAlliesWithinRangeOfTheOwner() {
		start();
		heroSkillBullet hsb = skill(1, 100, false);
		hsb.allType = true;
		hsb.range = 5;
		player.cast(0, new Vector3(), null);
		Scene.Run(0.1f);
		// With allType and range 5 but no teamMate, only the enemy 3 units away is hit; the ally
		// and the owner keep 600.
		Assert.Equal(600 - Match.damage(100, 3), direHealth.health, 3);
		Assert.Equal(600, Match.health(ally).health);
		Assert.Equal(600, Match.health(player).health);

		hsb.teamMate = true;
		player.cast(0, new Vector3(), null);
		Scene.Run(0.1f);
		// With teamMate set, the next cast hits the ally and the owner itself, while the Dire bot
		// stays at its earlier single hit.
		Assert.Equal(600 - Match.damage(100, 3), Match.health(ally).health, 3);
		Assert.Equal(600 - Match.damage(100, 3), Match.health(player).health, 3);
		Assert.Equal(600 - Match.damage(100, 3), direHealth.health, 3);

		// At 50 units the Dire bot is beyond range 5 of the owner, so the next cast leaves it
		// alone.
		Match.place(dire, 50);
		player.cast(0, new Vector3(), null);
		Scene.Run(0.1f);
		Assert.Equal(600 - Match.damage(100, 3), direHealth.health, 3);
		hsb.teamMate = false;
		hsb.sven = true;
		player.cast(0, new Vector3(), null);
		Scene.Run(0.1f);
		// With sven set, the bot 50 units away is hit anyway, which brings it to two hits in
		// total.
		Assert.Equal(600 - 2 * Match.damage(100, 3), direHealth.health, 3);
	}

	[Fact]
	public void RepeatingAreaTicksDawtCountTimes() {
		start();
		heroSkillBullet hsb = skill(1, 100);
		hsb.dawtCount = 3;
		hsb.range = 5;
		player.cast(0, new Vector3(), null);
		Scene.Run(2);
		// dawtCount 3 gives three ticks within 2 s before the skill removes itself.
		Assert.Equal(600 - 3 * Match.damage(100, 3), direHealth.health, 2);
		Assert.Null(cast());
	}

	[Fact]
	public void SunStrikeDealsPureDamageAtTwoSecondsAndGoesAtThree() {
		start();
		// The script goes on the prefab together with the prefab's own heroSkillBullet, so each
		// spawned copy carries both.
		skill(2, 100).gameObject.AddComponent<InvokerSunStrike>().hsb = player.skills[0].GetComponent<heroSkillBullet>();
		player.cast(0, dire.transform.position, null);
		Scene.Run(1.9f);
		Assert.Equal(600, direHealth.health);
		Scene.Run(0.2f);
		// Between 1.9 s and 2.1 s health drops by a flat 100. The caster, 3 units from a strike of
		// radius 2, is not hit.
		Assert.Equal(500, direHealth.health);
		Assert.Equal(600, Match.health(player).health);
		Scene.Run(1);
		Assert.Null(cast());
	}

	[Fact]
	public void ChaosMeteorDealsHalfTheDamageEveryHalfSecond() {
		start();
		skill(2, 100).gameObject.AddComponent<invokerChoasMeteor>().hsb = player.skills[0].GetComponent<heroSkillBullet>();
		player.cast(0, dire.transform.position, null);
		Scene.Run(1.1f);
		// Three ticks of 50 land within the first 1.1 s.
		Assert.Equal(600 - 3 * Match.damage(50, 3), direHealth.health, 2);
		Scene.Run(2);
		Assert.Null(cast());
	}

	[Fact]
	public void BlastStunsAndDamagesEachEnemyOnce() {
		start();
		heroSkillBullet hsb = skill(2, 100);
		hsb.stunTime = 1;
		hsb.gameObject.AddComponent<invokerSkillsBlastMereor>().hsb = hsb;
		player.cast(0, dire.transform.position, null);
		Scene.Run(0.1f);
		Match.place(dire, 20);
		Scene.Run(0.1f);
		// Leaving the trigger and coming back does not earn the Dire bot a second hit.
		Match.place(dire, 3);
		Scene.Run(0.1f);
		Assert.Equal(600 - Match.damage(100, 3), direHealth.health, 3);
		Assert.False(dire.GetComponent<attacking>().enabled);
		Scene.Run(0.6f);
		Assert.Null(cast());
	}

	[Fact]
	public void HealingWardFollowsItsOwnerWhileFarther() {
		start();
		skill(1, 0).gameObject.AddComponent<juggerHealthSkill>().skb = player.skills[0].GetComponent<heroSkillBullet>();
		player.cast(0, new Vector3(10, 0, 30), null);
		Scene.Run(1);
		GameObject ward = cast();
		// Cast 10 and 30 away, the ward closes to about 6 units in 1 s and then stops between 4.9
		// and 5.
		Assert.InRange(Vector3.Distance(ward.transform.position, player.transform.position), 5.8f, 6.1f);
		Scene.Run(2);
		Assert.InRange(Vector3.Distance(ward.transform.position, player.transform.position), 4.9f, 5);
	}

	[Fact]
	public void StunFieldStunsOnceAndDealsAFifthEveryHalfSecond() {
		start();
		heroSkillBullet hsb = skill(2, 100);
		hsb.stunTime = 0.3f;
		hsb.gameObject.AddComponent<tiny1>().hsb = hsb;
		player.cast(0, dire.transform.position, null);
		Scene.Run(0.2f);
		Assert.False(dire.GetComponent<attacking>().enabled);
		Scene.Run(0.9f);
		// The 0.3 s stun has worn off by 1.1 s, while three ticks of 20 have landed.
		Assert.True(dire.GetComponent<attacking>().enabled);
		Assert.Equal(600 - 3 * Match.damage(20, 3), direHealth.health, 2);
		Scene.Run(1);
		Assert.Null(cast());
	}

	[Fact]
	public void DrainHomesThenHitsEverySecondFiveTimes() {
		start();
		heroSkillBullet hsb = skill(0.1f, 100);
		viperSixSkill viper = hsb.gameObject.AddComponent<viperSixSkill>();
		viper.skillBullet = hsb;
		viper.disable = Scene.make("homing", new Vector3(), hsb.transform);
		player.cast(0, player.transform.position, dire.gameObject);
		Scene.Run(0.5f);
		Assert.Equal(600 - Match.damage(100, 3), direHealth.health, 3);
		Scene.Run(4.2f);
		// One hit lands on arrival within 0.5 s, and five in total by 4.7 s; then the skill is
		// gone.
		Assert.Equal(600 - 5 * Match.damage(100, 3), direHealth.health, 2);
		Assert.Null(cast());
	}

	[Fact]
	public void FountainHealsAlliesAndHurtsEnemiesUntilTheyLeave() {
		start();
		HealthArmor playerHealth = Match.health(player);
		dire.transform.position = Scene.radBase.transform.position;
		player.transform.position = Scene.radBase.transform.position;
		Engine.Frame(0.02f);
		Assert.Equal(102, playerHealth.regeHealth);
		Assert.Equal(-98, direHealth.regeHealth);
		Match.place(dire, 3);
		Engine.Frame(0.02f);
		// Off the base the Dire bot regenerates 2, so -98 on the base is a change of 100.
		Assert.Equal(2, direHealth.regeHealth);
	}
}
