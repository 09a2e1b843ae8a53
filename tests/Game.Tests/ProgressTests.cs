using System;
using System.IO;
using Xunit;

public class ProgressTests : GameTest
{
	public ProgressTests()
	{
		FileIO_script.SaveNewHomeGame(0, "Ann");
		FileIO_script.LoadHomeGame(0);
	}

	[Fact]
	public void PlayIsRecordedIntoTheLoadedGame()
	{
		FileIO_script.SetLevelLock(2);
		FileIO_script.SetCurrentWorld(1);
		FileIO_script.IncrementFactPair_Attempts(3, 4);
		FileIO_script.SetFactPair_Completed(3, 4);
		FileIO_script.IncrementTimeserStats_Minutes(3, 5);
		FileIO_script.IncrementTimeserStats_Attempts(3);
		FileIO_script.IncrementTimeserStats_Challenges(3);
		FileIO_script.SetTimeserStats_Finished(2);
		FileIO_script.SetTimeserStats_Skip(3, true);
		FileIO_script.SetTimeserOrderForMap(1, 10);

		GameFileContents game = FileIO_script.currentGame;
		Assert.Equal(2, FileIO_script.GetLevelLock());
		Assert.Equal(1, FileIO_script.GetCurrentWorld());
		Assert.Equal(1, game.factPairs[2, 3].attempts);
		Assert.Equal(1, game.factPairs[2, 3].completed);
		Assert.Equal(new[] { 5, 1, 1 }, new[] { game.timeserStats[2].numMinutesOnTimeser, game.timeserStats[2].attempts, game.timeserStats[2].challenges });
		Assert.Equal(1, FileIO_script.NumTimesersWorkedThrough());
		Assert.Equal(1, FileIO_script.NumTimesersMarkedToSkip());
		Assert.Equal(10, FileIO_script.GetLowestIncompleteTimeser());
		Assert.False(FileIO_script.AreAllTimesersCompleted());
		for (int idx = 0; idx < 10; idx++)
		{
			FileIO_script.SetTimeserStats_Finished(FileIO_script.GetTimeserOrderForMap(idx));
		}
		Assert.True(FileIO_script.AreAllTimesersCompleted());
		Assert.Equal(2, FileIO_script.GetLowestIncompleteTimeser());
	}

	[Fact]
	public void CheckpointsWrapFrom5To1AndMoveTheRepeatBasketOn()
	{
		FileIO_script.SetWhichCheckpointReached(5);
		FileIO_script.SetRepeat(true);
		FileIO_script.IncrementCheckpointReached();

		Assert.Equal(1, FileIO_script.GetWhichCheckpointReached());
		Assert.Equal(2, FileIO_script.GetRepeatBasketMarker());
		Assert.Equal(0, FileIO_script.GetRepeatMiniBossMarker());
	}

	[Fact]
	public void OutOfRangeTimesersAndTimeseesAreClampedToTheTable()
	{
		FileIO_script.IncrementFactPair_Attempts(0, 13);
		FileIO_script.IncrementTimeserStats_Attempts(40);
		FileIO_script.SetTimeserStats_Skip(1, true);
		FileIO_script.SetTimeserOrderForMap(-3, 1);

		Assert.Equal(1, FileIO_script.currentGame.factPairs[0, 11].attempts);
		Assert.Equal(1, FileIO_script.currentGame.timeserStats[11].attempts);
		Assert.True(FileIO_script.GetTimeserStats_Skip(2));
		Assert.Equal(0, FileIO_script.currentGame.timeserStats[0].skip);
		Assert.Equal(2, FileIO_script.GetTimeserOrderForMap(0));
	}

	[Fact]
	public void StatsAreHeldBackWhileUpdateFileIsOffButLevelLockIsNot()
	{
		GB.updateFile = false;
		FileIO_script.SetWhichCheckpointReached(3);
		FileIO_script.IncrementFactPair_Successes(2, 2);
		FileIO_script.SetTimeserStats_Finished(2);
		FileIO_script.SetLevelLock(1);

		Assert.Equal(0, FileIO_script.GetWhichCheckpointReached());
		Assert.Equal(0, FileIO_script.currentGame.factPairs[1, 1].successes);
		Assert.False(FileIO_script.GetTimeserStats_Finished(2));
		Assert.Equal(1, FileIO_script.GetLevelLock());
	}

