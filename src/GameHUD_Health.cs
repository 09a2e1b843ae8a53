using UnityEngine;

/// <summary>
/// The hero's health, 1 when full.
/// </summary>
public class GameHUD_Health : MonoBehaviour
{
	public static float percentageHealth = 1.0f;
}
