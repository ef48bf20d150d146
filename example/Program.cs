// The start: builds the scene, brings two players in through the lobby and runs the engine's frames
// until a tower falls.
using System;
using UnityEngine;

public static class Program {
	public static void Main() {
		Scene.Build();
		GameObject[] radWave = { Scene.radMelee, Scene.radMelee, Scene.radMelee, Scene.radRange, Scene.radRange };
		GameObject[] direWave = { Scene.direMelee, Scene.direRange };
		for (int i = 0; i < radWave.Length; i++) Scene.spawnCreep(radWave[i], new Vector3(-35, 0, i * 1.5f), Scene.direTower);
		for (int i = 0; i < direWave.Length; i++) Scene.spawnCreep(direWave[i], new Vector3(35, 0, i * 1.5f), Scene.radTower);
		heroControl[] heroes = Scene.StartMatch("Player", "DireBot");
		// the players' orders: the bot walks to the middle, the player attacks it
		Engine.Frame(0.02f);
		heroes[1].moveTo(new Vector3(-10, 0, 25));
		heroes[0].GetComponent<attacking>().setAttackTarget(heroes[1].gameObject);

		HealthArmor radTower = Scene.radTower.GetComponent<HealthArmor>(), direTower = Scene.direTower.GetComponent<HealthArmor>();
		int second = 0;
		while (Time.time < 300 && Scene.radTower != null && Scene.direTower != null) {
			Engine.Frame(0.02f);
			if ((int)Time.time == second) continue;
			second = (int)Time.time;
			string line = second + "s  radTower " + (int)radTower.health + "  direTower " + (int)direTower.health;
			foreach (heroControl hero in heroes) line += "  " + hero.playerName + " " + (int)hero.GetComponent<HealthArmor>().health;
			Console.WriteLine(line);
		}
		Scene.Run(3);
		Console.WriteLine("victory screen: " + (Scene.victory.radWIn.activeSelf ? "Radiant" : Scene.victory.direWIn.activeSelf ? "Dire" : "no") + " banner, " + Scene.victory.scoreTxt.text);
	}
}
