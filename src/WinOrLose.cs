using UnityEngine;

// The values of HUDScript.won; 0 means no result is pending.
public enum WinOrLose {
	Lose = 1,
	Win = 2
}
