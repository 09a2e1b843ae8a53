using UnityEngine;

/// <summary>
/// The pickups frame of the HUD; set lowerPickupFrame to lower it.
/// </summary>
public class GameHUD_Pickups : MonoBehaviour
{
	public static bool lowerPickupFrame = false;
}
