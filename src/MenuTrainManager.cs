/*
 * Spawns trains on two tracks while the game is in play. Start looks up the sound box, up to two
 * track objects and four train templates. Update then waits a random interval, picks a track and a
 * template, and, if that track is free, clones the train at one end heading for the other, with a
 * MenuTrain script and a playing sound. track_state marks each track busy or free through statics,
 * and FreeTrack must reopen a track before another train can spawn there.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuTrainManager : MonoBehaviour {
	public GameObject train_spawn;

	public static GameObject DupTrain1;
	public static GameObject DupTrain2;
	/// <summary>
	/// Templates found by name in Start, "Train 1" to "Train 4"; Update clones one at random.
	/// </summary>
	public static GameObject[] Trains = new GameObject[4];
	
	/// <summary>
	/// Indexed by GamePlay.subLevel to set the next spawn wait, so subLevel must stay within its
	/// length.
	/// </summary>
	private static float[] timeintervals = new float[]{4f, 3f, 2f, 1f, 4f, 3f, 2f, 1f, 5f, 4f, 3f, 2f, 1f, 4f, 4, 3f, 2f, 1f, 4f, 4, 3f, 2f, 1f, 4f, 4f, 3f, 2f, 1f, 4f, 4f, 3f, 2f, 1f, 4f, 4f, 3f, 2f, 1f, 4f, 4f, 3f, 2f, 1f, 4f, 4f, 3f, 2f, 1f, 4f, 4f, 3f, 2f, 1f};
	public int total_direct = 2;

	public static GameObject Train;
	public static GameObject soundBox;
	public static GameObject soundBox2;
	public static GameObject sBox;
	public static GameObject sBox2;
	public static int total_tracks;
	/// <summary>
	/// One slot per track: 0 means free, 1 means a spawned train is on it.
	/// </summary>
	private static int[] track_state;
	private List<GameObject> tracks = new List<GameObject>();
	private float timer;		// spawn time
	private float time_interval;		// random time interval

	/// <summary>
	/// Distance along a track's right axis from its centre to each end; with 70 a train spawns at
	/// -70 and targets +70, or the reverse.
	/// </summary>
	public static int Start_pos = 70;

	// Use this for initialization
	void Start () {
		soundBox = GameObject.Find ("Soundbox");
		soundBox2 = GameObject.Find ("Soundbox2");
		string s;
		total_tracks = 2;
		
		for (int i = 0; i < total_tracks; i++) {
			s = "track_" + (i+1);
			if (GameObject.Find(s) != null) {
				tracks.Add (GameObject.Find (s));
			}
		}
	
		for (int i = 0; i < 4; i++) {
			s = "Train " + (i + 1);
			Trains [i] = GameObject.Find (s);
		}

		track_state = new int[total_tracks];
		for (int i = 0; i < total_tracks; i++) {
			track_state[i] = 0;
		}
				
		timer = Time.realtimeSinceStartup;
		time_interval = Random.Range (10, 15);
		time_interval = 1;
	}
	
	// Update is called once per frame
	void Update () {
	if (MainScript.game_state == Constant.IN_GAME_STATE) {
		total_tracks = 2;
		if (timer + time_interval < Time.realtimeSinceStartup) {

			// Integer Random.Range excludes the upper bound, so this gives 0 or 1, and the Trains
			// index below gives 0 to 3.
			int index_track = Random.Range (0, total_tracks);
			Train = Trains[Random.Range(0,4)];

			// spawn train to the track
			if (track_state [index_track] == 0) {
					
					// Coin flip for direction: 0 spawns at -Start_pos with speed 1 towards
					// +Start_pos; otherwise the train is turned 180 degrees and runs the other way
					// with speed -1.
					if(Random.Range(0, 2) == 0){
						DupTrain1 = (GameObject)Instantiate(Train);
						DupTrain1.name = "DupTrain_right";
						DupTrain1.transform.position = new Vector3(transform.position.x,3.4f,transform.position.z);
						DupTrain1.transform.position = tracks [index_track].transform.position + tracks [index_track].transform.right * -Start_pos ;
						DupTrain1.AddComponent<MenuTrain>();	// add script to the train
						DupTrain1.GetComponent<MenuTrain>().track = index_track;
						DupTrain1.GetComponent<MenuTrain>().speed = 1f;
						DupTrain1.GetComponent<MenuTrain>().target_position = tracks[index_track].transform.position + tracks[index_track].transform.right * Start_pos;
						track_state[index_track] = 1;

						sBox = (GameObject)Instantiate(soundBox);
						if(DupTrain1.activeInHierarchy){
						// Parenting the sound to the train makes it follow the train.
						sBox.transform.parent = DupTrain1.transform;
						sBox.transform.position = sBox.transform.parent.position;
						sBox.audio.Play();
						}
					}else{
						DupTrain2 = (GameObject)Instantiate(Train);
						DupTrain2.name = "DupTrain_left";
						DupTrain2.transform.eulerAngles = new Vector3(0,180,0);
						DupTrain2.transform.position = new Vector3(transform.position.x,3.4f,transform.position.z);
						DupTrain2.transform.position = tracks [index_track].transform.position + tracks[index_track].transform.right * Start_pos;
						DupTrain2.AddComponent<MenuTrain>();	// add script to the train
						DupTrain2.GetComponent<MenuTrain>().track = index_track;
						DupTrain2.GetComponent<MenuTrain>().speed = -1f;
						DupTrain2.GetComponent<MenuTrain>().target_position = tracks[index_track].transform.position + tracks[index_track].transform.right * -Start_pos;
						track_state[index_track] = 1;

						sBox = (GameObject)Instantiate(soundBox);
						if(DupTrain2.activeInHierarchy){
							sBox.transform.parent = DupTrain2.transform;
							sBox.transform.position = sBox.transform.parent.position;
							sBox.audio.Play();
						}
					}
			}
			// The timer restarts even when the chosen track was busy, so a blocked pick just waits
			// for the next interval.
			timer = Time.realtimeSinceStartup;
			// Float Random.Range includes both ends: a table value of 4 gives a wait of 3 to 6
			// seconds.
			time_interval = Random.Range(timeintervals[GamePlay.subLevel]-1, timeintervals[GamePlay.subLevel]+2);
		}
	}

	}

	/// <summary>
	/// Reopens a track for spawning; _track must be below total_tracks.
	/// </summary>
	public static void FreeTrack(int _track) {
		track_state [_track] = 0;
	}
}
