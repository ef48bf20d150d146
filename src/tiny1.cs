/*
 * Runs a short-lived damage zone on the server only. Start schedules Dest after 2 seconds and
 * starts dawtAttack right away, repeating every 0.5 seconds. Enemy heroes that enter the trigger
 * are stunned once and added to gaList, and leaving the trigger removes them. Each tick damages
 * everyone still in the list.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

public class tiny1 : NetworkBehaviour {
    public heroSkillBullet hsb;
    List<GameObject> gaList = new List<GameObject>();
	// Use this for initialization
    [ServerCallback]
	void Start () {
        if (!NetworkServer.active) return;
        Invoke("Dest", 2f);
        InvokeRepeating("dawtAttack", 0, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    [ServerCallback]
    void OnTriggerEnter(Collider other)
    {
        if (!NetworkServer.active) return;
        // Only counts heroes that are not the owner, are on another team and are not already
        // listed, so a hero who leaves and comes back is stunned again.
        if (other.gameObject.tag == "hero" && other.gameObject != hsb.owner1 && other.gameObject.GetComponent<heroControl>().Team != hsb.owner1.GetComponent<heroControl>().Team && !gaList.Contains(other.gameObject))
        {
            gaList.Add(other.gameObject);
            other.gameObject.GetComponent<heroControl>().stunStart(hsb.stunTime);
        }
    }

    [ServerCallback]
    void OnTriggerExit(Collider other)
    {
        if (!NetworkServer.active) return;
        // Uses the same filter as entry, so only heroes that were added can be removed.
        if (other.gameObject.tag == "hero" && other.gameObject != hsb.owner1 && other.gameObject.GetComponent<heroControl>().Team != hsb.owner1.GetComponent<heroControl>().Team && gaList.Contains(other.gameObject))
        {
            gaList.Remove(other.gameObject);
        }
    }

    [ServerCallback]
    void dawtAttack()
    {
        if (!NetworkServer.active) return;
        foreach (GameObject ga in gaList)
        {
            // Heroes whose canCont is false are skipped but stay listed. Each tick deducts damage
            // / 5; for example, damage 100 gives 20 per tick.
            if (ga.gameObject.GetComponent<heroControl>().canCont)
                ga.gameObject.GetComponent<HealthArmor>().DeductHealth(hsb.damage / 5, hsb.owner1, false);
        }
    }

    [Server]
    public void Dest()
    {
        NetworkServer.Destroy(gameObject);
    }
}
