using UnityEngine;

public class Rotate : MonoBehaviour {

	Vector3 pos;
	// Use this for initialization
	void Start () {
		pos = this.transform.parent.position;
	}
	
	// Update is called once per frame
	void Update () {
	if (pos != this.transform.parent.position)
			this.transform.Rotate(Vector3.forward * -(Time.deltaTime*50));
		pos = this.transform.parent.position;
	}
}
