using UnityEngine;
using Xunit;

/// <summary>How a campaign round ends, with the game run in this process from its first scene.</summary>
public class RoundEndTests
{
	static void PlaySublevel (int subLevel)
	{
		// Every round is reached from the menu, as in the game.
		Play.Menu ();
		GamePlay.level = 0;
		GamePlay.subLevel = subLevel;
		Engine.LoadLevel (MainScript.Scene [subLevel]);
		Engine.Step ();
	}

	[Fact]
	public void TheLastSublevelWonSaysThankYouAndHasNoNext ()
	{
		PlaySublevel (27);
		MainScript.carcount = 0;
		Engine.Step ();
		Assert.Equal ("Thank you for playing", HUDScript.TextInfo.text);
		Assert.False (HUDScript.next.activeInHierarchy);
	}

	[Fact]
	public void AllCarsOverWinsEvenWhenTheTimeRunsOutInTheSameFrame ()
	{
		PlaySublevel (0);
		MainScript.carcount = 0;
		MainScript.start_time = -1000;
		Engine.Step ();
		Assert.Equal ("Level Completed", HUDScript.TextInfo.text);
		Assert.True (HUDScript.next.activeInHierarchy);
	}
}
