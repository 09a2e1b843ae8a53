using UnityEngine;

/// <summary>
/// The battle in progress and the fact being answered.
/// </summary>
public class ScoreControl_script : MonoBehaviour
{
	public static bool battleInProgress = false;
	public static int battleTypeInProgress = 0;
	
	/// <summary>
	/// Drops the answer being typed: the answer input goes idle.
	/// </summary>
	public static void EndFact()
	{
		AnswerInput_script.mode = -1;
	}
	
	public static void EndMiniBossBattle()
	{
		battleInProgress = false;
	}
	
	public static void EndBasketBossBattle()
	{
		battleInProgress = false;
	}
}
