// The engine's part: builds in code the scene that the game's scripts expect, as the engine would load it.
using System.Linq;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Static holder of the built scene. Build fills these fields, and Program and spawnCreep read the
/// prefabs, towers and UI from them between frames.
/// </summary>
public static class Scene {
	/// <summary>
	/// These are inactive prefab objects made in Build. spawnCreep clones the creep prefabs, and
	/// the lobby clones heroPrefab at StartMatch.
	/// </summary>
	public static GameObject heroPrefab, bulletPrefab, textPrefab, miniMapPrefab, radMelee, radRange, direMelee, direRange;
	public static GameObject radTower, direTower, radBase, direBase;
	public static heroLiskIcons heroList;
	public static victoryScript victory;
	public static LobbyManager lobby;
	/// <summary>
	/// heroPrefab's sellItems holds this array. Clones copy it with the same Button objects,
	/// because the buttons lie outside the hero's hierarchy.
	/// </summary>
	public static Button[] itemButtons = new Button[6];

	/// <summary>
	/// The position is set after the parent, so it is a world position even under a parent.
	/// </summary>
	public static GameObject make(string name, Vector3 position, Transform parent = null) {
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.position = position;
		return obj;
	}

	/// <summary>
	/// Only the component is returned; Build reaches its object through gameObject, as for the item
	/// buttons and hero slots.
	/// </summary>
	public static T make<T>(string name, Transform parent = null) where T : Component, new() {
		return make(name, new Vector3(), parent).AddComponent<T>();
	}

	// prefabs are kept as inactive objects
	public static GameObject prefab(string name) {
		GameObject obj = new GameObject(name);
		// While inactive, the engine runs no Start or Update on it and leaves its colliders out of
		// trigger checks; only active clones take part.
		obj.SetActive(false);
		return obj;
	}

	// a unit that can be hit: health, its bar and its body
	static HealthArmor unit(GameObject obj, int health, int armor, bool juggerHealth) {
		// Every unit gets this tag, including towers and creeps, so a search for "hero" tagged
		// objects finds them all and callers filter by component.
		obj.tag = "hero";
		HealthArmor ha = obj.AddComponent<HealthArmor>();
		// Health starts full, for example 300 of 300 for a creep.
		ha.health = ha.Maxhealth = health;
		ha.armor = armor;
		ha.juggerHealth = juggerHealth;
		// The bar, fill and body are children, so a clone copies them along and its HealthArmor
		// points at its own children.
		ha.healtSlider = make<Slider>("bar", obj.transform);
		ha.Fill = make<Image>("fill", obj.transform);
		ha.heroDetals = new GameObject[] { make("body", obj.transform.position, obj.transform) };
		return ha;
	}

	/// <summary>
	/// Every attacker also moves at speed 5 on a NavMeshAgent and gets an Animator. Shots start one
	/// unit above the object.
	/// </summary>
	static attacking attacker(GameObject obj, int damage, int range, float speed) {
		attacking at = obj.AddComponent<attacking>();
		at.damage = damage;
		at.attackRange = range;
		at.attackSpeed = speed;
		at.attackBullet = bulletPrefab;
		at.fireStartTrans = make("fireStart", obj.transform.position + new Vector3(0, 1, 0), obj.transform).transform;
		obj.AddComponent<moveSpeedMovement>().moveSpeed = 5;
		obj.AddComponent<NavMeshAgent>();
		obj.AddComponent<Animator>();
		return at;
	}

	static GameObject creep(string name, int team) {
		GameObject c = prefab(name);
		HealthArmor ha = unit(c, 300, 0, true);
		ha.goldAdd = 40;
		ha.xpAdd = 50;
		creepsControl cc = c.AddComponent<creepsControl>();
		cc.Team = team;
		// A name containing "Range" (case-sensitive) gives 14 damage at range 6, any other gives
		// 18 at range 2. So radRangeIdle gets 14/6 and direMeleeIdle gets 18/2.
		cc.attack = attacker(c, name.Contains("Range") ? 14 : 18, name.Contains("Range") ? 6 : 2, 1);
		cc.ms = c.GetComponent<moveSpeedMovement>();
		cc.miniMap = miniMapPrefab;
		// The creep's only collider is this trigger sphere. Against a tower's radius-2 collider it
		// fires OnTriggerEnter once the centres are under 7 + 2 = 9 apart.
		SphereCollider sight = c.AddComponent<SphereCollider>();
		sight.isTrigger = true;
		sight.radius = 7;
		return c;
	}

