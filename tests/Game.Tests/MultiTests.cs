/*
 * Plays multiplayer through command strings: peer commands stand for the other player joining,
 * inviting, sending text or leaving, and dialog or button commands answer prompts. Each check
 * reads the log of one command, counted from 1. Match takes eight commands, so what follows it
 * starts at step 9, and OpenAll adds four more.
 */
using System.IO;
using Xunit;

public class MultiTests
{
	// Quick match with Bob, up to the first frames of the match (8 commands).
	const string Match = "tap StartButtonMulti; tap StartButton; wait 1; peer join Bob; wait 1; tap HowStartButton; peer send start_game_now; wait 1";
	const string OpenAll = "tap GateRightStartPivot; tap GateLeftStartPivot; tap GateRightEndPivot; tap GateLeftEndPivot";

	[Fact]
	public void QuickMatchStartsWhenTheOtherPlayerHasJoined ()
	{
		// Step 5 taps HowStartButton before anyone has joined and finds it hidden. Once the peer
		// has joined, the tap at step 8 sends start_game, and the peer's start_game_now at step 9
		// loads the match.
		string output = Play.Run ("tap StartButtonMulti; tap StartButton; wait 1; show; tap HowStartButton; peer join Bob; wait 1; tap HowStartButton; peer send start_game_now");
		Assert.Contains ("preloader shown: Connecting", Play.Step (output, 2));
		Assert.Contains ("room: created", Play.Step (output, 3));
		Assert.Contains ("preloader hidden", Play.Step (output, 3));
		Assert.Contains ("text Wins: Wins : 0", Play.Step (output, 4));
		Assert.Contains ("nothing visible is named HowStartButton", Play.Step (output, 5));
		Assert.Contains ("data sent: start_game", Play.Step (output, 8));
		Assert.Contains ("scene loaded: MultiScene", Play.Step (output, 9));
	}

	[Fact]
	public void AnInvitationAcceptedFromTheMainMenuJoinsTheRoomInTheMultiplayerMenu ()
	{
		// The invite at step 2 raises a dialog; yes at step 3 loads MultiMenu and joins the
		// inviter's room, whose status the show at step 5 prints.
		string output = Play.Run ("wait 1; peer invite Carol; dialog yes; wait 1; show");
		Assert.Contains ("dialog: Invite", Play.Step (output, 2));
		Assert.Contains ("scene loaded: MultiMenu", Play.Step (output, 3));
		Assert.Contains ("room: joined the room of Carol", Play.Step (output, 3));
		Assert.Contains ("n:Carol | Room Status: | ROOM_STATUS_ACTIVE", Play.Step (output, 5));
	}

	[Fact]
	public void InviteFriendsOpensTheBoxAndARefusedInvitationOpensTheInbox ()
	{
		// The first tap loads MultiMenu, where the second tap at step 2 opens the invitation box.
		// The room is made during the wait at step 3, and no to the invite at step 5 opens the
		// inbox.
		string output = Play.Run ("tap StartButtonMulti; tap StartButtonMulti; wait 1; peer invite Carol; dialog no");
		Assert.Contains ("invitation box opened", Play.Step (output, 2));
		Assert.Contains ("room: created", Play.Step (output, 3));
		Assert.Contains ("waiting room opened", Play.Step (output, 3));
		Assert.Contains ("invitation inbox opened", Play.Step (output, 5));
	}

	[Fact]
	public void TheirStartGameAsksAndTheAnswerIsSent ()
	{
		// The peer's start_game at step 4 asks; no at step 5 sends decline, and the peer's decline
		// at step 6 is toasted. Yes to the next ask at step 8 sends start_game_now and loads the
		// match.
		string output = Play.Run ("tap StartButtonMulti; tap StartButton; peer join Bob; peer send start_game; dialog no; peer send decline; peer send start_game; dialog yes");
		Assert.Contains ("dialog: Start Game ?", Play.Step (output, 4));
		Assert.Contains ("data sent: decline", Play.Step (output, 5));
		Assert.Contains ("toast: Request Declined, the oppenent is not ready yet !", Play.Step (output, 6));
		Assert.Contains ("data sent: start_game_now", Play.Step (output, 8));
		Assert.Contains ("scene loaded: MultiScene", Play.Step (output, 8));
	}

	[Fact]
	public void ScoresAreSentAndTheirsShownWithTheRisingPlusOne ()
	{
		// Step 9 gives the peer a score of 3 and step 10 shows it. After the barriers open, seed 1
		// scores during the 8.5 s wait at step 15, which sends our score of 1.
		string output = Play.Run (Match + "; peer send 3; show; " + OpenAll + "; wait 8.5", seed: 1);
		string shown = Play.Step (output, 10);
		Assert.Contains ("text label_cars_crossed: Your Score:0  Opponent Score:3", shown);
		Assert.Contains ("text +1: +1", shown);
		Assert.Contains ("text feed_timeleft: Time Left:17", shown);
		Assert.Contains ("data sent: 1", Play.Step (output, 15));
	}

	[Fact]
	public void TheirCrashIsAWinCountedAndKeptToTheNextStart ()
	{
		string prefs = Play.NewPrefs ();
		// The peer's lost at step 9 is a win, shown at step 11. Home at step 12 returns to
		// MultiMenu, and a second run on the same prefs shows the saved win.
		string output = Play.Run (Match + "; peer send lost; wait 1; show; tap HomeButton", prefs);
		Assert.Contains ("text Text_Info: Your opponent crashed! |  You win", Play.Step (output, 11));
		Assert.Contains ("scene loaded: MultiMenu", Play.Step (output, 12));
		Assert.Contains ("MultiWins=1", File.ReadAllText (prefs));
		Assert.Contains ("text Wins: Wins : 1", Play.Run ("tap StartButtonMulti; tap HowTOPlayButton; wait 0.1; show", prefs));
	}

