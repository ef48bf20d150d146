using UnityEngine;

public class timeEnable : MonoBehaviour {
    public bool value;
    public GameObject obj;
    public float time;
	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        
    }

    public void startTimer()
    {
        gameObject.SetActive(true);
        // Sets obj to value after time seconds, even when obj is another object.
        Invoke("timeUp", time);
       
    }

    // Update is called once per frame
    void Update () {
	
	}

    void timeUp()
    {
        obj.SetActive(value);
    }
}
