/*
 * Maps a size index and a widescreen flag to a fixed Resolution, and judges from the stored
 * desktop resolution whether the monitor is wider than about 1.47:1.
 */
using UnityEngine;

public class GameResolutions_script : MonoBehaviour
{
	public static Resolution initialDesktopResolution;
	
	public static Resolution GetResolution(int idx, bool wide)
	{
		Resolution r = new Resolution();
		
		switch (idx)
		{
			
			// Indices outside 0 to 5 fall to case 0; every wide size is 16:10 and every other size
			// is 4:3.
			default:
			case 0:
				r.width = wide ? 800 : 640;
				r.height = wide ? 500 : 480;
				break;
			case 1:
				r.width = wide ? 1024 : 800;
				r.height = wide ? 640 : 600;
				break;
			case 2:
				r.width = wide ? 1280 : 1024;
				r.height = wide ? 800 : 768;
				break;
			case 3:
				r.width = wide ? 1344 : 1280;
				r.height = wide ? 840 : 960;
				break;
			case 4:
				r.width = wide ? 1600 : 1400;
				r.height = wide ? 1000 : 1050;
				break;
			case 5:
				r.width = wide ? 1680 : 1600;
				r.height = wide ? 1050 : 1200;
				break;
			
				
		}
		
		return r;
	}
	
	public static bool IsMonitorWidescreen()
	{
		// With no desktop resolution stored, 0/0 gives NaN and the result is false; 1920x1080
		// gives 1.78, so true.
		Resolution r = initialDesktopResolution;
		float a = (float)r.width / (float)r.height;
		if (a > 1.4666667f)//approx halfway between 4:3 (1.33) an 16:9 (1.78)
		{
			return true;
		}
		return false;
	}
}
