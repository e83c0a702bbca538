/*
 * Spawns trains on the level's tracks at timed intervals. Start gathers the tracks track_1 to
 * track_N, where N comes from MainScript.Track_Count for the sublevel, and the four Train
 * templates, then marks every track free. Once an interval passes during play, Update picks a
 * random track and template. If that track is free, it clones a train at one end with a train
 * component aimed at the other end, marks the track busy and attaches a sound box. The train calls
 * FreeTrack when it leaves. speedIndex is shared with train to select speeds.
 */
using UnityEngine;

public class TrainManager : MonoBehaviour {

	public GameObject train_spawn;
	public static GameObject DupTrain1;
	public static GameObject DupTrain2;
	public static GameObject[] Trains = new GameObject[4];
	public static GameObject Train;
	public static GameObject soundBox, soundBox2;
	public static GameObject sBox, sBox2;
	public static int total_tracks;
	public static int trainCounter;
	
	/// <summary>
	/// Index into the interval tables here and the speed tables in train. Growth stops at 11,
	/// inside their 14 entries.
	/// </summary>
	public static int speedIndex;
	System.Collections.Generic.List <GameObject> tracks = new System.Collections.Generic.List <GameObject>();
	public int total_direct = 2;
	
	/// <summary>
	/// Per-track occupancy: 0 is free and 1 holds a train. It is cleared only through FreeTrack.
	/// </summary>
	static int [] track_state;
	static float [] timeintervals = {5, 6, 7, 8, 5, 6, 7, 5, 6, 8, 6, 7, 8, 6, 5, 7, 6, 8, 5, 6, 4, 5, 7, 6, 7, 4, 6, 5};
	/// <summary>
	/// For level 1 and above, one row per sublevel 0 to 3, indexed by speedIndex. For example,
	/// sublevel 0 at speedIndex 4 gives 4 seconds.
	/// </summary>
	static float [] unlimitedInterval1 = {5, 5, 5, 5, 4, 4, 4, 4, 3, 3, 3, 2, 2, 2};
	static float [] unlimitedInterval2 = {6, 6, 6, 6, 5, 5, 5, 5, 4, 4, 4, 4, 3, 3};
	static float [] unlimitedInterval3 = {7, 7, 7, 7, 6, 6, 6, 6, 5, 5, 5, 5, 4, 4};
	static float [] unlimitedInterval4 = {8, 8, 8, 8, 7, 7, 7, 7, 6, 6, 6, 6, 5, 5};
	
	float timer;
	float time_interval;
	
	/// <summary>
	/// Distance along a track's right axis from its centre to each end. Trains spawn at one end and
	/// target the other.
	/// </summary>
	public static int Start_pos = 70;
	void Start () {
		trainCounter = 0;
		soundBox = GameObject.Find("Soundbox");
		soundBox2 = GameObject.Find("Soundbox2");
	
		total_tracks = MainScript.Track_Count[GamePlay.subLevel];
		
		for (int i=0;i < total_tracks;i++)
		{
			// Names that GameObject.Find cannot find are skipped, so tracks may hold fewer entries
			// than total_tracks.
			if (GameObject.Find ("track_"+(i+1))!= null)
				tracks.Add (GameObject.Find ("track_"+(i+1)));
		}
		for (int i=0;i<4;i++)
		{
		Trains[i] = GameObject.Find ("Train " + (i+1));
		}
		
		track_state = new int [total_tracks];
		for (int i = 0; i < total_tracks; i++)
			track_state [i] = 0;
		
		timer = Time.realtimeSinceStartup;
		// The first spawn attempt comes 4 seconds after Start.
		time_interval = 4;
		speedIndex = 0;
	}
	

