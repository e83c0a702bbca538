/*
 * Moves one menu train along x at speed times a per-sublevel multiplier, with y fixed at 2, while
 * MainScript.game_state is in game. Start spawns a copy of the "Alert" object, flipped when speed
 * is negative. The first time the train comes within 20 units of track_1, it plays the second
 * child audio clip with a 24 in 100 chance. It frees its track in MenuTrainManager and destroys
 * itself once past its end point.
 */
using UnityEngine;

public class MenuTrain : MonoBehaviour
{
    public Vector3 target_position;
    public float speed;
    public int track;

    private int check = 1;
    /// <summary>
    /// Indexed by GamePlay.subLevel, with 33 entries. At sublevel 2 the factor is 20, so a speed of
    /// -1 moves the train 20 units per second toward smaller x.
    /// </summary>
    public float[] TrainSpeed = new float[] { 10, 15, 20, 25, 10, 15, 20, 25, 10, 15, 20, 25, 30,
       10, 15, 20, 25, 30,  10, 15, 20, 25, 30, 10, 15, 20, 25, 30, 10, 15, 20, 25, 30 };

    void Start()
    {
		if (speed < 0) {
			GameObject trackalert = (GameObject)GameObject.Instantiate(GameObject.Find("Alert"));
			trackalert.transform.Rotate(180f, 180f, 0);
			trackalert.AddComponent<MyDestroy>();
		} else {
			GameObject trackalert = (GameObject)GameObject.Instantiate(GameObject.Find("Alert"));
			trackalert.AddComponent<MyDestroy>();
		}
    }

    void Update()
    {
        if (MainScript.game_state == Constant.IN_GAME_STATE)
        {
            transform.position = new Vector3(transform.position.x + speed * TrainSpeed[GamePlay.subLevel] * Time.deltaTime, 2f, transform.position.z);

            // check makes this run only once per train. Random.Range(0, 100) > 75 passes for 76 to
            // 99.
            if (Vector3.Distance(transform.position, GameObject.Find("track_1").transform.position) < 20 && check == 1)
            {
                AudioSource[] sounds = GetComponentsInChildren<AudioSource>();
                if (Random.Range(0, 100) > 75)
                    sounds[1].PlayOneShot(sounds[1].clip);
                check = 2;

            }
            // Negative speed ends below x 130, and positive speed ends past target_position.x. The
            // track is freed before the object is destroyed.
            if (speed < 0)
            {
                if (transform.position.x < 130)
                {
                    MenuTrainManager.FreeTrack(track);
                    Destroy(gameObject);
                }
            }
            else if (transform.position.x > target_position.x)
            {
                MenuTrainManager.FreeTrack(track);
                Destroy(gameObject);
            }
        }
    }


}
