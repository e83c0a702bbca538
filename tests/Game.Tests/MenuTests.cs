/*
 * Runs command strings on the start menu through Play.Run and checks what each command printed
 * with Play.Step, counting steps from 1; the options argument runs without a connection.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartKeepsTheThemeStartsAnalyticsPreloadsAnAdAndConnects ()
	{
		// The show at step 2 lists the kept theme object with its audio source and its
		// VolumeAdjust and MultiScript components.
		string output = Play.Run ("wait 1; show theme");
		Assert.Contains ("analytics: tracking started", output);
		Assert.Contains ("ad: interstitial loaded", output);
		Assert.Contains ("toast: Google Play Service, Connected!", output);
		string theme = Play.Step (output, 2);
		Assert.Contains ("AudioSource (theme", theme);
		Assert.Contains ("VolumeAdjust", theme);
		Assert.Contains ("MultiScript", theme);
	}

	[Fact]
	public void ASecondVisitOfTheMenuDestroysItsNewThemeMusic ()
	{
		// Going to Main and back with Escape loads the menu again. Its own ThemeMusic is gone by
		// the show at step 4, while the kept theme is still there at step 5.
		string output = Play.Run ("tap StartButton; key Escape; wait 1; show ThemeMusic; show theme");
		Assert.Contains ("scene loaded: Main", output);
		Assert.Contains ("no object is named ThemeMusic", output);
		Assert.Contains ("theme: position", Play.Step (output, 5));
	}

	[Fact]
	public void HowToPlayOpensTheSecondPanelAndBackReturns ()
	{
		string output = Play.Run ("tap HowTOPlayButton; show MenuButtons2; tap HowBackButton; show MenuButtons1");
		// Both panels report the same place, so each check is that its panel is active after its
		// button.
		Assert.Contains ("MenuButtons2: position (1000, 0, -10), rotation (0, 0, 0), scale (1, 1, 1), active", output);
		Assert.Contains ("MenuButtons1: position (1000, 0, -10), rotation (0, 0, 0), scale (1, 1, 1), active", output);
	}

	[Fact]
	public void LikeMoreAppsAndRateUsOpenTheirPages ()
	{
		string output = Play.Run ("tap LikeButton; tap MoreAppButton; tap RateUSButton");
		Assert.Contains ("page opened: https://www.facebook.com/PeldaNo?ref=hl", output);
		Assert.Contains ("page opened: http://list.mobappbox.com/android?language=en&tag=mobappbox", output);
		Assert.Contains ("popup: Rate Us", output);
	}

	[Fact]
	public void TheBackKeyOpensTheExitDialogThatBlocksTapsAndNoClosesIt ()
	{
		// With the dialog open, the StartButton tap at step 2 loads nothing; after no at step 4,
		// the same tap at step 5 loads Main.
		string output = Play.Run ("key Escape; tap StartButton; show; button no; tap StartButton");
		Assert.DoesNotContain ("scene loaded", Play.Step (output, 2));
		Assert.Contains ("gui label: Are you sure you want to exit ?", Play.Step (output, 3));
		Assert.Contains ("scene loaded: Main", Play.Step (output, 5));
	}

	[Fact]
	public void YesInTheExitDialogQuits ()
	{
		string output = Play.Run ("key Escape; button YES; show");
		Assert.Contains ("analytics: timing Game Time", output);
		Assert.EndsWith ("quit\n", output);
	}

	[Fact]
	public void ASecondOfflineVisitOfTheMenuToastsTheFailedLoginOnce ()
	{
		string output = Play.Run ("wait 1; tap StartButton; key Escape; wait 1", options: "--offline");
		// Step 4 is the wait after coming back to the menu offline, and it must hold exactly one
		// failed-login toast.
		Assert.Single (Regex.Matches (Play.Step (output, 4), "toast: Login Failed"));
	}

	[Fact]
	public void MultiplayerLoadsTheMultiplayerMenu ()
	{
		Assert.Contains ("scene loaded: MultiMenu", Play.Run ("tap StartButtonMulti"));
	}

	[Fact]
	public void TheBackgroundSendsCarsToTheBarriersAndTrainsWithTheirAlert ()
	{
		// Shows after 25 s and after 120 s; the first must have a car at a barrier, a train and
		// its alert clone.
		string output = Play.Run ("wait 25; show; wait 95; show");
		string shown = Play.Step (output, 2);
		Assert.Matches ("object carr1 at \\((247, 2.5, 314.8|253, 2.5, 267.2)\\)", shown);
		Assert.Contains ("object DupTrain_", shown);
		Assert.Contains ("object Alert(Clone)", shown);
		// At the closed barriers no more than two cars a lane wait.
		Assert.Equal (4, Regex.Matches (Play.Step (output, 4), "object carr1 ").Count);
	}

	[Fact]
	public void AfterHomeFromALevelTheMenuCarsAreNotHeldByTheLevelsCars ()
	{
		// The level's cars wait at the closed barriers when Home is pressed; the menu's first car
		// must reach the same barrier, not stop behind a car that is gone.
		string output = Play.Run ("tap StartButton; tap Level1; wait 15; key Escape; wait 0.5; key Escape; wait 1; show; wait 14; show");
		// Escape at step 4 shows the bar, and the second one at step 6, 0.5 s later, returns to
		// the menu; the show at step 10 comes 15 s after that.
		Assert.Contains ("scene loaded: MenuFinal", Play.Step (output, 6));
		string menu = Play.Step (output, 10);
		// The accepted positions are the barrier spots of the two lanes; the rejected ones lie 5
		// units behind each of them.
		Assert.Matches ("object carr1 at \\((247, 2.5, 314.8|253, 2.5, 267.2)\\)", menu);
		Assert.DoesNotMatch ("object carr1 at \\((247, 2.5, 319.8|253, 2.5, 262.2)\\)", menu);
	}

	[Fact]
	public void TheThemeIsQuieterInARoundAndBackToFullOnTheMenu ()
	{
		string output = Play.Run ("tap StartButton; tap Level1; wait 3; show theme; key Escape; wait 0.5; key Escape; wait 2; show theme");
		// In the round the theme plays at about half volume; back on the menu, at step 9, it is at
		// 1.
		Assert.Matches ("AudioSource \\(theme, volume 0\\.[56]", Play.Step (output, 4));
		Assert.Contains ("AudioSource (theme, volume 1)", Play.Step (output, 9));
	}
}
