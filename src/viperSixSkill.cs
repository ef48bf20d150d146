/*
 * A homing skill that runs on the server only. While disable is active, it moves toward
 * skillBullet.target at 10 units per second and follows the target as it moves. Once it is within
 * range, it hides disable and deducts damage every second, then destroys itself after five hits.
 */
using UnityEngine;
using UnityEngine.Networking;

public class viperSixSkill : NetworkBehaviour {
    public heroSkillBullet skillBullet;
    public GameObject disable;
    public int range = 1;
    int counter;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    [ServerCallback]
	void Update () {
        if (!NetworkServer.active) return;
        float step = 10 * Time.deltaTime;
        // disable is hidden as soon as the projectile arrives, so the repeating damage is started
        // only once.
        if (disable.activeSelf)
        {
            Vector3 target = skillBullet.target.transform.position;

            transform.position = Vector3.MoveTowards(transform.position, target, step);
            if (Vector3.Distance(target, transform.position) < range)
            {
                disable.SetActive(false);
                InvokeRepeating("deductHero", 0, 1f);
            }
        }
	}

    [ServerCallback]
    void deductHero()
    {
        if (!NetworkServer.active) return;
        skillBullet.target.GetComponent<HealthArmor>().DeductHealth(skillBullet.damage, skillBullet.owner1, false);
        counter++;
        // counter is incremented after each hit, so the fifth hit (counter 5) triggers destruction
        // and makes five deductions in total.
        if (counter > 4)
        {
            NetworkServer.Destroy(gameObject);
            CancelInvoke("deductHero");
        }
    }
}
