/*
 * Shows one button per held item with its icon and hides the rest. Each shown button is clickable
 * only while its item's skill is available, read from the list given to the last updateBtns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// the hero's item buttons, one a held item
public class sellItems : MonoBehaviour {
	public Button[] btns;
	List<item> held = new List<item>();

	public void updateBtns(List<item> itemList) {
		held = itemList;
		for (int i = 0; i < btns.Length; i++) {
			btns[i].gameObject.SetActive(i < itemList.Count);
			if (i < itemList.Count) btns[i].GetComponent<Image>().sprite = itemList[i].icon;
		}
	}

	public void updateSkillAv() {
		for (int i = 0; i < btns.Length && i < held.Count; i++) {
			btns[i].interactable = held[i].skillAvialable;
		}
	}
}
