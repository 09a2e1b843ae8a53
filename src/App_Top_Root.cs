using UnityEngine;

/// <summary>
/// Drives the whole app as a mode ladder: 0 start splash, 1 splash, 2 retrieve game, 3 run game, 4
/// start exit splash, 5 exit splash, 6 quit requested.
/// </summary>
public class App_Top_Root : MonoBehaviour {

	protected int mode = 0;

	private PreGameSplash preGameSplash;
	private PostGameSplash postGameSplash;
	private GameRetriever gameRetriever;
	private GameExecutor gameExecutor;

	// Use this for initialization
	
	// Call Start() once at startup
	
	public void Start() {
		
		// Make sure we have a place to put splash and game loading coroutines
		Application.DontDestroyOnLoad(gameObject);
		
		FileIO_script.SynchronousAwake();
		GB.pingHome = (FileIO_script.GetPingModeOnFile() == 1);
		GameResolutions_script.initialDesktopResolution = Screen.currentResolution;
		
		// Initialize some objects
		preGameSplash = new PreGameSplash();
		postGameSplash = new PostGameSplash();
		gameRetriever = new GameRetriever();
		gameExecutor = new GameExecutor();
		
		FontManager.Init();

		// Initialize mode
		mode = 0;
	}
	
	// Update is called once per frame
	public void Update () {
		IW.DoFrame();
		
		// Only the game run steps from Update; every other mode advances in OnPostRender, so a
		// game finishing here can loop back to retrieval on the next render.
		if (mode == 3) {
			if (gameExecutor.DoFrame()) {
				if (gameExecutor.RetrieveAnotherGameInstance()) {
					gameRetriever.Restart();
					mode = 2;
				} else {
					mode = 4;
				}
			}
		}
	}
	
	/// <summary>
	/// The checks are sequential ifs, not else-ifs, so one call can fall through several modes, for
	/// example 0 straight into the first splash frame.
	/// </summary>
	public void OnPostRender() {
		if (mode == 0) {
			preGameSplash.Restart();
			mode = 1;
		}
		
		if (mode == 1) {
			if (preGameSplash.DoFrame()) {
				gameRetriever.Restart();
				mode = 2;
			}
		}
		
		if (mode == 2) {
			// Set by DoFrame through ref; only read once DoFrame reports it has finished.
			bool gameRetrieveFailed = false;
			if (gameRetriever.DoFrame(ref gameRetrieveFailed)) {
				if (gameRetrieveFailed) {
					mode = 4;
				} else {
					gameExecutor.SetGameInstance(gameRetriever.GetGameInstance());
					gameExecutor.Restart();
					mode = 3;
				}
			}
		}
		
		if (mode == 4) {
			postGameSplash.Restart();
			mode = 5;
		} else if (mode == 5) {
			if (postGameSplash.DoFrame()) {
				mode = 6;
				
				// Quit
				Application.Quit();
			}
		}
	}
	
	public void OnApplicationQuit() {
		// no op
	}

}
