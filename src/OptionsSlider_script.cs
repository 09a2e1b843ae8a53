using UnityEngine;

/// <summary>
/// The options' resolution slider, over the resolutions GameResolutions_script lists.
/// </summary>
public class OptionsSlider_script : MonoBehaviour
{
	/// <summary>
	/// Of the listed resolutions for the current aspect, the one nearest the screen's size.
	/// </summary>
	public static void GetListedResolutionClosestToActual(out int x, out int y)
	{
		bool wide = FileIO_script.IsWidescreen();
		x = 0;
		y = 0;
		float closest = Mathf.Infinity;
		for (int i = 0; i <= 5; i++)
		{
			Resolution r = GameResolutions_script.GetResolution(i, wide);
			float dx = r.width - Screen.width;
			float dy = r.height - Screen.height;
			float distance = dx * dx + dy * dy;
			if (distance < closest)
			{
				closest = distance;
				x = r.width;
				y = r.height;
			}
		}
	}
}
