using UnityEngine;

// The values of MainScript.game_state once a round has ended.
public enum GameState {
	Running = 1,
	Over = 2,
	MultiOver = 3
}
