using UnityEngine;
using UnityEngine.UI;

public class changeTxt : MonoBehaviour {
	public Text tex;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void startBtn(){
		tex.text = "start";//视线开始按钮功能
	}
	public void readyBtn(){
		tex.text = "ready";//视线准备按钮功能
	}

}
