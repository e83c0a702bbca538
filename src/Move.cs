/*
 * Drives a car along the z axis through a gate crossing and scores it once it passes the far
 * finish marker. Each frame, while the game is in play and no 2-second hold is running, a car with
 * direction 0 steps through state 0 to 2 towards -z, and one with direction 1 steps through
 * state_up 0 to 2 towards +z. At each step the car moves between MainScript's lists for before,
 * between and after the gates, and it leaves the last of them before being destroyed. Hitting a
 * gate pivot or a train ends the game.
 */
using UnityEngine;

public class Move : MonoBehaviour {

	public static GameObject fin_up;
	public static GameObject fin_down; 
	public int state;
	public int state_up;
	public int direction;
	public float timer;
	private int spd_car;
	public static bool hit;
	
	// Use this for initialization
	void Start () {
		state = 0;
		state_up = 0;
		// With -2, timer + 2 is 0, so the car may move on its first frame.
		timer = -2;
		spd_car = 8;
		hit = false;
		transform.position = new Vector3(transform.position.x,2.5f,transform.position.z);
		// Cars move only by setting the transform; rigidbody motion stays locked until a train hit
		// frees position.
		this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		fin_up = GameObject.Find ("finish_up");
		fin_down = GameObject.Find ("finish_down");
	}
	
	// Update is called once per frame
	void Update () {
		
		// Height is pinned to 2.5 every frame.
		transform.position = new Vector3(transform.position.x,2.5f,transform.position.z);

		// Whenever a distance check below returns true, timer is set to now, which halts this car
		// for 2 seconds.
		if (MainScript.game_state == Constant.IN_GAME_STATE && Time.realtimeSinceStartup > timer + 2) {
			if (direction == 0) {
					if (state == 0) {

							// The car holds still while Gate.Check_Right_Start is true; otherwise
							// it moves, and once Gate.Pass_car reports it past the start gate it
							// enters state 1.
							if (MainScript.distance_down (this.gameObject) == false) {
									if (Gate.Check_Right_Start (this.gameObject)) {
									} else {
											if (Gate.Pass_car (this.gameObject, Gate.right_start)){
												state = 1;
												MainScript.mid_down.Add (this.gameObject);
												MainScript.RemoveInList (this.gameObject, MainScript.pre_down);
										
											}
											transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - Time.deltaTime * spd_car);
									}
							}else{
						timer = Time.realtimeSinceStartup;}
					} else if (state == 1) {
							if (MainScript.distance_down (this.gameObject) == false) {

									if (Gate.Check_Right_End (this.gameObject)) {
							
									} else {
										// Passing fin_up scores one point, takes one from carcount
										// and, in multiplayer, sends the new score.
										if (Gate.Pass_car (this.gameObject, fin_up)) {
												state = 2;
												MainScript.post_down.Add (this.gameObject);
												MainScript.RemoveInList (this.gameObject, MainScript.mid_down);
												if (MainScript.game_state == Constant.IN_GAME_STATE) {
													MainScript.Score++;
													MainScript.carcount--;

													if (MainScript.isMulti) {
														MainScript.sendScore(MainScript.Score);
													}

												}
										}
										transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - Time.deltaTime * spd_car);
									}
							}else{
						timer = Time.realtimeSinceStartup;}
					} else if (state == 2) {
						if (MainScript.distance_down (this.gameObject) == false) {
									// After scoring, the car keeps moving until z drops below 250.
									// It then removes itself from post_down and goingdown_total
									// and is destroyed.
									if (transform.position.z < 250) {
											MainScript.RemoveInList (this.gameObject, MainScript.post_down);
											MainScript.RemoveInList (this.gameObject, MainScript.goingdown_total);
												Destroy (this.gameObject);
									} else {
											transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - Time.deltaTime * spd_car);
									}
						}else{
							timer = Time.realtimeSinceStartup;}		
					}
			}

		// Mirrors the branch above for the other lane: left gates, fin_down as the finish, +z
		// movement and removal past z 327.
		if (direction == 1) {
					if (state_up == 0) {

							if (MainScript.distance_up (this.gameObject) == false) {
									if (Gate.Check_Left_Start (this.gameObject)) {
									} else {
											if (Gate.Pass_car (this.gameObject, Gate.left_start)){
												state_up = 1;
												MainScript.mid_up.Add (this.gameObject);
												MainScript.RemoveInList (this.gameObject, MainScript.pre_up);

											}
											transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + Time.deltaTime * spd_car);
									}
							}else{
						timer = Time.realtimeSinceStartup;}
					} else if (state_up == 1) {
							if (MainScript.distance_up (this.gameObject) == false) {
									if (Gate.Check_Left_End (this.gameObject)) {

									} else {
										if (Gate.Pass_car (this.gameObject, fin_down)) {
												state_up = 2;
												MainScript.post_up.Add (this.gameObject);
												MainScript.RemoveInList (this.gameObject, MainScript.mid_up);
												if (MainScript.game_state == Constant.IN_GAME_STATE) {
													MainScript.Score++;
													MainScript.carcount--;

													if (MainScript.isMulti) {
														MainScript.sendScore(MainScript.Score);
													}
												}
										}

										transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + Time.deltaTime * spd_car);
									}

							}else{
							timer = Time.realtimeSinceStartup;}
					} else if (state_up == 2) {
						if (MainScript.distance_up (this.gameObject) == false) {
									if (transform.position.z > 327) {
											MainScript.RemoveInList (this.gameObject, MainScript.post_up);
											MainScript.RemoveInList (this.gameObject, MainScript.goingup_total);
												Destroy (this.gameObject);
									} else {
											transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + Time.deltaTime * spd_car);
									}
						}else{
							timer = Time.realtimeSinceStartup;}
					}
			}
		
	}
	}
	void OnCollisionEnter(Collision c){
		// Collisions count only during play.
		if(MainScript.game_state == Constant.IN_GAME_STATE){
			if (c.collider.name == "GateRightStartPivot" || c.collider.name == "GateLeftStartPivot"
				|| c.collider.name == "GateRightEndPivot" || c.collider.name == "GateLeftEndPivot" ) {
				MainScript.endGame();
			}else if(c.collider.name == "DupTrain_right" || c.collider.name == "DupTrain_left"){
				// The bitwise complement clears the position flags that FreezeAll set, so the hit
				// can push the car.
				rigidbody.constraints = ~RigidbodyConstraints.FreezePosition;
				// Only a train hit sets PlayerCrash and sends "lost". A gate hit just ends the game.
				MainScript.multi_game_end_state = (int)MultiGameEndState.PlayerCrash;
				MainScript.endGame();
				FirstMenu.themeMusic.GetComponent<MultiScript>().SendData("lost");
			}
		}
	}
}