	[Fact]
	public void ACrashHereSendsLostAndRetryAsksForANewGame ()
	{
		// With seed 1 the 12 s wait at step 13 ends in our crash, which sends lost; Retry at step
		// 15 sends start_game, shows the preloader and reloads MultiMenu.
		string output = Play.Run (Match + "; " + OpenAll + "; wait 12; show; tap RestartButton", seed: 1);
		Assert.Contains ("data sent: lost", Play.Step (output, 13));
		Assert.Contains ("text Text_Info: You Crashed", Play.Step (output, 14));
		string retry = Play.Step (output, 15);
		Assert.Contains ("data sent: start_game", retry);
		Assert.Contains ("preloader shown", retry);
		Assert.Contains ("scene loaded: MultiMenu", retry);
	}

	[Fact]
	public void TimeUpSendsEndAndWaitsForTheirs ()
	{
		// When time is up during the wait at step 10 we send end and wait. The peer's end at step
		// 12 settles the match against their 2 for the show at step 14.
		string output = Play.Run (Match + "; peer send 2; wait 180; show; peer send end; wait 1; show");
		Assert.Contains ("data sent: end", Play.Step (output, 10));
		Assert.Contains ("text Text_Info: Waiting...", Play.Step (output, 11));
		Assert.Contains ("text Text_Info: Your opponent scored more than you", Play.Step (output, 14));
	}

	[Fact]
	public void TheirEndBeforeTimeUpIsAnsweredWithOursAtTimeUp ()
	{
		// Their end at step 10 comes first; ours is sent only when the 180 s wait at step 11 runs
		// out, and the result is shown at step 12.
		string output = Play.Run (Match + "; peer send 1; peer send end; wait 180; show");
		Assert.Contains ("data sent: end", Play.Step (output, 11));
		Assert.Contains ("text Text_Info: Your opponent scored more than you", Play.Step (output, 12));
	}

	[Fact]
	public void OfflineNoRoomIsMadeAndTheFailureIsToasted ()
	{
		// Without a connection, step 3 toasts the failure and no room is made anywhere in the run.
		string output = Play.Run ("tap StartButtonMulti; tap StartButton; wait 1", options: "--offline");
		Assert.Contains ("toast: Failed, Please check your Internet Connection !", Play.Step (output, 3));
		Assert.DoesNotContain ("room: created", output);
	}

	[Fact]
	public void HowBackButtonLeavesTheRoom ()
	{
		// HowBackButton at step 4 leaves the room, and the leaving is toasted during the wait at
		// step 5.
		string output = Play.Run ("tap StartButtonMulti; tap StartButton; wait 1; tap HowBackButton; wait 1");
		Assert.Contains ("room: left", Play.Step (output, 4));
		Assert.Contains ("toast: On Room Left", Play.Step (output, 5));
	}

	[Fact]
	public void TheirLeavingMidMatchIsAWinWhenAheadElseBackToTheMenu ()
	{
		// In the first run, seed 1 scores during the 8.5 s at step 13, so the peer leaving at step
		// 14 ends the match as a win by score, shown at step 16. In the second run, leaving at
		// step 9, before any score, returns to MultiMenu.
		string ahead = Play.Run (Match + "; " + OpenAll + "; wait 8.5; peer leave; wait 1; show", seed: 1);
		Assert.Contains ("text Text_Info: You scored more than your opponent", Play.Step (ahead, 16));
		string level = Play.Run (Match + "; peer leave");
		Assert.Contains ("scene loaded: MultiMenu", Play.Step (level, 9));
	}

	[Fact]
	public void LeaderboardsAreShownWhenConnectedElseNotConnected ()
	{
		// Saved wins of 2 are submitted and the board is shown at step 4. In the endless run,
		// boards load at step 4 and the crash's score is submitted at step 10. Offline, login
		// fails during the first wait and step 4 toasts that there is no connection.
		string multi = Play.Run ("wait 1; tap StartButtonMulti; wait 1; tap play_bg", Play.NewPrefs ("MultiWins=2\n"));
		Assert.Contains ("leaderboard: 2 submitted to LEADERBOARD_MULTI_PLACEHOLDER", Play.Step (multi, 4));
		Assert.Contains ("leaderboard: LEADERBOARD_MULTI_PLACEHOLDER shown, best score 2", Play.Step (multi, 4));
		string endless = Play.Run ("wait 1; tap StartButton; tap Map1; wait 1; " + OpenAll + "; wait 90; tap play_bg", seed: 4);
		Assert.Contains ("leaderboard: boards loaded", Play.Step (endless, 4));
		Assert.Contains ("submitted to LEADERBOARD_ID_1_PLACEHOLDER", Play.Step (endless, 10));
		Assert.Contains ("leaderboard: LEADERBOARD_ID_1_PLACEHOLDER shown", Play.Step (endless, 10));
		string offline = Play.Run ("wait 1; tap StartButtonMulti; wait 1; tap play_bg", options: "--offline");
		Assert.Contains ("toast: Login Failed with code: STATUS_NETWORK_ERROR", Play.Step (offline, 1));
		Assert.Contains ("toast: NOT CONNECTED", Play.Step (offline, 4));
	}
}
