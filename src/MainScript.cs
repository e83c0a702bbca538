/*
 * Runs one gameplay scene. Start reads GamePlay.level and GamePlay.subLevel, takes that sublevel's
 * entry from the parallel tables below, finds the HUD text meshes and the train signal objects,
 * and empties the shared car lists. Each frame Update times the ads, handles a double press of the
 * back key, redraws the HUD for the current mode, and spawns a car on an interval into one of two
 * directions. In level 0 it calls endGame when the time limit passes or carcount drops below one,
 * and in multiplayer when 180 seconds pass. The car lists and helpers are static, so other classes
 * can use them without a reference to this component, and they outlive scene loads until
 * clearLists runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScript : MonoBehaviour
{

    /// <summary>
    /// Appended to every spawned car's name. Nothing in this class changes it, so all cars created
    /// here get the same name.
    /// </summary>
    public static int start = 1;

    /// <summary>
    /// Spawning and the countdown run only while this equals Constant.IN_GAME_STATE. endGame moves
    /// it to one of the GameState values, and Level_incrementer, restart and resetValues set it
    /// back.
    /// </summary>
    public static int game_state;
    public static GameObject cube;
    public static GameObject Train_Left_Alert0;
    public static GameObject Train_Right_Alert0;



    public static GameObject hud_parent;

	/// <summary>
	/// 0 means normal play. 1 means the back key was released once within the last two seconds;
	/// OnGUI draws the quit banner while it is 1.
	/// </summary>
	public static int backstate;
	public static GUISkin skin1;
	
	public GameObject spawn_point_up;
	public GameObject spawn_point_down;

    /// <summary>
    /// Realtime of the last spawn, set only by createCar. It starts at zero, so the first spawn
    /// waits until realtimeSinceStartup exceeds the interval.
    /// </summary>
    private float timer;
    private float spawn_interval;


    //GAME HUD
    public static TextMesh text_time;
    public static TextMesh text_level;
    public static TextMesh text_cars;
    public static TextMesh text_cc;
    public static TextMesh label_level;
    public static TextMesh label_time;

    //Train
    private int Train_move;
    public static GameObject[] Train_Signal_right;
    public static GameObject[] Train_Signal_left;

    //game variables
    public static int Score;
    public static float start_time;
    public static float time_left;
    public static int level;
    public static int carcount;

    /// <summary>
    /// Every car spawned heading down, used by the proximity and distance checks. pre_down holds
    /// the same cars, and Update keeps at most two in it by skipping spawns.
    /// </summary>
    public static List<GameObject> goingdown_total = new List<GameObject>();

    public static List<GameObject> pre_down = new List<GameObject>();
    public static List<GameObject> mid_down = new List<GameObject>();
    public static List<GameObject> post_down = new List<GameObject>();

    public static List<GameObject> goingup_total = new List<GameObject>();

    public static List<GameObject> pre_up = new List<GameObject>();
    public static List<GameObject> mid_up = new List<GameObject>();
    public static List<GameObject> post_up = new List<GameObject>();

    /// <summary>
    /// Set in Start from the scene name. opponent_score arrives through updateOpponentScore, and
    /// multi_game_end_state selects the branch endGame takes in multiplayer.
    /// </summary>
    public static bool isMulti = false;
    public static int opponent_score = 0;
    public static int multi_game_end_state = 0;

    /// <summary>
    /// Best scores indexed by GamePlay.subLevel, with four slots, so the level 1 sublevel has to
    /// stay in 0 to 3.
    /// </summary>
    public static int[] highscore = new int[4];
    /// <summary>
    /// Parallel tables indexed by GamePlay.subLevel, with 28 entries each. For example, sublevel 3
    /// loads build index 6, has 4 tracks and a 60 second limit, needs 4 cars and spawns every 5
    /// seconds. Scene holds build indices for Application.LoadLevel.
    /// </summary>
    public static int[] Scene = new int[] { 3, 4, 5, 6, 3, 4, 5, 3, 4, 6, 
        4, 5, 6, 4, 3, 5, 4, 6, 4, 5, 3, 
        4, 6, 5, 6, 3, 5, 4 };
    /// <summary>
    /// Sets TrainManager.total_tracks and the number of signal pairs looked up in Start.
    /// </summary>
    public static int[] Track_Count = new int[] { 1, 2, 3, 4, 1, 2, 3, 1, 2, 4, 
        2, 3, 4, 2, 1, 3, 2, 4, 2, 3, 1, 
        2, 4, 3, 4, 1, 3, 2 };
    /// <summary>
    /// Seconds allowed in level 0, counted from start_time.
    /// </summary>
    public static int[] Time_limit = new int[] { 80, 60, 60, 60, 60, 60, 80, 80, 80, 80,
        80, 80, 80, 80, 80, 80, 80, 80, 100, 100, 100, 100,
        100, 100, 120, 120, 120, 120};
    /// <summary>
    /// Cars needed to win in level 0, and the target shown on the HUD.
    /// </summary>
    public static int[] Car_Count = new int[] { 2, 3, 3, 4, 5, 5, 8, 8, 10, 10, 
        12, 14, 10, 12, 16, 15, 18, 10, 20, 20, 25, 
        25, 20, 25, 25, 40, 35, 40 };
    /// <summary>
    /// Seconds between spawn attempts outside multiplayer; multiplayer uses a fixed 2.
    /// </summary>
    public static int[] Duration = new int[] { 5, 5, 5, 5, 5, 5, 4, 4, 4, 4, 
        4, 4, 3, 3, 3, 3, 3, 3, 2, 2, 2,
       2, 2, 2, 2, 2, 2, 2 };
    public static int[] Alert = new int[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 
        5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 ,5,
       5, 5, 5, 5, 5, 5};

	/// <summary>
	/// Runs the steps in order: the multiplayer check forces GamePlay.level to 2 before any level
	/// test reads it, and the lists are cleared before TrainManager and the signals are set up.
	/// </summary>
	void Start ()
    {
        Score = 0;
        multi_game_end_state = 0;

        if (Application.loadedLevelName == "MultiScene") {
            isMulti = true;
            opponent_score = 0;
        }
        else
            isMulti = false;

        if (isMulti) {
            GamePlay.level = 2;
            GamePlay.subLevel = 1;
        }

        VolumeAdjust.increaseSound (0);
        if (GamePlay.level == 2) {
            hud_parent = GameObject.Find ("hudcamsteel");
           
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("GamePlay", "Start", "MultiPlayer");
        } else {
            SA_Singleton<AndroidGoogleAnalytics>.instance.SetKey ("SCREEN", "GAME");
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendView ("GamePlay");
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("GamePlay", "Start", "Level" + GamePlay.level + " sublevel" + GamePlay.subLevel);
           
        }
        // Only level 1 keeps a best score, saved under "High_Score" plus the sublevel.
        // previousHigh keeps the value loaded here, because CheckScore overwrites highscore as the
        // score rises.
        if (GamePlay.level == 1) {
            if (PlayerPrefs.HasKey ("High_Score" + GamePlay.subLevel)) {
                highscore [GamePlay.subLevel] = PlayerPrefs.GetInt ("High_Score" + GamePlay.subLevel);
                previousHigh = highscore [GamePlay.subLevel];
            } else {
                highscore [GamePlay.subLevel] = 0;
                previousHigh = 0;
            }
        }

        skin1 = (GUISkin)Resources.Load ("GUISkin");

		text_cars = GameObject.Find ("feed_cars_crossed").GetComponent<TextMesh>();
		text_level = GameObject.Find ("feed_level_current").GetComponent<TextMesh>();
		text_time = GameObject.Find ("feed_timeleft").GetComponent<TextMesh>();
		label_level = GameObject.Find ("label_level").GetComponent<TextMesh>();
		label_time = GameObject.Find ("label_timeleft").GetComponent<TextMesh>();
	
		text_cc = GameObject.Find ("label_cars_crossed").GetComponent<TextMesh>();
		// Shows the target after the slash; for sublevel 0 the label ends in "/2".
		text_cc.text = "Cars Crossed         /" + Car_Count[GamePlay.subLevel];

		// Level 1 has no level number or countdown, so those labels are scaled to zero and the
		// time text is moved and shrunk to hold the best score.
		if (GamePlay.level == 1) {
			label_level.transform.localScale = Vector3.zero;
			text_level.transform.localScale = Vector3.zero;
			
			label_time.transform.localPosition = new Vector3 (10, label_time.transform.localPosition.y,
		                                                  label_time.transform.localPosition.z);
			text_time.transform.localPosition = new Vector3 (text_time.transform.localPosition.x, 19.61182f,
		                                                 text_time.transform.localPosition.z);
			text_time.transform.localScale = new Vector3 (.25f, .25f, .25f);
			text_cc.text = "Cars Crossed:";
			text_cars.text = string.Empty;
		}

        // Static lists survive scene loads, so cars from a previous scene have to be dropped
        // before new ones are added.
        clearLists();

        cube = GameObject.Find("Cube");

        // Signals are found by name with suffixes 0 to count-1. With 3 tracks it looks up
        // Train_Left_Alert0 to Train_Left_Alert2 and the matching right ones.
        TrainManager.total_tracks = Track_Count[GamePlay.subLevel];
        Train_Signal_left = new GameObject[TrainManager.total_tracks];
        Train_Signal_right = new GameObject[TrainManager.total_tracks];
        for (int i = 0; i < TrainManager.total_tracks; i++)
        {
            Train_Signal_left[i] = GameObject.Find("Train_Left_Alert" + i);
            Train_Signal_right[i] = GameObject.Find("Train_Right_Alert" + i);
        }

        start_time = Time.realtimeSinceStartup;

        carcount = Car_Count[GamePlay.subLevel];
        // For levels 1 and 2 the count is raised by 100000 so it stays far above zero. The
        // carcount < 1 end check runs only in level 0.
        if (GamePlay.level >= 1)
        {
            carcount += 100000;
        }

        HUDScript.init();//Prefab
        
        // A zero scale hides the loading camera once the scene is ready. Level_incrementer and
        // restart set it back to one before loading a scene.
        HUDScript.LoadingCamera.transform.localScale = new Vector3(0, 0, 0);
        backstate = 0;
        ad_timer = Time.realtimeSinceStartup;

        //interstitial ad is here
        if (FirstMenu.isPaid == false) {
		    FirstMenu.themeMusic.GetComponent<AndroidGoogleAdsExample> ().LoadInterstitialAd ();
            FirstMenu.themeMusic.GetComponent<AndroidGoogleAdsExample>().SmartBottom();
            FirstMenu.themeMusic.GetComponent<AndroidGoogleAdsExample>().B2Hide();

        }
    }

    private float ad_timer;
    private bool isAd;
    /// <summary>
    /// While backstate is 1, draws a box across the top tenth of the screen with the quit prompt.
    /// </summary>
    private void OnGUI()
    {
        if (backstate == 1)
        {
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height / 10), string.Empty, skin1.box);
            GUI.Label(new Rect(Screen.width / 5, Screen.height / 40, Screen.width / 1.5f, Screen.height / 10), "Press Back Button again to Quit", skin1.label);
        }
    }
	void Update ()
    {
        //SHOWING ADS IS HERE
        if (FirstMenu.isPaid == false) {

            // isAd true means the banner is showing. After 10 seconds shown it is hidden, and
            // after 20 seconds hidden it is refreshed and shown, which gives a 30 second cycle.
            // The timer and flag change even when the ad controller is not initialised, and
            // exceptions are ignored so ad errors do not stop the frame.
            if (isAd) { //showing
                if (Time.realtimeSinceStartup > ad_timer + 10f) {
                    try {
                        if (SA_Singleton<AndroidAdMobController>.instance.IsInited) {

                            FirstMenu.themeMusic.GetComponent<AndroidGoogleAdsExample>().B2Hide();
                        }
                    } catch (System.Exception e) {
                    }

                    ad_timer = Time.realtimeSinceStartup;
                    isAd = !isAd;
                }
            } 
            else { //hiding

                if (Time.realtimeSinceStartup > ad_timer + 20f) {
                    try {
                        if (SA_Singleton<AndroidAdMobController>.instance.IsInited)
                        {
                            FirstMenu.themeMusic.GetComponent<AndroidGoogleAdsExample>().B2Refresh();
                            FirstMenu.themeMusic.GetComponent<AndroidGoogleAdsExample>().B2Show();

                        }
                    } catch (System.Exception e) {
                    }
                    ad_timer = Time.realtimeSinceStartup;
                    isAd = !isAd;
               }
            }
        }

        //keybutton
        if (backstate == 0)
        {
            // On Android the back button arrives as KeyCode.Escape. The first release arms the
            // quit prompt and starts a two-second window.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                backstate = 1;
                back_timer = Time.realtimeSinceStartup;
            }
        }
        else if (backstate == 1)
        {
            // Taken together, the two tests pass only while less than two seconds have passed
            // since the first press.
            if (Time.realtimeSinceStartup < back_timer + 2 || (back_timer + 1) > Time.realtimeSinceStartup)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    // A second press quits to the menu. It resets the score, tells the opponent
                    // "end" in multiplayer, and for unpaid users with an initialised ad controller
                    // hides the banner. It shows an interstitial when Random.Range(0, 7) returns 5
                    // or 6, two chances in seven.
                    Score = 0;
					if (GamePlay.level == 2)
					{
						FirstMenu.themeMusic.GetComponent<MultiScript>().SendData("end");
					}
					try {
						if (FirstMenu.isPaid == false) {
							if (SA_Singleton<AndroidAdMobController>.instance.IsInited) {

                                FirstMenu.themeMusic.GetComponent<AndroidGoogleAdsExample>().B2Hide();

							if (Random.Range(0, 7) >= 5) {
								FirstMenu.themeMusic.GetComponent<AndroidGoogleAdsExample>().ShowInterstitialAd();
							}
						}
                        }
					} catch (System.Exception e) {
					}
                    Application.LoadLevel("MenuFinal");
                }
            }
            // After two seconds without a second press, the prompt closes and the next press
            // starts over.
            if (Time.realtimeSinceStartup > (back_timer) + 2) backstate = 0;
        }

        // The HUD differs by mode. Level 1 shows the score and best, and calls CheckScore every
        // frame so a new record is saved as soon as it happens. Level 0 shows the sublevel counted
        // from 1, the time left and the cars crossed. Level 2 shows both scores and the time.
        if (GamePlay.level == 1) {
			CheckScore (Score);
			text_cars.text = " " + Score;
			label_time.text = "               Best:";
			text_time.text = " " + highscore[GamePlay.subLevel];
		}else if (GamePlay.level == 0) {
			text_level.text = string.Empty + (GamePlay.subLevel+1);
			text_time.text = string.Empty + time_left;
			// The cars text stops updating once Score passes the target. With a target of 3, it
			// never shows more than 3.
			if (Score <= Car_Count[GamePlay.subLevel])
			{
            text_cars.text = " " + Score;
			}
		} else if (GamePlay.level == 2) {
			text_cc.text = "Your Score:" + Score + "  Opponent Score:" + opponent_score;
			text_time.text = "Time Left:" + time_left;
		}
		
        if (game_state == Constant.IN_GAME_STATE)
        {

			if (GamePlay.level == 2) {
				spawn_interval = 2;
			}
			else {
				spawn_interval = Duration[GamePlay.subLevel];
			}
            // Spawns once the interval has passed since the last spawn. When that direction
            // already has two cars in its pre list the spawn is skipped, and because only
            // createCar resets timer, it is tried again on the next frame.
            if (Time.realtimeSinceStartup - timer > spawn_interval)
            {
                // The integer Random.Range excludes its upper bound, so the direction is 0 or 1
                // and the texture is 1 to 3, which selects the resources "car1" to "car3".
                select_direction = Random.Range(0, 2);
                select_texture = Random.Range(1, 4);
    			if (select_direction == 0) {
                    
    					if (pre_down.Count < 2) {
    						createCar(select_direction);
    					}
    			}
    			else {
                  
    					if (pre_up.Count < 2) {
    						createCar(select_direction);
    
    					}
    			}

            }
            if (GamePlay.level == 0) {
                // The remainder is truncated to whole seconds. With a 60 second limit and 12.7
                // seconds elapsed, time_left is 47.
                time_left = (int)(Time_limit[GamePlay.subLevel] - (Time.realtimeSinceStartup - start_time));
				if (start_time + Time_limit [GamePlay.subLevel] < Time.realtimeSinceStartup) {
				
					endGame ();
				}

				// A win ends the game early once carcount falls below one.
				if (carcount < 1) {
					endGame ();
				}

			} else if (GamePlay.level == 2) {

				// Multiplayer rounds always last 180 seconds, whatever the sublevel.
				time_left = (int)(180 - (Time.realtimeSinceStartup - start_time));
				if (start_time + 180 < Time.realtimeSinceStartup) {
					endGame ();
				}

			}
        }
		
    }
    
    private float back_timer;
    /// <summary>
    /// Writes to memory and PlayerPrefs only when the score is strictly higher, so an equal score
    /// saves nothing. Returns whether a new record was set.
    /// </summary>
    public static bool CheckScore(int score)
	{
		if (score > highscore[GamePlay.subLevel])
		{
			highscore[GamePlay.subLevel] = score;
			PlayerPrefs.SetInt("High_Score" + GamePlay.subLevel, score);
			return true;
		}
		return false;
	}

    public static int previousHigh;

    /// <summary>
    /// Update sets these before calling createCar, which reads select_texture from here.
    /// </summary>
    public static int select_direction;
    public static int select_texture;

    /// <summary>
    /// Clones the Cube template, textures its "polySurface23" child and attaches Move. Direction 0
    /// places the car at the down spawn, turns it 180 degrees about Y and adds it to the down
    /// lists; any other value uses the up spawn and the up lists. Resets the spawn timer.
    /// </summary>
    private void createCar(int _direction)
    {
        GameObject c = (GameObject)GameObject.Instantiate(cube);

        c.name = "carr" + start;
        c.transform.FindChild("polySurface23").renderer.material.mainTexture = Resources.Load<Texture2D>("car" + select_texture);
        c.AddComponent<Move>();
        if (_direction == 0)
        {

            c.transform.position = spawn_point_down.transform.position;
            c.transform.Rotate(0, -180, 0);
            goingdown_total.Add(c);
            pre_down.Add(c);
        }
        else
        {
            c.transform.position = spawn_point_up.transform.position;
            pre_up.Add(c);
            goingup_total.Add(c);
        }
        c.GetComponent<Move>().direction = _direction;
        timer = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// True when any down-going car is within 3.8 units of the gate. When isDown is false it
    /// returns false without scanning.
    /// </summary>
    public static bool checkProximity(GameObject gate, bool isDown)
    {
        if (isDown)
        {
            for (int i = 0; i < goingdown_total.Count; i++)
            {
                if (Vector3.Distance(goingdown_total[i].transform.position, gate.transform.position) < 3.8f)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same 3.8 unit test over the up-going cars. It still scans only when isDown is true.
    /// </summary>
    public static bool checkProximity_up(GameObject gate, bool isDown)
    {
        if (isDown)
        {
            for (int i = 0; i < goingup_total.Count; i++)
            {
                if (Vector3.Distance(goingup_total[i].transform.position, gate.transform.position) < 3.8f)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when another down-going car is within 5 units and this car's z is greater than that
    /// car's z. The car itself is skipped by reference.
    /// </summary>
    public static bool distance_down(GameObject car)
    {

        for (int i = 0; i < goingdown_total.Count; i++)
        {
            if (goingdown_total[i] != car && Vector3.Distance(goingdown_total[i].transform.position, car.transform.position) < 5)
            {
                if (car.transform.position.z > goingdown_total[i].transform.position.z)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Mirror of distance_down for up-going cars: true when another car is within 5 units and this
    /// car's z is smaller.
    /// </summary>
    public static bool distance_up(GameObject car)
    {

        for (int i = 0; i < goingup_total.Count; i++)
        {
            if (goingup_total[i] != car && Vector3.Distance(goingup_total[i].transform.position, car.transform.position) < 5)
            {
                if (car.transform.position.z < goingup_total[i].transform.position.z)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans the list by index and calls RemoveAt on each entry equal to the car.
    /// </summary>
    public static void RemoveInList(GameObject car, List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (car == list[i])
            {
                list.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Checks both the down and the up lists. True when any car is within 5 units of the train and
    /// the train's z minus the car's z is below 5.
    /// </summary>
    public static bool Check_distance_down(GameObject train)
    {
        for (int i = 0; i < goingdown_total.Count; i++)
        {
            if ((train.transform.position.z - goingdown_total[i].transform.position.z < 5) && Vector3.Distance(train.transform.position, goingdown_total[i].transform.position) < 5)
                return true;
        }

        for (int i = 0; i < goingup_total.Count; i++)
        {
            if ((train.transform.position.z - goingup_total[i].transform.position.z < 5) && Vector3.Distance(train.transform.position, goingup_total[i].transform.position) < 5)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Adds showAdDelay to "theme" and lowers the sound, ignoring any exception so the result below
    /// is still set. In level 0, the result is a win when carcount is zero or less and a loss
    /// otherwise.
    /// </summary>
    public static void endGame() {
		try{
			GameObject.Find("theme").AddComponent<showAdDelay>();
			VolumeAdjust.reduceSound(0);
		} catch(System.Exception e){
		}
        if (GamePlay.level == 0) {
		if (carcount <= 0) {
			game_state = (int)GameState.Running;
			HUDScript.won = (int)WinOrLose.Win;
		} else{
			game_state = (int)GameState.Running;
			HUDScript.won = (int)WinOrLose.Lose;
			}
		} else if (GamePlay.level == 1) {
			game_state = (int)GameState.Over;
		} else if (GamePlay.level == 2)
        {
            // 0 means this side finished first, so the opponent is sent "end". OppCrash adds a
            // point. OppWin compares scores: higher adds a point and becomes PlayerWin, equal
            // becomes Tie, lower stays OppWin, and "end" is sent in each case.
            game_state = (int)GameState.MultiOver;
				if(multi_game_end_state == 0){
					FirstMenu.themeMusic.GetComponent<MultiScript>().SendData("end");
				}else if(multi_game_end_state == (int)MultiGameEndState.OppCrash){
					MultiMenu.setScore(MultiMenu.getScore() + 1);
					
				}else if (multi_game_end_state == (int)MultiGameEndState.OppWin) {
					if(Score > opponent_score){
						MultiMenu.setScore(MultiMenu.getScore() + 1);
						multi_game_end_state = (int)MultiGameEndState.PlayerWin;
					}else if(Score == opponent_score){
						multi_game_end_state = (int)MultiGameEndState.Tie;
					}
					FirstMenu.themeMusic.GetComponent<MultiScript>().SendData("end");
				}
			}
    }

    /// <summary>
    /// Loads Scene[GamePlay.subLevel], so the sublevel has to be set to the target before the call.
    /// Unlike restart, it keeps Score.
    /// </summary>
    public static void Level_incrementer()
    {
        clearLists();

        start_time = Time.realtimeSinceStartup;

        HUDScript.ReportCamera.transform.localScale = new Vector3(0, 0, 0);
        HUDScript.LoadingCamera.transform.localScale = new Vector3(1, 1, 1);

        Move.hit = false;

        game_state = Constant.IN_GAME_STATE;

        carcount = Car_Count[GamePlay.subLevel];
        Application.LoadLevel(Scene[GamePlay.subLevel]);
    }

    /// <summary>
    /// Reloads the current scene index after resetting the lists, the score, the clock and the car
    /// target.
    /// </summary>
    public static void restart()
    {
        clearLists();

        Score = 0;

        start_time = Time.realtimeSinceStartup;


        HUDScript.ReportCamera.transform.localScale = new Vector3(0, 0, 0);
        HUDScript.LoadingCamera.transform.localScale = new Vector3(1, 1, 1);

        game_state = Constant.IN_GAME_STATE;
        Move.hit = false;

        carcount = Car_Count[GamePlay.subLevel];
        Application.LoadLevel(Application.loadedLevel);

    }
    /// <summary>
    /// The same resets as restart, except for carcount, without loading a scene. Any exception is
    /// ignored.
    /// </summary>
    public static void resetValues() {
        try {
            clearLists();
            Score = 0; //Resetting the score
            start_time = Time.realtimeSinceStartup; //restart the time here.

            HUDScript.ReportCamera.transform.localScale = new Vector3(0, 0, 0);
            HUDScript.LoadingCamera.transform.localScale = new Vector3(1, 1, 1);

            game_state = Constant.IN_GAME_STATE;
            Move.hit = false;
        } catch (System.Exception e) { }
    }

    /// <summary>
    /// Empties all eight shared car lists. Start and the scene-changing helpers call this so that
    /// no cars from a previous scene remain.
    /// </summary>
    public static void clearLists()
    {
        goingdown_total.Clear();

        pre_down.Clear();
        mid_down.Clear();
        post_down.Clear();

        goingup_total.Clear();

        pre_up.Clear();
        mid_up.Clear();
        post_up.Clear();
    }

    public void OnApplicationQuit(){

		try{
			// Reports the seconds since startup, truncated to a long.
			SA_Singleton<AndroidGoogleAnalytics>.instance.SendTiming("Game Time",(long)Time.time);
		}catch(System.Exception e){}

	}

    //multi player updates
    public static void updateOpponentScore(int _score) {//to get the score of opponent
        // Applies only in MultiScene. It stores the score and asks the ScoreIncrement on
        // hud_parent to refresh; hud_parent is set in Start only when the level is 2.
        if (Application.loadedLevelName == "MultiScene") {
            opponent_score = _score;
            hud_parent.GetComponent<ScoreIncrement>().scoreUpdate();
        }
    }
    public static void sendScore(int _score) {//to send the score of player to opponent
        // The score is sent as plain decimal text, so 7 goes as "7", over the same channel that
        // carries "end".
        if (Application.loadedLevelName == "MultiScene") {
            FirstMenu.themeMusic.GetComponent<MultiScript>().SendData("" + _score);
        }
    }
}
