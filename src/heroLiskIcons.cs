/*
 * Fills a six-slot hero panel and shows each team's kill total. addHero gives team 1 the slots 0
 * to 2 and every other team the slots 3 to 5, and it records each hero's levelKillDead with its
 * team in lks. Update sums those kill counts every frame into the two labels, with team 1 going to
 * killDire.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class heroLiskIcons : MonoBehaviour {

	public Slider[] health;
	public Slider[] mana;
	public Image[] icons;
	public Text[] text;
	/// <summary>
	/// Next free slot for each side: team1 runs from 0 to 2 and team2 from 3 to 5.
	/// </summary>
	private int team1;
	private int team2 = 3;
	public Text killDire;
	public Text killRadiant;

	public returnHeroList[] heroList;

	private List<levelTeam> lks = new List<levelTeam>();
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {


		killUpdate ();
	}

	public void DireTeam(){
		for(int i = 0; i<3 ; i++){
			health[i].gameObject.SetActive(false);
			mana[i].gameObject.SetActive(false);
		}
	}

	public void radTeam(){
		for(int i = 3; i<6 ; i++){
			health[i].gameObject.SetActive(false);
			mana[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Team 1 with its three slots full falls through to the second side; when that side is full
	/// too, the hero gets null but is still counted in lks.
	/// </summary>
	public returnHeroList addHero(int team, Sprite icon,levelKillDead lkd){
		lks.Add (new levelTeam (lkd, team));
		if(team == 1 && team1<3){
			icons[team1].color = Color.white;
			icons[team1].sprite = icon;
			return heroList[team1++];
		}
		if(team2<6){
			icons[team2].color = Color.white;
			icons[team2].sprite = icon;
			return heroList[team2++];
		}
		return null;
	}

	public void killUpdate(){
		int diKill = 0;
		int radKill = 0;

		foreach(levelTeam lt in lks){
			if(lt.team == 1){
				diKill+= lt.lks.kill;
			}else{
				radKill+= lt.lks.kill;
			}
		}
		killDire.text = diKill+"";
		killRadiant.text = radKill+"";
	}
}

class levelTeam{
	public levelKillDead lks = null;
	public int team = 0;
	public levelTeam(levelKillDead lk, int te){
		lks = lk;
		team = te;
	}
}
