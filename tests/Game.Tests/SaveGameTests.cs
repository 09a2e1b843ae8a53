using System.Collections.Generic;
using System.IO;
using UnityEngine;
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
		string path = Path.Combine(SaveDir, "SavedGames", "Home", "hm0.txt");
		Assert.Equal("TAFileIOVersion0x0005", File.ReadAllLines(path)[0]);

		// A file that fails to parse part way loads no game, and nothing is saved over it.
		FileIO_script.CloseGame();
		string[] lines = File.ReadAllLines(path);
		lines[3] = "wide";
		File.WriteAllLines(path, lines);
		FileIO_script.LoadHomeGame(0);
		Assert.False(FileIO_script.GameInPlay());
		FileIO_script.CloseGame();
		Assert.Equal(lines, File.ReadAllLines(path));
	}

	[Fact]
	public void HomeSlotsFillUpAreListedInTheShellAndFreeAgainOnDelete()
	{
		GameObject shell = new GameObject("Shell");
		shell.AddComponent(typeof(ShellControl_script));
		for (int i = 0; i < 5; i++)
		{
			Assert.False(FileIO_script.AllSlotsFull());
			FileIO_script.SaveNewHomeGame(FileIO_script.FindNextOpenSlot(), "Game" + i);
		}
		Assert.True(FileIO_script.AllSlotsFull());
		Assert.Equal(-1, FileIO_script.FindNextOpenSlot());

		FileIO_script.DeleteHomeGame(2);
		FileIO_script.DeleteHomeGame(7);
		FileIO_script.PopulateSavedHomeGamesList();

		Assert.Equal(2, FileIO_script.FindNextOpenSlot());
		Assert.Equal("Game1", ShellControl_script.SavedGamesFinalText[1].guiText.text);
		Assert.Equal("", ShellControl_script.SavedGamesFinalText[2].guiText.text);
		Assert.Contains("SavedGamesFinalText4: text \"Game4\"", output.ToString());
	}

	[Fact]
	public void ClassesHoldTheirPupilsGamesAndAreRenamedAndDeletedWithThem()
	{
		FileIO_script.AddNewClass("Room 9");
		FileIO_script.AddNewClass("Room 4");
		FileIO_script.CreateAndSaveNewClassGame("Room 9", "Zoe");
		FileIO_script.LoadClassGame("Room 9", "Bob");
		Assert.Equal("Bob", FileIO_script.currentGame.gameName);
		FileIO_script.CloseGame();

		FileIO_script.RenameClass("Room 9", "Room 4");
		Assert.Equal(new[] { "Room 4", "Room 9" }, FileIO_script.GetClassNames());
		FileIO_script.RenameClass("Room 9", "Room 5");
		Assert.Equal(new[] { "Bob", "Zoe" }, FileIO_script.GetClassGameNames("Room 5"));

		FileIO_script.DeleteClassGame("Room 5", "Zoe");
		Assert.Equal(new[] { "Bob" }, FileIO_script.GetClassGameNames("Room 5"));
		FileIO_script.DeleteClass("Room 5");
		Assert.Equal(new[] { "Room 4" }, FileIO_script.GetClassNames());
	}

	/// <summary>A saved game's lines, with a world, a level lock, skips and a map order to tell the versions apart.</summary>
	List<string> SavedLines(string path)
	{
		GameFileContents game = new GameFileContents("Old");
		game.currentWorld = 1;
		game.levelLock = 2;
		game.timeserStats[4].skip = 1;
		game.timeserOrder[0] = 12;
		game.baseAnswerTime = 5.5f;
		FileIO_script.SaveGame(path, game);
		return new List<string>(File.ReadAllLines(path));
	}

	[Fact]
	public void OlderFileVersionsLoadWithTheDefaultsTheyLack()
	{
		string path = Path.Combine(SaveDir, "old.txt");
		GB.gameVersion = GB.GameVersionEnum.FACTOPIA;
		List<string> lines = SavedLines(path);

		lines[0] = "TAFileIOVersion0x0004";
		lines.RemoveAt(lines.Count - 1);
		File.WriteAllLines(path, lines);
		FileIO_script.LoadGame(path);
		Assert.Equal(0, FileIO_script.GetLevelLock());
		Assert.Equal(1, FileIO_script.GetCurrentWorld());
		Assert.True(FileIO_script.GetTimeserStats_Skip(5));
		Assert.Equal(12, FileIO_script.GetTimeserOrderForMap(0));
		Assert.Equal(3.75f, FileIO_script.GetBaseAnswerTime());

		FileIO_script.CloseGame();
		lines[0] = "TAFileIOVersion0x0003";
		lines.RemoveRange(lines.Count - 10, 10);
		for (int t = 11; t >= 0; t--)
		{
			lines.RemoveAt(10 + t * 41 + 4);
		}
		File.WriteAllLines(path, lines);
		FileIO_script.LoadGame(path);
		Assert.False(FileIO_script.GetTimeserStats_Skip(5));
		Assert.Equal(2, FileIO_script.GetTimeserOrderForMap(0));
		Assert.Equal(1, FileIO_script.GetCurrentWorld());

		FileIO_script.CloseGame();
		lines[0] = "TAFileIOVersion0x0002";
		File.WriteAllLines(path, lines);
		FileIO_script.LoadGame(path);
		Assert.Null(FileIO_script.currentGame);
	}

	[Theory]
	[InlineData(GB.GameVersionEnum.FACTOPIA, 1)]
	[InlineData(GB.GameVersionEnum.PILOT, 0)]
	[InlineData(GB.GameVersionEnum.FREE, 0)]
	public void EditionsResetTheWorldInTheFreeAndAnExpiredPilot(GB.GameVersionEnum version, int world)
	{
		string path = Path.Combine(SaveDir, "game.txt");
		SavedLines(path);
		GB.gameVersion = version;

		FileIO_script.LoadGame(path);

		Assert.Equal(world, FileIO_script.GetCurrentWorld());
		Assert.Equal(2, FileIO_script.GetLevelLock());
		Assert.Equal(5.5f, FileIO_script.GetBaseAnswerTime());
	}
}
