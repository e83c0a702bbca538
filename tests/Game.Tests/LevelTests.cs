/*
 * Plays command strings through Play.Run and checks the log of one command with Play.Step, with
 * commands counted from 1: in the first test step 3 is the show and step 5 the Level3 tap. Prefs
 * files from Play.NewPrefs bring open sublevels and best scores into a run and are read back after
 * it. Runs that need a crash at a set point pass a seed.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Four taps, one per barrier pivot, so every barrier of the crossing opens; in step counts it
	/// takes four commands.
	/// </summary>
	const string OpenAll = "tap GateRightStartPivot; tap GateLeftStartPivot; tap GateRightEndPivot; tap GateLeftEndPivot";

	[Fact]
	public void LevelSelectStartsOpenLevelsAndMapsFromPrefsAndTheBackKeyReturns ()
	{
		string prefs = Play.NewPrefs ("SubLevelsUnlocked0=3\n");
		string output = Play.Run ("tap StartButton; wait 0.1; show; tap Level4; tap Level3; key Escape; key Escape; tap StartButton; wait 0.1; tap Map2", prefs);
		// With 3 sublevels open in the prefs, the show at step 3 numbers Level3 and marks Level4
		// Locked, so the Level4 tap at step 4 loads nothing while Level3 at step 5 loads its
		// scene.
		Assert.Contains ("text Level3: 3", Play.Step (output, 3));
		Assert.Contains ("text Level4: Locked", Play.Step (output, 3));
		Assert.DoesNotContain ("scene loaded", Play.Step (output, 4));
		Assert.Contains ("scene loaded: TrainCrossing13", Play.Step (output, 5));
		// The second Escape, step 7, leaves the level for the menu; the Map2 tap is step 10.
		Assert.Contains ("scene loaded: MenuFinal", Play.Step (output, 7));
		Assert.Contains ("scene loaded: TrainCrossing12", Play.Step (output, 10));
	}

	[Fact]
	public void CarsWaitAtClosedBarriersAndTimeRunningOutFailsTheLevel ()
	{
		// With no barrier opened, 10 s into Level1 leaves 70 on the clock, so the further 72 s run
		// past its end; the lose sound plays in that wait, step 5.
		string output = Play.Run ("tap StartButton; tap Level1; wait 10; show; wait 72; show");
		string waiting = Play.Step (output, 4);
		Assert.Contains ("text feed_level_current: 1", waiting);
		Assert.Contains ("text feed_timeleft: 70", waiting);
		// Either of the two positions is accepted for the first car.
		Assert.Matches ("object carr1 at \\((247, 2.5, 314.8|253, 2.5, 267.2)\\)", waiting);
		Assert.Contains ("sound: lose", Play.Step (output, 5));
		Assert.Contains ("text Text_Info: Level Failed", Play.Step (output, 6));
		Assert.Contains ("text feed_cars_crossed:  0", Play.Step (output, 6));
	}

	[Fact]
	public void AllCarsOverCompletesTheLevelAndNextLoadsTheNextSublevelAndOpensIt ()
	{
		string prefs = Play.NewPrefs ();
		// Steps 1 and 2 start Level1, 3 is the wait, 4 to 7 open the barriers, 8 is the 30 s wait,
		// 9 the show, 10 the Next tap and 12 the last show.
		string output = Play.Run ("tap StartButton; tap Level1; wait 2; " + OpenAll + "; wait 30; show; tap NextButton; wait 1; show", prefs);
		string end = Play.Step (output, 9);
		Assert.Contains ("text Text_Info: Level Completed", end);
		Assert.Contains ("text feed_cars_crossed:  2", end);
		Assert.Contains ("sound: win", output);
		Assert.Contains ("scene loaded: TrainCrossing12", Play.Step (output, 10));
		Assert.Contains ("text feed_level_current: 2", Play.Step (output, 12));
		// Winning sublevel 0 writes an open count of 2 for level 0 to the prefs file.
		Assert.Contains ("SubLevelsUnlocked0=2", File.ReadAllText (prefs));
	}

	[Fact]
	public void HomeAfterAWinOpensTheNextSublevel ()
	{
		string prefs = Play.NewPrefs ();
		// The Home tap is step 9 and the menu's show is step 12; after the win Level2 shows its
		// number.
		string output = Play.Run ("tap StartButton; tap Level1; wait 2; " + OpenAll + "; wait 30; tap HomeButton; tap StartButton; wait 0.1; show", prefs);
		Assert.Contains ("scene loaded: MenuFinal", Play.Step (output, 9));
		Assert.Contains ("text Level2: 2", Play.Step (output, 12));
	}

	[Fact]
	public void ACarOnATrackWhenATrainComesFailsTheLevelAndRetryPlaysItAgain ()
	{
		// With seed 5 the crash happens during the 30 s wait, so lost is sent there; Retry at step
		// 10 reloads the same sublevel, TrainCrossing11.
		string output = Play.Run ("tap StartButton; tap Level1; wait 2; " + OpenAll + "; wait 30; show; tap RestartButton", seed: 5);
		Assert.Contains ("data sent: lost", output);
		Assert.Contains ("text Text_Info: Level Failed", Play.Step (output, 9));
		Assert.Contains ("scene loaded: TrainCrossing11", Play.Step (output, 10));
	}

	[Fact]
	public void AfterALossNextIsHiddenUnlessTheNextSublevelIsOpen ()
	{
		// 82 s runs past the round's end, so step 4 is the Next tap on the result screen: with
		// default prefs Next is hidden, while 2 open sublevels show it and it loads sublevel 2.
		string locked = Play.Run ("tap StartButton; tap Level1; wait 82; tap NextButton");
		Assert.Contains ("nothing visible is named NextButton", Play.Step (locked, 4));
		string open = Play.Run ("tap StartButton; tap Level1; wait 82; tap NextButton", Play.NewPrefs ("SubLevelsUnlocked0=2\n"));
		Assert.Contains ("scene loaded: TrainCrossing12", Play.Step (open, 4));
	}

	[Fact]
	public void ATapOnABarrierOpensItUnlessACarIsNearItsMarker ()
	{
		// The first down car reaches the right start barrier's marker about 7 s after the start.
		string output = Play.Run ("tap StartButton; tap Level1; wait 1; show GateRightStartPivot; tap GateRightStartPivot; wait 5.6; show; show GateRightStartPivot; tap GateRightStartPivot; wait 2; show GateRightStartPivot; wait 0.5; tap GateRightStartPivot; wait 2; show GateRightStartPivot");
		// The gate's rotation is cut from its show before the first tap (step 4) and after it
		// (step 8). Step 7 finds the car near the marker, so the tap at step 9 leaves the gate
		// open at step 11. The tap at step 13, 2.5 s later, closes it again for step 15.
		string closed = Regex.Match (Play.Step (output, 4), "rotation \\([^)]*\\)").Value;
		string open = Regex.Match (Play.Step (output, 8), "rotation \\([^)]*\\)").Value;
		Assert.NotEqual (closed, open);
		Assert.Contains ("object carr1 at (247, 2.5, 31", Play.Step (output, 7));
		Assert.Contains (open, Play.Step (output, 11));
		Assert.Contains (closed.Replace ("(2,", "(0,"), Play.Step (output, 15));
	}

	[Fact]
	public void EndlessShowsTheBestScoreAndACrashSetsANewOne ()
	{
		string prefs = Play.NewPrefs ();
		// With seed 4 the endless run on Map1 ends in a crash at score 4 during the 90 s wait.
		// This beats the empty prefs, so it is saved as High_Score0, and after Retry the show at
		// step 12 gives Best with 4.
		string output = Play.Run ("tap StartButton; tap Map1; wait 1; " + OpenAll + "; wait 90; show; tap RestartButton; wait 1; show", prefs, seed: 4);
		Assert.Contains ("text Text_Info: New High Score! 4", Play.Step (output, 9));
		Assert.Contains ("High_Score0=4", File.ReadAllText (prefs));
		Assert.Contains ("scene loaded: TrainCrossing11", Play.Step (output, 10));
		string again = Play.Step (output, 12);
		Assert.Contains ("text label_timeleft:                Best:", again);
		Assert.Contains ("text feed_timeleft:  4", again);
	}

	[Fact]
	public void AMapsFirstBestIsANewHighScoreAfterAnotherMapsBest ()
	{
		string prefs = Play.NewPrefs ("High_Score0=20\n");
		// The prefs give Map1 a best of 20. After two Escapes, Map2's score of 1 is still a new
		// high score, saved under High_Score1 at the show of step 15, so each map keeps its own
		// best.
		string output = Play.Run ("tap StartButton; tap Map1; wait 1; key Escape; key Escape; wait 1; tap StartButton; tap Map2; wait 1; " + OpenAll + "; wait 90; show", prefs, seed: 4);
		Assert.Contains ("text Text_Info: New High Score! 1", Play.Step (output, 15));
		Assert.Contains ("High_Score1=1", File.ReadAllText (prefs));
	}

	[Fact]
	public void ALevelChosenAfterACrashOnTheMenusCrossingRuns ()
	{
		// OpenAll on the menu's background crossing leads to a crash within 60 s, and lost is sent
		// with no opponent; Level1, started afterwards, still has 65 left after 15 s.
		string output = Play.Run (OpenAll + "; wait 60; tap StartButton; tap Level1; wait 15; show");
		Assert.Contains ("data sent: lost (to nobody)", Play.Step (output, 5));
		Assert.Contains ("text feed_timeleft: 65", Play.Step (output, 9));
	}

	[Fact]
	public void ABestScoreOnlyRises ()
	{
		string prefs = Play.NewPrefs ("High_Score0=50\n");
		// Score 4 under a best of 50 gives the play-again text and leaves the saved 50 unchanged.
		string output = Play.Run ("tap StartButton; tap Map1; wait 1; " + OpenAll + "; wait 90; show; tap HomeButton", prefs, seed: 4);
		Assert.Contains ("text Text_Info: Play again, won't you?", Play.Step (output, 9));
		Assert.Contains ("scene loaded: MenuFinal", Play.Step (output, 10));
		Assert.Contains ("High_Score0=50", File.ReadAllText (prefs));
	}

	[Fact]
	public void EndlessTrainsComeFasterAsTheyPass ()
	{
		string output = Play.Run ("tap StartButton; tap Map1; wait 5; show; wait 1; show; wait 110; show; wait 1; show");
		// Each speed is the drop in x over the 1 s wait between two shows: steps 4 and 6 after 5
		// s, then steps 8 and 10 after 116 s. The expected values are 10 and then 11 units a
		// second, equal to one decimal place.
		float Speed (int before) => X (Play.Step (output, before)) - X (Play.Step (output, before + 2));
		Assert.Equal (10, Speed (4), 1);
		Assert.Equal (11, Speed (8), 1);
	}

	static float X (string shown)
	{
		// Reads the first x coordinate printed for the left train; InvariantCulture keeps the dot
		// as the decimal point.
		return float.Parse (Regex.Match (shown, "object DupTrain_left at \\(([0-9.]+)").Groups [1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void TheBackKeyShowsTheBarAndASecondPressWithinTwoSecondsGoesToTheMenu ()
	{
		// The first Escape is step 4 and its bar shows at step 5. A second Escape 3 s later, at
		// step 7, only shows the bar again at step 8. A third Escape at step 9, within two seconds
		// of that, goes to the menu.
		string output = Play.Run ("tap StartButton; tap Level1; wait 1; key Escape; show; wait 3; key Escape; show; key Escape");
		Assert.Contains ("gui label: Press Back Button again to Quit", Play.Step (output, 5));
		Assert.DoesNotContain ("scene loaded", Play.Step (output, 6) + Play.Step (output, 7));
		Assert.Contains ("gui label: Press Back Button again to Quit", Play.Step (output, 8));
		Assert.Contains ("scene loaded: MenuFinal", Play.Step (output, 9));
	}

	[Fact]
	public void AdsAndSoundFollowTheRound ()
	{
		// The waits split the round: step 3 creates and hides the banner, step 4, 21 s on,
		// refreshes and shows it, and step 5 hides it again. Step 10 is the win, 11 shows the
		// theme at volume 0, 12 is the remove_ads tap opening the store page and 13 the
		// leaderboard tap.
		string output = Play.Run ("tap StartButton; tap Level1; wait 1; wait 21; wait 10; " + OpenAll + "; wait 30; show theme; tap remove_ads; tap play_bg", seed: 3);
		Assert.Contains ("ad: banner created at the bottom", Play.Step (output, 3));
		Assert.Contains ("ad: banner hidden", Play.Step (output, 3));
		Assert.Contains ("ad: banner refreshed", Play.Step (output, 4));
		Assert.Contains ("ad: banner shown", Play.Step (output, 4));
		Assert.Contains ("ad: banner hidden", Play.Step (output, 5));
		Assert.Contains ("sound: win", Play.Step (output, 10));
		Assert.Contains ("AudioSource (theme, volume 0)", Play.Step (output, 11));
		Assert.Contains ("page opened: http://play.google.com/store/apps/details?id=com.PeldaNo.RailroadPro", Play.Step (output, 12));
		Assert.Contains ("leaderboard: LEADERBOARD_ID_PLACEHOLDER shown", Play.Step (output, 13));
	}
}
