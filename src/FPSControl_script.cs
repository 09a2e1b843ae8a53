using UnityEngine;

/// <summary>
/// The frame rate, measured each frame.
/// </summary>
public class FPSControl_script : MonoBehaviour
{
	public static float fps;
	
	// Update is called once per frame
	public void Update()
	{
		fps = 1.0f / Time.smoothDeltaTime;
	}
}
