/*
 * A saved game's data: its name and options, per-row stats, a 12 by 12 grid of fact counters,
 * progress markers and repeat settings. The constructor fills both arrays, so every element exists
 * before any of them is read.
 */
using UnityEngine;

/// <summary>
/// One saved game. A new game holds the values FileIO_script gives when no game is loaded.
/// </summary>
public class GameFileContents
{
	public class TimeserStat
	{
		public int numMinutesOnTimeser;
		public int attempts;
		public int challenges;
		public int finished;
		public int skip;
	}
	
	public class FactPair
	{
		public int attempts;
		public int successes;
		public int completed;
	}
	
	public string gameName;
	public string studentName = "";
	public GameOptions options = new GameOptions();
	
	public TimeserStat[] timeserStats = new TimeserStat[12];
	public FactPair[,] factPairs = new FactPair[12,12];
	
	public int whichCheckpointReached = 0;
	public int levelLock = 0;
	public int currentWorld = 0;
	
	public int repeat = 0;
	public int repeatTimeser = 2;
	public int[] repeatTimesee = new int[12];
	public int repeatBasketMarker = 1;
	public int repeatMiniBossMarker = 0;
	
	public int[] timeserOrder = new int[] {2,3,4,5,6,7,8,9,11,12};
	public float baseAnswerTime = 3.75f;
	
	public GameFileContents(string _gameName)
	{
		gameName = _gameName;
		
		// Both indices run from 0 to 11, so every timeserStats slot and every factPairs cell gets
		// a fresh object; without this loop the array elements would stay null.
		for (int t = 0; t < 12; t++)
		{
			timeserStats[t] = new TimeserStat();
			
			for (int tt = 0; tt < 12; tt++)
			{
				factPairs[t,tt] = new FactPair();
			}
		}
	}
}
