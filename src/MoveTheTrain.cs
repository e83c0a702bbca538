using UnityEngine;

public class MoveTheTrain : MonoBehaviour {
	
	private float speed = 10; //the normal forward movement speed
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 10 units per second, scaled by frame time.
		this.transform.Translate(Vector3.right * Time.deltaTime * speed);
	}
}
