using UnityEngine;

/// <summary>
/// The shell's menus; it holds the texts of the five save slots.
/// </summary>
public class ShellControl_script : MonoBehaviour
{
	public static GameObject[] SavedGamesFinalText;
	
	public void Awake()
	{
		SavedGamesFinalText = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			SavedGamesFinalText[i] = new GameObject("SavedGamesFinalText" + i);
			SavedGamesFinalText[i].AddComponent(typeof(GUIText));
		}
	}
}
