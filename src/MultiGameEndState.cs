using UnityEngine;

// The values of MainScript.multi_game_end_state; 0 means the match is not settled.
public enum MultiGameEndState {
	OppCrash = 1,
	OppWin = 2,
	PlayerWin = 3,
	PlayerCrash = 4,
	Tie = 5
}
