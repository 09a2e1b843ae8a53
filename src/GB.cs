using UnityEngine;

/// <summary>
/// Static build settings and global flags, read by every script.
/// </summary>
public class GB
{
	public enum GameVersionEnum {
		FACTOPIA,
		PILOT,
		FREE
	};
	
	public static GB.GameVersionEnum gameVersion = GB.GameVersionEnum.FREE;
	
	public static bool webPlayer = false;
	public static bool webGame = false;
	public static bool updateFile = true;
	public static bool debugBuild = false;
	public static bool noUpdate = false;
	public static bool testHardware = false;
	
	/// <summary>
	/// Set at start from the ping flag in UtilData.bin.
	/// </summary>
	public static bool pingHome = false;
	
	/// <summary>
	/// Set each frame by IW.
	/// </summary>
	public static bool deletePressedThisFrame = false;
	
	public static bool writeAccessAbort = false;
	public static string writeAccessAbortString = "";
	
	public static int lowestIncompleteTimeserForWindowsBetaUpload;
	
	/// <summary>
	/// Logs the message with its number, then appends it to the status file.
	/// </summary>
	public static void Err(int errNum, string message)
	{
		string s = "Error " + errNum + ": " + message;
		Debug.Log(s);
		FileIO_script.ErrOut(s);
	}
	
	public static void SSDebug(string message)
	{
		Debug.Log(message);
	}
	
	/// <summary>
	/// The trial check: true once the demo days since install have run out.
	/// </summary>
	public static bool ExpiredVersion()
	{
		return FileIO_script.IsOneMonthPastInstallDate();
	}
}