	[Fact]
	public void RepeatModeFillsTheLastBasketsWithTheMarkedTimesees()
	{
		int[] marked = { 3, 5, 6, 8, 11 };
		FileIO_script.SetRepeat(true);
		foreach (int t in marked)
		{
			FileIO_script.SetRepeatTimesee(t, true);
		}
		FileIO_script.ComputeRepeatMarkers();

		Assert.Equal(3, FileIO_script.GetRepeatBasketMarker());
		Assert.Equal(2, FileIO_script.GetRepeatMiniBossMarker());
		Assert.Equal(0, FileIO_script.GetRepeatTimesee(0));
		int[] used = { FileIO_script.GetRepeatTimesee(1), FileIO_script.GetRepeatTimesee(2), FileIO_script.repeatTimeseeOrderByBasket[3, 0], FileIO_script.repeatTimeseeOrderByBasket[3, 1], FileIO_script.repeatTimeseeOrderByBasket[3, 2] };
		Array.Sort(used);
		Assert.Equal(marked, used);
		Assert.DoesNotContain(FileIO_script.GetRandomRepeatTimeseeThatWasPassedOff(), marked);
		FileIO_script.SetFactPair_Completed(2, 2);
		Assert.Equal(3, FileIO_script.GetRepeatMiniBossMarker());
	}

	[Fact]
	public void OptionsComeFromTheGameOrBeforeItFromThePreGameOptions()
	{
		FileIO_script.GetCurrentOptions().aspect = 1;
		FileIO_script.GetCurrentOptions().camera = 1;
		FileIO_script.CopyGameOptionsToPreGameOptions();
		FileIO_script.GetCurrentOptions().camera = 0;
		Assert.True(FileIO_script.IsWidescreen());
		int x, y;
		OptionsSlider_script.GetListedResolutionClosestToActual(out x, out y);
		Assert.Equal(new[] { 1024, 640 }, new[] { x, y });

		FileIO_script.CloseGame();
		Assert.True(FileIO_script.IsWidescreen());
		Assert.False(FileIO_script.IsCurrentCameraEasy());
		FileIO_script.ResetCurrentOptions();
		Assert.False(FileIO_script.IsWidescreen());
		Assert.True(FileIO_script.IsCurrentCameraEasy());
		OptionsSlider_script.GetListedResolutionClosestToActual(out x, out y);
		Assert.Equal(new[] { 1024, 768 }, new[] { x, y });
	}

	[Fact]
	public void ScoreBoardMarkerIsSavedReadAndDeleted()
	{
		Assert.Equal("0", FileIO_script.CheckForMarker());
		FileIO_script.SaveMarker("basket 3");
		Assert.Equal("basket 3", FileIO_script.CheckForMarker());
		FileIO_script.DeleteMarker();
		Assert.Equal("0", FileIO_script.CheckForMarker());
	}

	[Theory]
	[InlineData(null, true)]
	[InlineData("TAAdminOptionsVersion0x0002\nstudentsCreateGames=0;", false)]
	[InlineData("TAAdminOptionsVersion0x0002\nstudentsCreateGames=1;", true)]
	[InlineData("TAAdminOptionsVersion0x0002\nstudentsCreateGames=;0", true)]
	[InlineData("TAAdminOptionsVersion0x0002\n0", true)]
	[InlineData("TAAdminOptionsVersion0x0001\nstudentsCreateGames=0;", true)]
	public void TeacherOverrideReadsTheNextToLastCharacterOfItsLine(string schoolOptions, bool canCreate)
	{
		if (schoolOptions != null)
		{
			File.WriteAllText(Path.Combine(SaveDir, "SavedGames", "School", "SchoolOptions.txt"), schoolOptions);
		}
		Assert.Equal(canCreate, FileIO_script.CanStudentsCreateGames());
	}
}
