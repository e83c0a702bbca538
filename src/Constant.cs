using UnityEngine;

public class Constant {
	// MainScript.game_state while a round is on.
	public const int IN_GAME_STATE = 0;
}
