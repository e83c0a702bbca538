/*
 * Moves one spawned train across its track and removes it at the far side. Start clones the Alert
 * object at the track's left or right signal, chosen by the sign of speed, caches the child audio
 * sources and picks a height from the track count. Update moves the train during any of three game
 * states. Level 0 translates it by TrainSpeed for the sublevel; higher levels set x directly from
 * the sublevel's speed table at TrainManager.speedIndex. A horn may sound once near track_1, and
 * past an x bound the train frees its track and is destroyed.
 */
using UnityEngine;

public class train : MonoBehaviour {

	public Vector3 target_position;
	public float speed;
	public int track;
	AudioSource horn;
	
	GameObject track1;
	float trainHeight;
	/// <summary>
	/// Per-sublevel speed for level 0. For example, sublevel 0 moves 10 units per second in the
	/// direction set by speed.
	/// </summary>
	public float [] TrainSpeed = {10, 10, 10, 10, 12, 11, 10, 15, 12, 11, 12, 11, 11, 13, 18, 12, 14, 12, 15, 13, 20, 15, 12, 13, 13, 22, 14, 16};
	
	public static int[] Track_Count = {1, 2, 3, 4, 1, 2, 3, 1, 2, 4, 2, 3, 4, 2, 1, 3, 2, 4, 2, 3, 1, 2, 4, 3, 4, 1, 3, 2};
	/// <summary>
	/// Speed rows for sublevels 0 to 3, indexed by TrainManager.speedIndex (0 to 11). Sublevel 0 at
	/// index 3 moves 13 units per second.
	/// </summary>
	public int[] speed_train1 = {10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 22, 22, 22};
	public int[] speed_train2 = {10, 10, 11, 11, 12, 12, 13, 13, 14, 14, 15, 15, 16, 16};
	public int[] speed_train3 = {10, 10, 10, 11, 11, 11, 12, 12, 12, 13, 13, 13, 14, 14};
	public int[] speed_train4 = {10, 10, 10, 10, 11, 11, 11, 11, 12, 12, 12, 12, 13, 13};
	
	AudioSource [] trainAudio;
	
	/// <summary>
	/// 1 until the horn roll happens, then 2, so each train rolls only once.
	/// </summary>
	int check =1;
	
	// Use this for initialization
	void Start () {
			
			if (speed < 0)
			{
				GameObject obj = (GameObject)Instantiate(GameObject.Find("Alert"));
				obj.transform.position = MainScript.Train_Signal_left[track].transform.position;
				obj.transform.Rotate( 180 , 180 , 0 );
				obj.AddComponent<MyDestroy>();
			}
			else
			{
				GameObject obj = (GameObject)Instantiate(GameObject.Find("Alert"));
				obj.transform.position = MainScript.Train_Signal_right[track].transform.position;
				obj.AddComponent<MyDestroy>();
			}
		trainAudio = GetComponentsInChildren<AudioSource>();
		// The horn is the second AudioSource among the children, so a train needs at least two.
		horn = trainAudio[1];
		
		// Only the level 1 and above path uses trainHeight. A track count outside 1 to 4 leaves it
		// at 0.
		switch(MainScript.Track_Count[GamePlay.subLevel]){
			case 1: trainHeight = 2.343752f; break;
			case 2: trainHeight = 2.314816f; break;
			case 3: trainHeight = 2.343752f; break;
			case 4: trainHeight = 2.343752f; break;
		}
		track1 = GameObject.Find("track_1");
	}
	
	// Update is called once per frame
	void Update () {
		if (MainScript.game_state == Constant.IN_GAME_STATE || MainScript.game_state == (int)GameState.Running || MainScript.game_state == (int)GameState.Over)
		{
			if (GamePlay.level == 0){
				this.transform.Translate(this.transform.right * (speed * TrainSpeed[GamePlay.subLevel] * Time.deltaTime));
			}
			
			if (GamePlay.level >= 1){
				if (GamePlay.subLevel == 0){
					this.transform.position = new Vector3(this.transform.position.x + speed*speed_train1[TrainManager.speedIndex]*Time.deltaTime, trainHeight , this.transform.position.z);
				}
				if (GamePlay.subLevel == 1){
					this.transform.position = new Vector3(this.transform.position.x + speed*speed_train2[TrainManager.speedIndex]*Time.deltaTime, trainHeight , this.transform.position.z);
				}
				if (GamePlay.subLevel == 2){
					this.transform.position = new Vector3(this.transform.position.x + speed*speed_train3[TrainManager.speedIndex]*Time.deltaTime, trainHeight , this.transform.position.z);
				}
				if (GamePlay.subLevel == 3){
					this.transform.position = new Vector3(this.transform.position.x + speed*speed_train4[TrainManager.speedIndex]*Time.deltaTime, trainHeight , this.transform.position.z);
				}
			}
			
			
				// The first time the train is within 20 units of track_1, values 76 to 99 of 0 to
				// 99 play the horn, a 24% chance.
				if (Vector3.Distance( this.transform.position , track1.transform.position) < 20 && check == 1)
				{
					if (UnityEngine.Random.Range(0,100) > 75){
						trainAudio[1].PlayOneShot(horn.clip);
					}
					check = 2;
				}
			
			// Left-moving trains leave below x 130 and right-moving ones above 370. The track is
			// freed before Destroy so TrainManager can reuse it.
			if (speed <0)
			{
				if (this.transform.position.x < 130)
				{
					TrainManager.FreeTrack(track);
					Destroy(this.gameObject);
				}
			}
			else
			{
				if (this.transform.position.x > 370)
				{
					TrainManager.FreeTrack(track);
					Destroy(this.gameObject);
				}
			}
		}
	}
}
