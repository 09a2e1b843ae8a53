using System.IO;
using UnityEngine;
using Xunit;

public class AppTests : GameTest
{
	[Fact]
	public void AppShowsTheSplashesRunsAGameAndQuits()
	{
		Assert.Equal(0, Program.Main());

		string run = output.ToString();
		int company = run.IndexOf("draw splashDorveRix");
		int title = run.IndexOf("draw splashTimezAttackFree");
		int game = run.IndexOf("game retrieved");
		int exit = run.IndexOf("draw splashScratchSeeYouSoon");
		Assert.True(company >= 0 && company < title && title < game && game < exit, run);
		Assert.DoesNotContain("draw splashTimezAttack\n", run);
		Assert.True(Directory.Exists(Path.Combine(SaveDir, "SavedGames", "School")));
	}

	[Fact]
	public void DataFolderIsMadeAndErrorsAreAppendedToTheStatusFile()
	{
		string status = Path.Combine(SaveDir, "status.txt");
		Assert.True(Directory.Exists(Path.Combine(SaveDir, "SavedGames", "Home")));
		Assert.Equal("", File.ReadAllText(status));

		GB.Err(3, "disk full");
		FileIO_script.GetRegistrationKey();

		Assert.Equal(new[] { "Error 3: disk full", "Error 1: could not read from UtilData.bin" }, File.ReadAllLines(status));
		FileIO_script.SynchronousAwake();
		Assert.Equal("", File.ReadAllText(status));
	}

	[Fact]
	public void ResolutionsAreListedPerAspectAndTheDesktopIsWideOnlyPast22To15()
	{
		Assert.Equal(1280, GameResolutions_script.GetResolution(2, true).width);
		Assert.Equal(768, GameResolutions_script.GetResolution(2, false).height);
		Assert.Equal(480, GameResolutions_script.GetResolution(9, false).height);

		StartScene();
		Assert.False(GameResolutions_script.IsMonitorWidescreen());
		GameResolutions_script.initialDesktopResolution = new Resolution { width = 1680, height = 1050 };
		Assert.True(GameResolutions_script.IsMonitorWidescreen());
		GameResolutions_script.initialDesktopResolution = new Resolution { width = 1100, height = 750 };
		Assert.False(GameResolutions_script.IsMonitorWidescreen());
	}
}
