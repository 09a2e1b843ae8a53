using UnityEngine;

/// <summary>
/// Scene-wide holder of the common sound clips, reached through the static C.
/// </summary>
public class SndC : MonoBehaviour
{
	public static SndC C;
	
	public AudioClip cursorPing;
	public AudioClip backspace;
	public AudioClip hit1;
	public AudioClip correctAnswerMinor;
	public AudioClip giveAnswer1;
	public AudioClip ouch;
	
	public void Awake()
	{
		C = this;
	}
}
