/*
 * With sublevel 2 of level 0 played and 3 sublevels open, UnlockNextLevel moves to sublevel 3 and
 * opens a fourth; from sublevel 0 it opens none; LoadLevels then restores the saved 4 over a
 * changed array.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	[Fact]
	public void UnlockNextLevelMovesOnAndTheOpenCountComesBackFromPrefs ()
	{
		GamePlay.level = 0;
		GamePlay.subLevel = 2;
		LevelManager.subLevelsUnlocked = new int[] { 3, 4 };
		GamePlay.UnlockNextLevel ();
		Assert.Equal (3, GamePlay.subLevel);
		Assert.Equal (4, LevelManager.subLevelsUnlocked [0]);

		// Replaying an earlier sublevel opens nothing new.
		GamePlay.subLevel = 0;
		GamePlay.UnlockNextLevel ();
		Assert.Equal (4, LevelManager.subLevelsUnlocked [0]);

		LevelManager.subLevelsUnlocked = new int[] { 1, 4 };
		LevelManager.LoadLevels ();
		Assert.Equal (4, LevelManager.subLevelsUnlocked [0]);
	}
}
