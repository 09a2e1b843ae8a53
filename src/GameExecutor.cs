/*
 * Holds the game instance that App_Top_Root hands in. DoFrame returns false until SetGameInstance
 * supplies a non-null instance, then true. Because RetrieveAnotherGameInstance returns false, the
 * root then moves on to its closing splash.
 */
using UnityEngine;

internal class GameExecutor {

	protected int mode;
	
	protected GameInstance gameInstance;
	
	protected CellGame cellGame;
	protected MiddleGame middleGame;
	protected EndGame endGame;

	public GameExecutor() {
		_GameExecutor();
	}
	
	public void Restart() {
	}
	
	public bool DoFrame() {
		if (gameInstance == null) {
			return false;
		}
		
		return true;
	}	
	
	public void SetGameInstance(GameInstance _gameInstance) {
		gameInstance = _gameInstance;
	}
	
	public bool RetrieveAnotherGameInstance() {
		return false;
	}
	
	private void _GameExecutor() {
		mode = 0;
		
		gameInstance = null;
		
		cellGame = null;
		middleGame = null;
		endGame = null;
	}
	
}
