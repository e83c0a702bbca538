/*
 * Fades the first AudioSource on this object toward 0.6 in scenes with build index above 2, and
 * back toward 1 otherwise, by one unit per second.
 */
using UnityEngine;

public class VolumeAdjust : MonoBehaviour {
	
	/// <summary>
	/// Static, so the last Start to run sets the array that play and the volume methods use.
	/// </summary>
	static AudioSource[] sounds;
	
	void Start () {
		sounds = GetComponents<AudioSource>();
	}
	
	void Update () {
		if (Application.loadedLevel > 2){
			if (sounds[0].volume > 0.6f){
				sounds[0].volume -= Time.deltaTime;
			}
		}
		else{
			if (sounds[0].volume < 1f){
				sounds[0].volume += Time.deltaTime;
			}
		}
	}
	
	public static void play(int id){
		sounds[id].PlayOneShot(sounds[id].clip);
	}
	
	public static void reduceSound(int id){
		sounds[0].volume = 0f;
	}
	
	public static void increaseSound(int id){
		sounds[0].volume = 1f;
	}
}
