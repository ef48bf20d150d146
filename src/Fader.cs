/*
 * Each frame, moves the Image's alpha toward 1 or 0 at speed per second; startFaderVic and enened
 * set the target.
 */
using UnityEngine;
using UnityEngine.UI;

// full-screen fade on an Image
public class Fader : MonoBehaviour {
	public Image image;
	public float speed = 1f;
	float alpha;

	public void startFaderVic() {
		alpha = 1;
	}

	public void enened() {
		alpha = 0;
	}

	void Update() {
		Color color = image.color;
		color.a = Mathf.MoveTowards(color.a, alpha, speed * Time.deltaTime);
		image.color = color;
	}
}
