using UnityEngine;

public class MyDestroy : MonoBehaviour {

	float timer;
	
	void Start () {
		timer = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.realtimeSinceStartup > timer + MainScript.Alert[GamePlay.subLevel])
		{
		Destroy (this.gameObject);
		}
	}
}