	/// <summary>
	/// A tower has 1500 health and 2 armour. Its radius-2 collider is no trigger, so it meets only
	/// trigger colliders such as creep sight or a base well.
	/// </summary>
	static GameObject tower(string name, int team, float x) {
		GameObject t = make(name, new Vector3(x, 0, 0));
		unit(t, 1500, 2, true);
		t.AddComponent<TowerAttack>().Team = team;
		t.AddComponent<SphereCollider>().radius = 2;
		return t;
	}

	static GameObject teamBase(string startName, int team, float x) {
		GameObject b = make(team == 1 ? "radBase" : "direBase", new Vector3(x, 0, 0));
		// heroControl.Start finds its spawn point by the name radStartPos or direStartPos, so
		// startName must be one of these.
		make(startName, b.transform.position, b.transform);
		b.AddComponent<wellHealthRege>().team = team;
		SphereCollider well = b.AddComponent<SphereCollider>();
		well.isTrigger = true;
		// The well is a trigger sphere of radius 6 at the base, at x = -70 or 70.
		well.radius = 6;
		return b;
	}

	/// <summary>
	/// The order matters. Clear wipes the last scene first; bulletPrefab and miniMapPrefab must
	/// exist before attacker and creep copy them; the lobby starts last with the finished
	/// heroPrefab.
	/// </summary>
	public static void Build() {
		Engine.Clear();
		// These HUD objects are only created and named here; no field keeps them.
		make<Slider>("healthRoot");
		foreach (string name in new[] { "healthTxt", "armortxt", "regetxt", "damagetxt" }) make<Text>(name);
		make<Image>("heroIconImage");
		for (int i = 0; i < 6; i++) {
			itemButtons[i] = make<Button>("itemButton" + i);
			itemButtons[i].gameObject.AddComponent<Image>();
		}

		heroList = make<heroLiskIcons>("heroList");
		heroList.heroList = new returnHeroList[6];
		heroList.health = new Slider[6];
		heroList.mana = new Slider[6];
		heroList.icons = new Image[6];
		heroList.text = new Text[6];
		for (int i = 0; i < 6; i++) {
			// The chained assignments put the same component in both the slot and heroList's
			// arrays, so either side sees the same widgets.
			returnHeroList slot = heroList.heroList[i] = make<returnHeroList>("slot" + i, heroList.transform);
			slot.icon = heroList.icons[i] = slot.gameObject.AddComponent<Image>();
			slot.health = heroList.health[i] = make<Slider>("health", slot.transform);
			heroList.mana[i] = make<Slider>("mana", slot.transform);
			slot.text = heroList.text[i] = make<Text>("respawn", slot.transform);
		}
		heroList.killDire = make<Text>("killDire", heroList.transform);
		heroList.killRadiant = make<Text>("killRadiant", heroList.transform);

		victory = make<victoryScript>("victory");
		victory.gameob = make<setAct>("gameUI");
		victory.analyse = make<setAct>("analysis", victory.transform);
		// The analysis panel starts hidden, and so do its exit buttons.
		victory.analyse.gameObject.SetActive(false);
		victory.ti = victory.analyse.gameObject.AddComponent<timeEnable>();
		victory.ti.obj = make("exitButtons", new Vector3(), victory.analyse.transform);
		victory.ti.obj.SetActive(false);
		victory.ti.value = true;
		victory.ti.time = 1;
		victory.radWIn = make("radiantWins", new Vector3(), victory.analyse.transform);
		victory.direWIn = make("direWins", new Vector3(), victory.analyse.transform);
		victory.scoreAna = make<Slider>("score", victory.analyse.transform);
		victory.scoreAna.maxValue = 50;
		victory.scoreTxt = make<Text>("scoreTxt", victory.analyse.transform);
		victory.fade = make<Fader>("fader", victory.transform);
		victory.fade.image = victory.fade.gameObject.AddComponent<Image>();
		// The fader starts transparent. Fader's target alpha starts at 0, so it stays clear until
		// startFaderVic is called.
		victory.fade.image.color = Color.clear;
		victory.fb = victory.gameObject.AddComponent<faceBook>();
		victory.ads = victory.gameObject.AddComponent<UnityAdsOnLoad>();
		make<NetworkGameManager>("gameManager").victory = victory;

		// art is a blank placeholder
		textPrefab = prefab("goldAddText");
		textPrefab.AddComponent<Text>();
		textPrefab.AddComponent<goldAddTextUp>();
		bulletPrefab = prefab("heroBullet");
		bulletPrefab.AddComponent<heroBullet>();
		miniMapPrefab = prefab("miniMap");
		miniMapPrefab.AddComponent<Image>();

		heroPrefab = prefab("hero");
		heroControl hc = heroPrefab.AddComponent<heroControl>();
		hc.icon = new Sprite();
		// A hero has 600 health, 3 armour and juggerHealth off, unlike towers and creeps.
		HealthArmor ha = unit(heroPrefab, 600, 3, false);
		ha.regeHealth = 2;
		ha.goldAdd = 200;
		ha.xpAdd = 100;
		attacker(heroPrefab, 45, 5, 1.5f);
		heroPrefab.AddComponent<levelKillDead>().goldAddText = textPrefab;
		// items and sellItems sit on the same object, and items is given that sellItems.
		heroPrefab.AddComponent<items>()._sellItems = heroPrefab.AddComponent<sellItems>();
		heroPrefab.GetComponent<sellItems>().btns = itemButtons;
		heroPrefab.AddComponent<NetworkIdentity>();
		heroPrefab.AddComponent<CapsuleCollider>();

		// Teams mirror each other on the x axis: bases at ±70, towers at ±40, and Program's creeps
		// at ±35.
		radBase = teamBase("radStartPos", 1, -70);
		direBase = teamBase("direStartPos", 2, 70);
		radTower = tower("radTower", 1, -40);
		direTower = tower("direTower", 2, 40);
		radMelee = creep("radMeleeIdle", 1);
		radRange = creep("radRangeIdle", 1);
		direMelee = creep("direMeleeIdle", 2);
		direRange = creep("direRangeIdle", 2);
		NetworkServer.Spawn(radTower);
		NetworkServer.Spawn(direTower);

		GameObject lobbyObj = new GameObject("LobbyManager");
		lobby = lobbyObj.AddComponent<LobbyManager>();
		lobbyObj.AddComponent<NetworkLobbyHook>();
		lobby.gamePlayerPrefab = heroPrefab;
		lobby.StartHost();
	}

