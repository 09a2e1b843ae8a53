using UnityEngine;

/// <summary>
/// Input once a frame: the delete key, which AnswerInput_script treats as backspace.
/// </summary>
public class IW
{
	public static void DoFrame()
	{
		GB.deletePressedThisFrame = Input.GetKeyDown("delete");
	}
}
