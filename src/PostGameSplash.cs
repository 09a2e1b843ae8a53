using UnityEngine;

/// <summary>
/// The exit splash: one card drawn full screen for a few seconds.
/// </summary>
internal class PostGameSplash {

	protected const float secondsPerCard = 2.0f;
	
	protected float startTime;
	
	public void Restart() {
		startTime = Time.time;
	}
	
	/// <summary>
	/// Draws the card; true once it has been shown.
	/// </summary>
	public bool DoFrame() {
		if (Time.time - startTime >= secondsPerCard) {
			return true;
		}
		
		Graphics.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), G.A.splashScratchSeeYouSoon);
		return false;
	}
}
