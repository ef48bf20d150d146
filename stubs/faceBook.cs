// Stand-in for the social score board: it posts nothing, only logs the score it would post.
using UnityEngine;

public class faceBook : MonoBehaviour {
	public int lastScore = -1;

	public void addScore(int score) {
		lastScore = score;
		Debug.Log("faceBook: score " + score + " would be posted");
	}
}
