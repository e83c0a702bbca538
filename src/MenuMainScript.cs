/*
 * Spawns cars for a background crossing in a menu scene. Start clears MainScript's shared lists,
 * finds the Cube template, the train objects and the signal pairs for the current sublevel's track
 * count from MainScript.Track_Count, and starts the clock. While this class's game_state equals
 * Constant.IN_GAME_STATE, Update hides the report camera and tries a spawn every 10 seconds.
 * createCar fills MainScript's lists, while the static helpers here mostly read this class's own
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMainScript : MonoBehaviour
{

    /// <summary>
    /// Appended to each spawned car's name via MainScript.start; this field is not read here.
    /// </summary>
    public static int start = 1;

    /// <summary>
    /// Update spawns only while this equals Constant.IN_GAME_STATE. It is separate from
    /// MainScript.game_state, and nothing in this class assigns it.
    /// </summary>
    public static int game_state;
    public static GameObject cube;
    public static GameObject Train_Left_Alert0;
    public static GameObject Train_Right_Alert0;

    public GameObject spawn_point_up;
    public GameObject spawn_point_down;


    /// <summary>
    /// Realtime of the last spawn, set by createCar. It starts at zero, so the first spawn comes
    /// once realtime passes 10 seconds.
    /// </summary>
    private float timer;

    //Train obj
    private GameObject Train;
    private GameObject train_spawn;

    //Train
    private int Train_move;
    public static GameObject[] Train_Signal_right;
    public static GameObject[] Train_Signal_left;

    public static int Score;
    public static float start_time;
    public static float time_left;
    public static int level;
    public static int carcount;

    public static List<GameObject> goingdown_total = new List<GameObject>();

    public static List<GameObject> pre_down = new List<GameObject>();
    public static List<GameObject> mid_down = new List<GameObject>();
    public static List<GameObject> post_down = new List<GameObject>();

    public static List<GameObject> goingup_total = new List<GameObject>();

    public static List<GameObject> pre_up = new List<GameObject>();
    public static List<GameObject> mid_up = new List<GameObject>();
    public static List<GameObject> post_up = new List<GameObject>();

    /// <summary>
    /// Scene names by index, 18 entries, in runs of TrainCrossing11 to TrainCrossing14.
    /// </summary>
    public static string[] Scene = new string[] {"TrainCrossing11","TrainCrossing11","TrainCrossing11","TrainCrossing11",
       "TrainCrossing12","TrainCrossing12","TrainCrossing12",
       "TrainCrossing12","TrainCrossing13","TrainCrossing13","TrainCrossing13",
       "TrainCrossing13","TrainCrossing13","TrainCrossing14","TrainCrossing14",
       "TrainCrossing14","TrainCrossing14","TrainCrossing14"};
      
    void Start()
    {

        MainScript.clearLists();

        cube = GameObject.Find("Cube");
        Train = GameObject.Find("Train");
        train_spawn = GameObject.Find("train_spawn");

        TrainManager.total_tracks = MainScript.Track_Count[GamePlay.subLevel];
        Train_Signal_left = new GameObject[TrainManager.total_tracks];
        Train_Signal_right = new GameObject[TrainManager.total_tracks];
        for (int i = 0; i < TrainManager.total_tracks; i++)
        {
            Train_Signal_left[i] = GameObject.Find("Train_Left_Alert" + i);
            Train_Signal_right[i] = GameObject.Find("Train_Right_Alert" + i);

        }

        start_time = Time.realtimeSinceStartup;

        // A fixed count of 10, independent of the sublevel tables.
        carcount = 10;

    }



    void Update()
    {

        if (game_state == Constant.IN_GAME_STATE)
        {
            HUDScript.ReportCamera.transform.localScale = new Vector3(0, 0, 0);

            // A spawn is attempted every 10 seconds. When MainScript's pre list for the chosen
            // direction already holds two cars the spawn is skipped and retried on the next frame,
            // because timer changes only in createCar.
            if (Time.realtimeSinceStartup - timer > 10)
            {
                int direction = Random.Range(0, 2);

                if (direction == 0)
                {

                    if (MainScript.pre_down.Count < 2)
                    {
                        createCar(direction);
                    }
                }
                else
                {
                    if (MainScript.pre_up.Count < 2)
                    {
                        createCar(direction);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Like MainScript.createCar, but it keeps the template's texture. The car goes into
    /// MainScript's down or up lists by direction, and the spawn timer is reset.
    /// </summary>
    private void createCar(int _direction)
    {

        GameObject c = (GameObject)GameObject.Instantiate(cube);
       
		c.name = "carr" + MainScript.start;
		
        c.AddComponent<Move>();

        if (_direction == 0)
        {

            c.transform.position = spawn_point_down.transform.position;
            c.transform.Rotate(0, -180, 0);
            MainScript.goingdown_total.Add(c);
            MainScript.pre_down.Add(c);
        }
        else
        {
            c.transform.position = spawn_point_up.transform.position;
            MainScript.pre_up.Add(c);
            MainScript.goingup_total.Add(c);
        }
        c.GetComponent<Move>().direction = _direction;
        timer = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// True when a down-going car in this class's list is within 3.8 units of the gate. It returns
    /// false when isDown is false.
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
    /// Same 3.8 unit test over this class's up list, also scanned only when isDown is true.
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
    /// True when another car in this class's down list is within 5 units and this car's z is
    /// greater than that car's.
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
    /// Mirror for this class's up list: a nearby car with a larger z than this one returns true.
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
    /// Counts through this class's lists. The z difference is read from MainScript's lists at the
    /// same index, and the distance from this class's lists.
    /// </summary>
    public static bool Check_distance_down(GameObject train)
    {
        for (int i = 0; i < goingdown_total.Count; i++)
        {
            if ((train.transform.position.z - MainScript.goingdown_total[i].transform.position.z < 5) && Vector3.Distance(train.transform.position, goingdown_total[i].transform.position) < 5)
                return true;
        }

        for (int i = 0; i < goingup_total.Count; i++)
        {
            if ((train.transform.position.z - MainScript.goingup_total[i].transform.position.z < 5) && Vector3.Distance(train.transform.position, goingup_total[i].transform.position) < 5)
                return true;
        }

        return false;
    }


    /// <summary>
    /// Empties this class's eight lists. Start clears MainScript's lists instead.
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

}