	/// <summary>
	/// The clone comes out active, gets the given object's transform as ochihTargets, and only then
	/// is spawned.
	/// </summary>
	public static GameObject spawnCreep(GameObject prefab, Vector3 position, GameObject waypoint) {
		GameObject c = Object.Instantiate(prefab, position, Quaternion.identity);
		c.GetComponent<creepsControl>().ochihTargets = waypoint.transform;
		NetworkServer.Spawn(c);
		return c;
	}

	// the lobby brings in the players and starts the match; the game heroes, local player first
	public static heroControl[] StartMatch(params string[] players) {
		// Teams alternate by index: an even index gets team 1 and blue, an odd one team 2 and red.
		// ("Player", "DireBot") puts Player on team 1 and DireBot on team 2.
		for (int i = 0; i < players.Length; i++) lobby.AddPlayer(players[i], i % 2 == 0 ? Color.blue : Color.red, i % 2 + 1);
		lobby.StartMatch();
		// Towers and creeps carry the "hero" tag too, so only objects that have a heroControl are
		// kept.
		return System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("hero"), h => h.GetComponent<heroControl>()).Where(h => h != null).ToArray();
	}

	public static void Run(float seconds) {
		// The frame count is seconds / 0.02 rounded: Run(3) runs 150 frames of 0.02 s.
		for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) Engine.Frame(0.02f);
	}
}
