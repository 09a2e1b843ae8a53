// Stands in for the Unity engine: time, keys, screen, application and log of the player.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float smoothDeltaTime;
	}

	public static class Input
	{
		internal static string[] down = new string[0];

		/// <summary>True in the frame in which the named key went down.</summary>
		public static bool GetKeyDown(string name)
		{
			return Array.IndexOf(down, name) >= 0;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}
	}

	public static class Application
	{
		/// <summary>The game's data folder; the player's lies beside the program.</summary>
		public static string dataPath = AppContext.BaseDirectory + "Game_Data";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static void Quit()
		{
			Engine.quitRequested = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
