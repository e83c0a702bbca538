/*
 * Runs the match-end code in the test's own process. InMatch resets the static match state with
 * the given scores and a win count of 0, and Receive hands text to the theme's MultiScript as a
 * network package. Each test then reads the end state and the win count.
 */
using System.Text;
using Xunit;

/// <summary>How a match is settled, with the game run in this process.</summary>
public class MatchEndTests
{
	static void InMatch (int score, int theirs)
	{
		Play.Menu ();
		GamePlay.level = 2;
		MainScript.game_state = 0;
		MainScript.multi_game_end_state = 0;
		MainScript.Score = score;
		MainScript.opponent_score = theirs;
		MultiMenu.setScore (0);
	}

	static void Receive (string text)
	{
		FirstMenu.themeMusic.GetComponent<MultiScript> ().OnGCDataReceived (new GP_RTM_Network_Package { buffer = Encoding.UTF8.GetBytes (text), participantId = "" });
	}

	[Fact]
	public void TheirEndBeforeOurTimeIsUpIsSettledWhenItEnds ()
	{
		InMatch (3, 1);
		Receive ("end");
		Assert.Equal (0, MainScript.game_state);
		// Their end is only noted while our round runs; endGame then compares 3 to 1 and counts
		// one win, while 1 to 1 is a tie that counts none.
		MainScript.endGame ();
		Assert.Equal ((int)MultiGameEndState.PlayerWin, MainScript.multi_game_end_state);
		Assert.Equal (1, MultiMenu.getScore ());

		InMatch (1, 1);
		Receive ("end");
		MainScript.endGame ();
		Assert.Equal ((int)MultiGameEndState.Tie, MainScript.multi_game_end_state);
		Assert.Equal (0, MultiMenu.getScore ());
	}

	[Fact]
	public void AfterOurTimeIsUpTheirEndComparesTheScoresAndAWinIsCountedOnce ()
	{
		InMatch (4, 2);
		MainScript.endGame ();
		Assert.Equal (0, MainScript.multi_game_end_state);
		Receive ("end");
		// A repeated end changes nothing more, so the count stays at 1; the same holds for a
		// repeated lost below.
		Receive ("end");
		Assert.Equal ((int)MultiGameEndState.PlayerWin, MainScript.multi_game_end_state);
		Assert.Equal (1, MultiMenu.getScore ());

		InMatch (0, 2);
		MainScript.endGame ();
		Receive ("end");
		Assert.Equal ((int)MultiGameEndState.OppWin, MainScript.multi_game_end_state);
		Assert.Equal (0, MultiMenu.getScore ());
	}

	[Fact]
	public void TheirCrashIsCountedOnce ()
	{
		InMatch (0, 5);
		Receive ("lost");
		Receive ("lost");
		Assert.Equal ((int)MultiGameEndState.OppCrash, MainScript.multi_game_end_state);
		Assert.Equal ((int)GameState.MultiOver, MainScript.game_state);
		Assert.Equal (1, MultiMenu.getScore ());
	}
}
