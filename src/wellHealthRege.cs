/*
 * A trigger zone that changes the regeHealth of heroes by rege (100) while they are inside. Heroes
 * on the zone's own team gain it and all others lose it, and leaving the zone reverses the change.
 */
using UnityEngine;

public class wellHealthRege : MonoBehaviour {
    int rege = 100;
    public int team = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // Colliders without the "hero" tag or without a heroControl component are ignored.
        if (other.tag=="hero" && other.gameObject.GetComponent<heroControl>())
        {
            if (other.gameObject.GetComponent<heroControl>().Team == team)
            {
                HealthArmor  HA = other.gameObject.GetComponent<HealthArmor>();
                HA.regeHealth = HA.regeHealth + rege;
            }
            else
            {
                HealthArmor HA = other.gameObject.GetComponent<HealthArmor>();
                // For example, an enemy with regeHealth 5 drops to -95 while inside.
                HA.regeHealth = HA.regeHealth - rege;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "hero" && other.gameObject.GetComponent<heroControl>())
        {
            if (other.gameObject.GetComponent<heroControl>().Team == team)
            {
                HealthArmor HA = other.gameObject.GetComponent<HealthArmor>();
                // This undoes the gain from entry; for example, an ally goes from 5 to 105 inside
                // and back to 5 after leaving.
                HA.regeHealth = HA.regeHealth - rege;
            }
            else
            {
                HealthArmor HA = other.gameObject.GetComponent<HealthArmor>();
                HA.regeHealth = HA.regeHealth + rege;
            }
        }
    }
}
