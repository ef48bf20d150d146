using UnityEngine;
using UnityEngine.UI;

// floating text: rises and is gone after a second
public class goldAddTextUp : MonoBehaviour {
	public float riseSpeed = 2f;

	void Start() {
		Invoke("gone", 1f);
	}

	void Update() {
		transform.position = transform.position + new Vector3(0, riseSpeed * Time.deltaTime, 0);
	}

	public void setText(string text, Color color) {
		Text txt = GetComponent<Text>();
		txt.text = text;
		txt.color = color;
	}

	void gone() {
		Destroy(gameObject);
	}
}
