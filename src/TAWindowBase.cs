using UnityEngine;

/// <summary>
/// Keeps what was raised, and when, for the windows that show it.
/// </summary>
public class TAWindowBase : MonoBehaviour
{
	public static int raisedGameHUD = -1;
	public static float timeGameHUDRaised;
	
	public static bool restartDiedRaised = false;
	public static float timeToShowRestartDied;
	
	public static void RaiseGameHUD(int hud)
	{
		raisedGameHUD = hud;
		timeGameHUDRaised = Time.time;
	}
	
	/// <summary>
	/// The restart window shows after the delay, in seconds.
	/// </summary>
	public static void RaiseRestartDied(bool died, float delay)
	{
		restartDiedRaised = died;
		timeToShowRestartDied = Time.time + delay;
	}
}
