using UnityEngine;
using UnityEngine.Networking;

public class change : NetworkBehaviour {
	public GameObject hero;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void click(GameObject obj){//点击按钮
		NetworkConnection conn =  obj.GetComponent<NetworkIdentity>().connectionToClient;//取得网络连接
		GameObject newHero = Instantiate (hero);//实例化出这个新角色
		Destroy (obj);//摧毁原来的角色
		NetworkServer.ReplacePlayerForConnection (conn, newHero, 0);
	}
}