	void Update () {
		if (MainScript.game_state == Constant.IN_GAME_STATE)
		{
			total_tracks = MainScript.Track_Count[GamePlay.subLevel];
			if (timer + time_interval < Time.realtimeSinceStartup)
			{	
				
				// The integer Random.Range excludes its maximum. With 3 tracks this gives 0 to 2,
				// and the template pick gives 0 to 3.
				int index_track = UnityEngine.Random.Range(0,total_tracks);
				
								
				Train = Trains[ UnityEngine.Random.Range(0,4)];
				
				// On a busy track nothing spawns, but the timer still resets below, so the next
				// try waits a full interval.
				if (track_state[index_track] == 0)
				{
					// A coin flip picks the direction. The right-moving train starts at minus
					// Start_pos with speed 1; the left-moving one is turned 180 degrees about y,
					// starts at plus Start_pos and has speed -1.
					if (UnityEngine.Random.Range(0,2) == 0)
					{
						DupTrain1 = (GameObject)Instantiate(Train);
						DupTrain1.name = "DupTrain_right";
						DupTrain1.transform.position = new Vector3(this.transform.position.x , 3.4f , this.transform.position.z);
						
						DupTrain1.transform.position = tracks[index_track].transform.position + (tracks[index_track].transform.right * -Start_pos) ;
						
						DupTrain1.AddComponent<train>();
						DupTrain1.GetComponent<train>().track = index_track; 
						DupTrain1.GetComponent<train>().speed = 1;
						DupTrain1.GetComponent<train>().target_position = tracks[index_track].transform.position +  (tracks[index_track].transform.right * Start_pos);
						
						track_state[index_track] = 1; 
						sBox = (GameObject)Instantiate(soundBox);
						// The cloned sound box is parented and played only when the train clone is
						// active.
						if (DupTrain1.activeInHierarchy){
							sBox.transform.parent= DupTrain1.transform;
							sBox.transform.position = sBox.transform.parent.position;
							sBox.audio.Play();
						}
					}
					else
					{
						DupTrain2 = (GameObject)Instantiate(Train);
						DupTrain2.name = "DupTrain_left";
						DupTrain2.transform.eulerAngles = new Vector3(0,180,0);
						DupTrain2.transform.position = new Vector3(this.transform.position.x , 3.4f , this.transform.position.z); 
						
						DupTrain2.transform.position = tracks[index_track].transform.position + (tracks[index_track].transform.right *  Start_pos) ;
						
						
						DupTrain2.AddComponent<train>();
						DupTrain2.GetComponent<train>().track = index_track; 
						DupTrain2.GetComponent<train>().speed = -1;
						DupTrain2.GetComponent<train>().target_position = tracks[index_track].transform.position + (tracks[index_track].transform.right * -Start_pos) ;
						
						
						track_state[index_track] = 1;
						sBox = (GameObject)Instantiate(soundBox);
						if (DupTrain2.activeInHierarchy){
							sBox.transform.parent= DupTrain2.transform;
							sBox.transform.position = sBox.transform.parent.position;
							sBox.audio.Play();
						}
					}
										
					
					
					// Ramps speed on level 1 and above. Level 1 raises speedIndex every fifth
					// spawned train (after 5 trains it is 1), and higher levels raise it on every
					// train.
					if (GamePlay.level >= 1 && speedIndex < 11){
						trainCounter ++;
						if(GamePlay.level == 1){
							if (trainCounter == 5){
								speedIndex++;
								trainCounter=0;
							}
						}
						else{
							if (trainCounter == 1){
								speedIndex++;
								trainCounter=0;
							}
						}
					}
					
				}
				timer = Time.realtimeSinceStartup;
				if (GamePlay.level == 0){
				// The float Random.Range includes both ends. For sublevel 0 the base of 5 gives an
				// interval from 3 to 7 seconds.
				time_interval =UnityEngine.Random.Range(timeintervals[GamePlay.subLevel] - 2,timeintervals[GamePlay.subLevel] + 2);
				}
				
				// Sublevels above 3 match no row and keep the previous interval.
				if (GamePlay.level >= 1){
					if (GamePlay.subLevel == 0){
						time_interval = unlimitedInterval1[speedIndex];
					}
					if (GamePlay.subLevel == 1){
						time_interval = unlimitedInterval2[speedIndex];
					}
					if (GamePlay.subLevel == 2){
						time_interval = unlimitedInterval3[speedIndex];
					}
					if (GamePlay.subLevel == 3){
						time_interval = unlimitedInterval4[speedIndex];
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Called by a train just before it destroys itself, so the track can be chosen again.
	/// </summary>
	public static void FreeTrack(int _track)
	{
		track_state[_track] = 0;
	}
}
