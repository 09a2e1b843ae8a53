using UnityEngine;

/// <summary>
/// Scene-wide holder of the level's sound clips, reached through the static L.
/// </summary>
public class SndL : MonoBehaviour
{
	public static SndL L;
	
	public AudioClip steam;
	
	public void Awake()
	{
		L = this;
	}
}
