// Stand-in for the ad banner: it shows no ads, only logs that the banner is gone.
using UnityEngine;

public class UnityAdsOnLoad : MonoBehaviour {
	public void OnDestroy() {
		Debug.Log("ads: banner gone");
	}
}
