using UnityEngine;

/// <summary>
/// The hero's state that the answer input and the shading set or read.
/// </summary>
public class WalkScratch_script : MonoBehaviour
{
	public static bool stopThinkingYeah = false;
	public static bool sadThinking = false;
	public static bool stopThinking = false;
	
	public static bool inLava = false;
	public static bool inFireVent = false;
	public static bool inDragonBreath = false;
	
	public static bool blasted = false;
	public static bool forceAJump = false;
	public static float lyingDownTime = 0.0f;
	
	public static ParticleEmitter scratchParticleEmitter;
}
