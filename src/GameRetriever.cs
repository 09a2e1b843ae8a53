using UnityEngine;

/// <summary>
/// Retrieves the game instance to run; it has one on its first frame and never fails.
/// </summary>
internal class GameRetriever {

	protected GameInstance gameInstance;
	
	public void Restart() {
		gameInstance = null;
	}
	
	/// <summary>
	/// True once a game is retrieved; failed is only set when retrieval fails.
	/// </summary>
	public bool DoFrame(ref bool failed) {
		gameInstance = new GameInstance();
		failed = false;
		GB.SSDebug("game retrieved");
		return true;
	}
	
	public GameInstance GetGameInstance() {
		return gameInstance;
	}
}
