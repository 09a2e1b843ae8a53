using System.IO;
using Xunit;

public class SaveGameTests : GameTest
{
	[Fact]
	public void HomeGameSavedIntoASlotLoadsBackWithItsProgress()
	{
		StartScene();
		FileIO_script.SaveNewHomeGame(FileIO_script.FindNextOpenSlot(), "Ann");
		FileIO_script.LoadHomeGame(0);
		FileIO_script.SetWhichCheckpointReached(3);
		FileIO_script.IncrementFactPair_Successes(7, 8);
		FileIO_script.SetTimeserStats_Finished(2);
		FileIO_script.SetTimeserStats_Skip(3, true);
		FileIO_script.GetCurrentOptions().volume = 0.25f;
		FileIO_script.CloseGame();

		FileIO_script.LoadHomeGame(0);

		Assert.Equal("Ann", FileIO_script.currentGame.gameName);
		Assert.Equal(3, FileIO_script.GetWhichCheckpointReached());
		Assert.Equal(1, FileIO_script.currentGame.factPairs[6, 7].successes);
		Assert.Equal(4, FileIO_script.GetLowestIncompleteTimeser());
		Assert.Equal(0.25f, FileIO_script.GetCurrentOptions().volume);
		Assert.Equal("TAFileIOVersion0x0005", File.ReadAllLines(Path.Combine(SaveDir, "SavedGames", "Home", "hm0.txt"))[0]);
	}
}
