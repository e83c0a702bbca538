/*
 * Runs the level select screen. Start reads the saved open counts from PlayerPrefs and labels the
 * campaign buttons. Update turns a click's raycast hit into a level and a sublevel, and Play
 * stores them in GamePlay, resets MainScript and loads that sublevel's scene. Escape goes back to
 * the menu.
 */
using UnityEngine;

/// <summary>
/// The level select screen. Level1..Level28 start the campaign's sublevels and Map1..Map4 the
/// endless maps; each level keeps how many of its sublevels are open.
/// </summary>
public class LevelManager : MonoBehaviour {
	/// <summary>
	/// Indexed by GamePlay.level, each entry is how many sublevels are open: 1 opens only the first
	/// campaign sublevel, and 4 opens every map.
	/// </summary>
	public static int[] subLevelsUnlocked = new int[] { 1, 4 };
	public static int[] maxSubLevels = new int[] { 28, 4 };
	GameObject LoadingCamera;
	Ray r;
	RaycastHit rh;

	void Start () {
		LoadLevels ();
		LoadingCamera = GameObject.Find ("Loading Camera");
		LoadingCamera.transform.localScale = new Vector3 (0, 0, 0);
		for (int i = 0; i < maxSubLevels [0]; i++) {
			TextMesh text = GameObject.Find ("Level" + (i + 1)).GetComponent<TextMesh> ();
			if (i < subLevelsUnlocked [0])
				text.text = string.Empty + (i + 1);
			else
				text.text = "Locked";
		}
	}

	public static void LoadLevels () {
		for (int i = 0; i < subLevelsUnlocked.Length; i++) {
			if (PlayerPrefs.HasKey ("SubLevelsUnlocked" + i))
				subLevelsUnlocked [i] = PlayerPrefs.GetInt ("SubLevelsUnlocked" + i);
		}
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ((int)Levels.Menu);
		}
		if (Input.GetMouseButtonDown (0)) {
			r = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (r, out rh)) {
				string button = rh.collider.gameObject.name;
				// Button names end in a 1-based number, so Level12 gives level 0, sublevel 11, and
				// Map2 gives level 1, sublevel 1.
				if (button.StartsWith ("Level"))
					Play (0, int.Parse (button.Substring (5)) - 1);
				else if (button.StartsWith ("Map"))
					Play (1, int.Parse (button.Substring (3)) - 1);
			}
		}
	}

	// A locked sublevel starts nothing.
	void Play (int level, int subLevel) {
		if (subLevel >= subLevelsUnlocked [level])
			return;
		GamePlay.level = level;
		GamePlay.subLevel = subLevel;
		LoadingCamera.transform.localScale = new Vector3 (1, 1, 1);
		MainScript.resetValues ();
		Application.LoadLevel (MainScript.Scene [subLevel]);
	}
}
