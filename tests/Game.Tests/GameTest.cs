using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own data folder and an empty scene, and reads what the engine stand-in
/// writes to the output.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected const float FrameTime = 1.0f / 60.0f;
	protected readonly string root = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Engine.Clear();
		Application.dataPath = Path.Combine(root, "Game", "Data");
		Console.SetOut(output);
		GB.webGame = false;
		GB.pingHome = false;
		GB.updateFile = true;
		GB.gameVersion = GB.GameVersionEnum.FREE;
		FileIO_script.SynchronousAwake();
	}

	protected string SaveDir
	{
		get { return Path.Combine(root, "TimezAttackData"); }
	}

	/// <summary>The program's scene, past its first frame, in which App_Top_Root starts.</summary>
	protected void StartScene()
	{
		Program.BuildScene();
		Engine.Frame(FrameTime);
	}

	protected static void Frames(float seconds, float deltaTime = FrameTime)
	{
		for (float t = 0; t < seconds; t += deltaTime)
		{
			Engine.Frame(deltaTime);
		}
	}

	protected void WriteUtilData(params byte[] data)
	{
		File.WriteAllBytes(Path.Combine(SaveDir, "UtilData.bin"), data);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(root, true);
	}
}
