/*
 * Checks whole-match behaviour through the lobby helpers: how lobby players become heroes, the
 * banners and scores when a tower falls, the victory buttons, how creeps walk lanes and pick
 * targets, the hero list panel, swapping heroes and two small lobby scripts. Each case builds its
 * scene, changes a few objects by hand and advances time with Engine.Frame or Scene.Run before it
 * reads the result. Creeps move 5 units per second, which the lane positions below rely on.
 */
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class MatchTests {
	[Fact]
	public void LobbyPlayersBecomeHeroesWithTheirNameColourAndTeam() {
		heroControl[] heroes = Match.start();
		Assert.Equal(new[] { "Player", "DireBot" }, System.Array.ConvertAll(heroes, h => h.playerName));
		// Player and DireBot join teams 1 and 2; DireBot is red and starts at the Dire base.
		Assert.Equal(new[] { 1, 2 }, System.Array.ConvertAll(heroes, h => h.Team));
		Assert.Equal(Color.red, heroes[1].color);
		// Only the hero on connection 0 is the local player.
		Assert.True(heroes[0].isLocalPlayer);
		Assert.False(heroes[1].isLocalPlayer);
		Assert.Equal(Scene.direBase.transform.position, heroes[1].transform.position);
	}

	[Fact]
	public void FallenTowerShowsTheWinnersBannerAndCountsTheScoreUpToFifty() {
		heroControl[] heroes = Match.start();
		heroes[0].GetComponent<levelKillDead>().kill = 70;
		Scene.direTower.GetComponent<HealthArmor>().DeductHealth(5000, heroes[0].gameObject, true);
		Scene.Run(0.1f);
		// The Dire tower is destroyed, so it compares equal to null, and the Radiant banner is
		// shown.
		Assert.True(Scene.direTower == null);
		Assert.True(Scene.victory.radWIn.activeSelf);
		Assert.False(Scene.victory.direWIn.activeSelf);
		Scene.Run(3);
		// After 3 s the score counts up to 50 and stops there, even though the kill count is 70.
		Assert.Equal("score 50/50", Scene.victory.scoreTxt.text);
		Assert.Equal(1, Scene.victory.fade.image.color.a);

		// When the other tower falls, the banner changes to the Dire side.
		Scene.radTower.GetComponent<HealthArmor>().DeductHealth(5000, null, true);
		Scene.Run(0.1f);
		Assert.True(Scene.victory.direWIn.activeSelf);
		Assert.False(Scene.victory.radWIn.activeSelf);
	}

	[Fact]
	public void VictoryButtonsSubmitAndGoBackToTheLobby() {
		heroControl[] heroes = Match.start();
		heroes[0].GetComponent<levelKillDead>().kill = 3;
		NetworkGameManager.sInstance.CmdRadWin();
		Scene.Run(2);
		Assert.True(Scene.victory.ti.obj.activeSelf);
		Scene.victory.exitAndSubmit();
		// Submitting sends the kill count of 3 to the faceBook stub and stops the host.
		Assert.Equal(3, Scene.victory.fb.lastScore);
		Assert.False(NetworkServer.active);
		// Going back runs in steps: at 1.1 s the game-over panel is hidden and the analysis panel
		// is shown, then 1 s later that panel is hidden and the fade is clear.
		Scene.Run(1.1f);
		Assert.False(Scene.victory.gameob.gameObject.activeSelf);
		Assert.True(Scene.victory.analyse.gameObject.activeSelf);
		Scene.Run(1);
		Assert.False(Scene.victory.analyse.gameObject.activeSelf);
		Assert.Equal(0, Scene.victory.fade.image.color.a);
	}

	[Fact]
	public void CreepWalksItsLaneWithAMinimapMarker() {
		Match.start();
		GameObject flag = Scene.make("flag", new Vector3(0, 0, -40));
		GameObject c = Scene.spawnCreep(Scene.radMelee, new Vector3(0, 0, -20), flag);
		Scene.Run(1);
		// The creep walks from z −20 towards the flag at −40 and covers 5 units in 1 s.
		Assert.Equal(-25, c.transform.position.z, 2);
		// The minimap marker is the creep's fifth child.
		Assert.Equal("mini", c.transform.GetChild(4).gameObject.name);
		c.GetComponent<creepsControl>().nextFlag(Scene.make("flag2", new Vector3(0, 0, 0)).transform);
		Scene.Run(1);
		// After nextFlag the creep turns back towards z 0; its marker keeps the creep's own
		// position.
		Assert.Equal(-20, c.transform.position.z, 2);
		Assert.Equal(c.transform.position, c.transform.GetChild(4).position);
	}

	// a Dire creep that stands and does nothing
	static GameObject dummy(Vector3 position) {
		// The tower only serves as the flag argument; with both scripts turned off, the creep
		// never moves or attacks.
		GameObject d = Scene.spawnCreep(Scene.direMelee, position, Scene.radTower);
		d.GetComponent<creepsControl>().enabled = false;
		d.GetComponent<attacking>().enabled = false;
		return d;
	}

	[Fact]
	public void CreepAttacksTheNearestEnemyAndDropsOneBeyondCancelRange() {
		heroControl dire = Match.start()[1];
		GameObject lane = Scene.make("lane", new Vector3(0, 0, -40));
		creepsControl c = Scene.spawnCreep(Scene.radMelee, lane.transform.position, lane).GetComponent<creepsControl>();
		GameObject far = dummy(new Vector3(0, 0, -30));
		Engine.Frame(0.02f);
		// At first the only enemy is 10 units away, and the creep takes it.
		Assert.Same(far, c.target);
		GameObject near = dummy(new Vector3(4, 0, -40));
		Scene.Run(0.1f);
		// A dummy 4 units away replaces the farther target, for both the creep and its attack.
		Assert.Same(near, c.target);
		Assert.Same(near, c.attack.target);
		Object.Destroy(far);
		Scene.Run(3);
		// Over 3 s of hits the near dummy falls below half of 300, whatever the exact damage.
		Assert.True(near.GetComponent<HealthArmor>().health < 300);

		near.transform.position = new Vector3(20, 0, -40);
		// At 20 units the target is dropped, and within 2 s the creep is back on its lane flag.
		Scene.Run(0.1f);
		Assert.Null(c.target);
		Scene.Run(2);
		Assert.Equal(lane.transform.position, c.transform.position);

		// an enemy hero that walks in and out again is dropped for good
		Match.place(dire, 3, -40);
		Scene.Run(0.5f);
		// The hero 3 units away becomes the target; moved 20 away, it is dropped.
		Assert.Same(dire.gameObject, c.target);
		Match.place(dire, 0, -20);
		Scene.Run(0.5f);
		Assert.Null(c.target);
		Engine.Frame(0.02f);
		Assert.Null(c.target);
	}

	[Fact]
	public void HeroListGivesSlotsByTeamCountsKillsAndHidesTheOtherTeam() {
		heroControl[] heroes = Match.start("Player", "DireBot", "Ally", "Dire2");
		heroLiskIcons list = Scene.heroList;
		// Team 1 heroes take slots 0 and 1, and team 2 heroes take slots 3 and 4.
		Assert.Same(list.heroList[0], Match.health(heroes[0]).heroList);
		Assert.Same(list.heroList[3], Match.health(heroes[1]).heroList);
		Assert.Same(list.heroList[1], Match.health(heroes[2]).heroList);
		Assert.Same(list.heroList[4], Match.health(heroes[3]).heroList);
		Assert.Same(heroes[0].icon, list.icons[0].sprite);
		heroes[0].GetComponent<levelKillDead>().kill = 2;
		heroes[2].GetComponent<levelKillDead>().kill = 1;
		heroes[3].GetComponent<levelKillDead>().kill = 4;
		Engine.Frame(0.02f);
		// killDire shows 3, the team 1 kills 2 + 1; killRadiant shows 4, the one team 2 hero's
		// kills.
		Assert.Equal("3", list.killDire.text);
		Assert.Equal("4", list.killRadiant.text);
		// radTeam keeps slots 0 to 2 visible and hides 3 to 5; DireTeam hides slot 0.
		list.radTeam();
		Assert.True(list.health[2].gameObject.activeSelf);
		Assert.False(list.health[3].gameObject.activeSelf);
		Assert.False(list.mana[5].gameObject.activeSelf);
		list.DireTeam();
		Assert.False(list.health[0].gameObject.activeSelf);
	}

	[Fact]
	public void HeroChangeReplacesThePlayersHeroOnItsConnection() {
		heroControl[] heroes = Match.start();
		change ch = Scene.make<change>("heroSelect");
		ch.hero = Scene.heroPrefab;
		ch.click(heroes[0].gameObject);
		Engine.Frame(0.02f);
		// After the frame the old hero is destroyed and compares equal to null.
		Assert.True(heroes[0] == null);
		GameObject[] all = GameObject.FindGameObjectsWithTag("hero");
		// The newest hero-tagged object is taken to be the replacement; it goes to connection 0,
		// so it is the local player.
		heroControl now = all[all.Length - 1].GetComponent<heroControl>();
		Assert.True(now.isLocalPlayer);
		Assert.Equal(0, now.GetComponent<NetworkIdentity>().connectionToClient.connectionId);
	}

	[Fact]
	public void LobbyButtonLabelReadsStartOrReady() {
		// Only the engine is cleared and no scene is built; the label needs nothing more.
		Engine.Clear();
		changeTxt label = Scene.make<changeTxt>("label");
		label.tex = Scene.make<Text>("labelText");
		label.startBtn();
		Assert.Equal("start", label.tex.text);
		label.readyBtn();
		Assert.Equal("ready", label.tex.text);
	}

	[Fact]
	public void DelayedToggleShowsItselfThenSetsItsObject() {
		Scene.Build();
		timeEnable te = Scene.make<timeEnable>("panel");
		// The panel starts hidden, and startTimer shows it again at once.
		te.gameObject.SetActive(false);
		te.obj = Scene.make("other", new Vector3());
		te.time = 0.5f;
		te.startTimer();
		Assert.True(te.gameObject.activeSelf);
		Scene.Run(0.4f);
		// The object starts active like every new object; it is still active at 0.4 s and inactive
		// by 0.6 s, after the 0.5 s delay.
		Assert.True(te.obj.activeSelf);
		Scene.Run(0.2f);
		Assert.False(te.obj.activeSelf);
	}
}
