using UnityEngine;

/// <summary>
/// The start splash: the company card, then the title card (the free title in the FREE version),
/// each drawn full screen for a few seconds.
/// </summary>
internal class PreGameSplash {

	protected const float secondsPerCard = 2.0f;
	
	protected float startTime;
	
	public void Restart() {
		startTime = Time.time;
	}
	
	/// <summary>
	/// Draws the current card; true once both have been shown.
	/// </summary>
	public bool DoFrame() {
		float elapsed = Time.time - startTime;
		if (elapsed >= 2 * secondsPerCard) {
			return true;
		}
		
		Texture2D card = G.A.splashDorveRix;
		if (elapsed >= secondsPerCard) {
			if (G.gameVersion == G.GameVersionEnum2.FREE) {
				card = G.A.splashTimezAttackFree;
			} else {
				card = G.A.splashTimezAttack;
			}
		}
		
		Graphics.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), card);
		return false;
	}
}
