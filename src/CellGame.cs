/*
 * Game stage whose DoFrame returns true on every call, reporting completion.
 */
using UnityEngine;

internal class CellGame {

	public CellGame() {
		_CellGame();
	}
	
	public void Restart() {
	}

	public bool DoFrame() {
		return true;
	}
	
	private void _CellGame() {
	}
}
