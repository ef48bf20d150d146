using UnityEngine;
using UnityEngine.UI;

// one slot of the hero list panel
public class returnHeroList : MonoBehaviour {
	public Image icon;
	public Slider health;
	public Text text;
}
