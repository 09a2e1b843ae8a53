using UnityEngine;

/// <summary>
/// A game's options: window 0 is full screen, aspect 0 is 4:3 and 1 wide, camera 0 is easy.
/// </summary>
public class GameOptions
{
	public int resX;
	public int resY;
	public int window;
	public int aspect;
	public int camera;
	public float volume;
	public float brightness;
	
	public GameOptions()
	{
		resX = 1024;
		resY = 768;
		window = 0;
		aspect = 0;
		camera = 0;
		volume = 1.0f;
		brightness = 0.5f;
	}
	
	public GameOptions(GameOptions other)
	{
		resX = other.resX;
		resY = other.resY;
		window = other.window;
		aspect = other.aspect;
		camera = other.camera;
		volume = other.volume;
		brightness = other.brightness;
	}
}
