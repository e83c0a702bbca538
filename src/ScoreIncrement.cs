/*
 * Floats a score popup. scoreUpdate puts obj back at its starting local position and shows it;
 * Update then raises it 4 units per second until its local y passes 17, where it is hidden.
 */
using UnityEngine;

public class ScoreIncrement : MonoBehaviour {

	public GameObject obj ;
	Vector3 position;

	// Use this for initialization
	void Start () {
		position = obj.transform.localPosition;
		obj.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (obj.transform.localPosition.y > 17)
		{
			Debug.Log("greater" + obj.transform.localPosition.y + "  name:" + obj.name);
			obj.renderer.enabled = false;
		}
		else
		{
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x , obj.transform.localPosition.y + Time.deltaTime*4, obj.transform.localPosition.z );
		}
	}

	public void scoreUpdate()
	{
		obj.transform.localPosition = position ;
		obj.renderer.enabled = true;
	}
}
