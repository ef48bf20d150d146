/*
 * Drives the end-of-match screen. star starts the fade and the timer, shows the winner's banner
 * and, after 1 second, counts the score slider up from 0 one point every 0.025 seconds. exit
 * returns to the lobby and fades out, then hides gameob after 1 second and analyse after another
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class victoryScript : MonoBehaviour {
    public timeEnable ti;
    public GameObject direWIn;
    public GameObject radWIn;
    public Slider scoreAna;
    public Text scoreTxt;
    public Fader fade;
    public setAct gameob;
    public setAct analyse;
    public faceBook fb;
    public UnityAdsOnLoad ads;
    int count;
    int score;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void star(int wonTeam, int scor)
    {
        ads.OnDestroy();
        fade.startFaderVic();
        ti.startTimer();
        scoreAna.value = 0;
        scoreTxt.text = "score 0";
        // The cap matches the "/50" text; for example, 73 counts up only to 50.
        if (scor > 50)
            scor = 50;
        score = scor;
        direWIn.SetActive(true);
        radWIn.SetActive(true);
        // wonTeam 1 hides direWIn and leaves radWIn showing; any other value hides radWIn.
        if (wonTeam == 1)
        {
            direWIn.SetActive(false);
        }
        else
        {
            radWIn.SetActive(false);
        }
        count = 0;
        Invoke("increase", 1);
    }

    void increase()
    {
        // Counting stops once count reaches score. A score of 0 leaves "score 0", and a score of
        // 50 takes about 1.25 seconds after the first delay.
        if (count < score)
        {
            // Pre-increment: the slider and the text get the new count, e.g. slider 1 with
            // "score 1/50" on the first tick.
            scoreAna.value = ++count;
            scoreTxt.text = "score " + count + "/50";
            Invoke("increase", 0.025f);
        }
    }

    public void exit()
    {
        Prototype.NetworkLobby.LobbyManager.s_Singleton.GoBackButton();
        fade.enened();
        Invoke("gg", 1f);
    }

    void gg()
    {
        Invoke("back", 1f);
        gameob.setAc(false);
    }

    void back()
    {
        analyse.setAc(false);
    }

    public void exitAndSubmit()
    {
        // Submits the capped score, not the original argument.
        fb.addScore(score);
        exit();
    }
}
