using UnityEngine;

public class GamePlay {
	// 0 campaign, 1 endless, 2 multiplayer.
	public static int level;
	public static int subLevel;

	// Moves on to the next sublevel and keeps it open.
	public static void UnlockNextLevel () {
		subLevel++;
		if (LevelManager.subLevelsUnlocked [level] < subLevel + 1) {
			LevelManager.subLevelsUnlocked [level] = subLevel + 1;
		}
		SaveLevels ();
	}

	public static void SaveLevels () {
		for (int i = 0; i < LevelManager.subLevelsUnlocked.Length; i++) {
			PlayerPrefs.SetInt ("SubLevelsUnlocked" + i, LevelManager.subLevelsUnlocked [i]);
		}
	}
}
