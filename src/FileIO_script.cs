/*
 * Keeps one loaded save game in static state and stores it as a text file with one value per line.
 * It also manages the folder layout, five home save slots, per-class school folders, a marker
 * file, a status log and a 16-byte binary settings file. SynchronousAwake must run first: it
 * builds every path, creates missing folders, checks that it can write, and creates the pre-game
 * options that the option getters fall back to. LoadGame parses one of several header layouts into
 * currentGame, and SaveGame always writes the newest layout back, so that reader branch must list
 * fields in the writer's order. Between those calls the getters and setters work on currentGame in
 * memory, and they mirror changes through InternetIO_script when GB.webGame is set. On macOS
 * players and the editor, the save files, folders and status log it creates are passed to a
 * spawned chmod process.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

public class FileIO_script : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and used only as the host for StartCoroutine, so the upload coroutines need
    /// Awake to have run on a live instance.
    /// </summary>
    public static FileIO_script s_fileIO_script = null;

    /// <summary>
    /// True after SynchronousAwake only when at least one of the four save folders was created
    /// during that call.
    /// </summary>
    public static bool createdDirectories = false;

    /// <summary>
    /// Absolute paths filled by SynchronousAwake from the platform-specific relative parts below;
    /// they stay null in the web player, where the disk methods return before using them.
    /// </summary>
    static string SaveDir, SavedGamesDir, SavedGamesHomeDir, SavedGamesSchoolDir, ErrorFile, marker;

    static string winSavedGamesDir = "SavedGames\\";
    static string winSavedGamesHomeDir = "SavedGames\\Home\\";
    static string winSavedGamesSchoolDir = "SavedGames\\School\\";
	static string winErrorFile = "status.txt";
    static string winMarker = "marker.txt";
    
    static string macSavedGamesDir = "SavedGames/";
    static string macSavedGamesHomeDir = "SavedGames/Home/";
    static string macSavedGamesSchoolDir = "SavedGames/School/";
	static string macErrorFile = "status.txt";
    static string macMarker = "marker.txt";
    
    /// <summary>
    /// Only the one for the running platform is assigned; Chmod() always uses macSaveDir, which is
    /// set on every non-Windows player.
    /// </summary>
    static string winSaveDir,macSaveDir;
    
    /// <summary>
    /// The loaded game, or null when none is loaded; GameInPlay and the getters and setters all key
    /// off this being non-null.
    /// </summary>
    static public GameFileContents currentGame = null;
    /// <summary>
    /// Where the no-path SaveGame overloads write; LoadGame sets it before parsing and CloseGame
    /// clears it.
    /// </summary>
    protected static string currentPathAndFilename = null;
    /// <summary>
    /// Holds the timesees not marked for repeat, rebuilt by Populate_repeatTimeseeOrderByBasket and
    /// drawn from by GetRandomRepeatTimeseeThatWasPassedOff; it is null until the first populate.
    /// </summary>
    public static ArrayList repeatTimeseeThatWasPassedOff = null;
    /// <summary>
    /// Four baskets by three battle rooms, read as [basket marker - 1, room].
    /// Populate_repeatTimeseeOrderByBasket replaces the whole table, so these starting values apply
    /// only until repeat markers are computed.
    /// </summary>
    public static int[,] repeatTimeseeOrderByBasket = { {4,10,2}, {6,5,11}, {8,7,1}, {9,12,3} };
    /// <summary>
    /// Options used while no game is loaded; SynchronousAwake creates them, so IsWidescreen,
    /// IsCurrentCameraEasy and GetCurrentOptions depend on it having run.
    /// </summary>
    protected static GameOptions preGameOptions = null;
    
    /// <summary>
    /// Time.time at the last load that parsed through; UploadWhenSaved subtracts it to report
    /// session minutes.
    /// </summary>
    public static float startGameTime;
    
    
	public void Awake()
	{
        // Static methods reach this instance through s_fileIO_script; a second instance would
        // replace it.
        s_fileIO_script = this;
	}
    
    
    public static void SynchronousAwake()
    {
        // In the web player no paths or folders are set up, and only the game state at the end is
        // reset.
        if (!GB.webPlayer)
        {
        // set paths
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // Only WindowsPlayer takes this branch; editors and all other players use the
            // forward-slash form. The data folder is resolved two levels above
            // Application.dataPath, outside the player's data folder.
            winSaveDir = Application.dataPath + "\\..\\..\\TimezAttackData\\";
            
            SaveDir = winSaveDir;
            SavedGamesDir = winSaveDir + winSavedGamesDir;
            SavedGamesHomeDir = winSaveDir + winSavedGamesHomeDir;
            SavedGamesSchoolDir = winSaveDir + winSavedGamesSchoolDir;
            ErrorFile = winSaveDir + winErrorFile;
            marker = winSaveDir + winMarker;
        }
        else // MAC
        {
            macSaveDir = Application.dataPath + "/../../TimezAttackData/";
            
            SaveDir = macSaveDir;
            SavedGamesDir = macSaveDir + macSavedGamesDir;
            SavedGamesHomeDir = macSaveDir + macSavedGamesHomeDir;
            SavedGamesSchoolDir = macSaveDir + macSavedGamesSchoolDir;
				ErrorFile = macSaveDir + macErrorFile;
    		marker = macSaveDir + macMarker;
        }
        
		// create if doesn't exist
    	try
    	{
        // Reset first so the flag reports only this call. Each missing level is created parent
        // before child, and any exception jumps to the catch with later folders left uncreated.
        createdDirectories = false;
		if (!Directory.Exists(SaveDir))
		{
			Directory.CreateDirectory(SaveDir);
            ChmodDir(macSaveDir);
            createdDirectories = true;
		}
        
        if (!Directory.Exists(SavedGamesDir))
        {
            Directory.CreateDirectory(SavedGamesDir);
            ChmodDir(SavedGamesDir);
            createdDirectories = true;
        }
        
        if (!Directory.Exists(SavedGamesHomeDir))
        {
            Directory.CreateDirectory(SavedGamesHomeDir);
            ChmodDir(SavedGamesHomeDir);
            createdDirectories = true;
        }
        
        if (!Directory.Exists(SavedGamesSchoolDir))
        {
            Directory.CreateDirectory(SavedGamesSchoolDir);
            ChmodDir(SavedGamesSchoolDir);
            createdDirectories = true;
        }
        
        if (GetClassNames().Length == 0)
        {
        }
    	}
    	catch 
    	{
			// Any exception while checking or creating folders is reduced to an abort flag and a
			// path text stored in GB; the exception itself is dropped.
			GB.writeAccessAbortString = SavedGamesDir + " or lower";
			GB.writeAccessAbort = true;
    	}
		
		
		// try to write to file "status.txt"
		try
		{
			// Checks write access by creating status.txt. File.CreateText truncates it, so the log
			// that ErrOut appends to starts empty on every launch.
			StreamWriter streamWriter = File.CreateText(ErrorFile);
			streamWriter.Close();
			ChmodFile(ErrorFile);
		}
		catch 
		{
			GB.writeAccessAbortString = ErrorFile;
			GB.writeAccessAbort = true;
		}
        }
		
		// Runs on every platform, web player included: any loaded game is dropped without being
		// saved, and options fall back to fresh defaults.
		currentGame = null;
		currentPathAndFilename = null;
        
        preGameOptions = new GameOptions();
    }
        
    
    
    
    public static bool GameInPlay()
    {
        // A null currentGame is the only no-game signal; CloseGame sets it, and so does a failed
        // LoadGame.
        if (currentGame == null)
            return false;
        else
            return true;
    }
    
    
    
    public static void FlushCurrentGame()
    {
        // Saves to currentPathAndFilename without uploading; does nothing when no game is loaded.
        SaveGame(false);
    }
    
    public static void FlushCurrentGame(bool upload)
    {
        SaveGame(upload);
    }    
    
    
    public static void CloseGame()
    {
        CloseGame(false);
    }
    
    
    public static void CloseGame(bool upload)
    {
        // Flushing must come before the fields are cleared, since SaveGame without a path does
        // nothing once currentGame is null.
        FlushCurrentGame(upload);
        
        // close current game
        currentGame = null;
        currentPathAndFilename = null;
    }
    
    
    
    public static int GetLowestIncompleteTimeser()
    {
        if (!GameInPlay())
        {
            // Returns 2 both with no game and when every map slot is finished or skipped;
            // AreAllTimesersCompleted tells the latter case apart.
            return 2;
        }
        
        for (int idx = 0; idx < 10; idx++)
        {
            // Walks the ten map slots in order; timeserOrder values must lie in 1..12 to index
            // timeserStats. Example: order 2,3,4,... with 2 finished and 3 skipped returns 4.
            int t = currentGame.timeserOrder[idx];
            
            if (currentGame.timeserStats[t-1].finished == 0 && currentGame.timeserStats[t-1].skip == 0)
            {
                // Written only on a hit, so the GB field keeps its earlier value when the
                // fall-through 2 is returned.
                GB.lowestIncompleteTimeserForWindowsBetaUpload = t;
                return t;
            }
        }
        
        return 2;
    }
    
    
    
    public static bool AreAllTimesersCompleted()
    {
        if (!GameInPlay())
        {
            return false;
        }
        
        // Walks the map order, as GetLowestIncompleteTimeser does: 1 and 10 are not on the map.
        for (int idx = 0; idx < 10; idx++)
        {
            int t = currentGame.timeserOrder[idx];
            // Uses the same test as GetLowestIncompleteTimeser, so this is true exactly when that
            // method finds no slot and falls through.
            if (currentGame.timeserStats[t-1].finished == 0 && currentGame.timeserStats[t-1].skip == 0)
            {
                return false;
            }
        }
        
        return true;
    }
    
    
    
    public static int NumTimesersWorkedThrough()
    {
        if (!GameInPlay())
        {
            return 0;
        }
        
        int count = 0;
        
        // Unlike the map-order checks, this covers all twelve timesers, 1 and 10 included. A
        // finished timeser that is also skipped is not counted.
        for (int t = 1; t <= 12; t++)
        {
            if (currentGame.timeserStats[t-1].finished == 1 && currentGame.timeserStats[t-1].skip == 0)
            {
               count++;
            }
        }
        
        return count;
    }    
    
    
    
    
    public static int NumTimesersMarkedToSkip()
    {
        if (!GameInPlay())
        {
            return 0;
        }
        
        int count = 0;

        for (int t = 1; t <= 12; t++)
        {
            // Counts all twelve entries, although GetTimeserStats_Skip and SetTimeserStats_Skip
            // clamp to 2 and so never address index 0.
            if (currentGame.timeserStats[t-1].skip == 1)
            {
               count++;
            }
        }
        
        return count;
    }
    
    
    
    
    public static int GetWhichCheckpointReached()
    {
        // Returns 0 with no game; loaded values come straight from the file and are not
        // range-checked.
        if (!GameInPlay()) return 0;
        
        return currentGame.whichCheckpointReached;
    }
    
    
    
    public static void SetWhichCheckpointReached(int checkpoint)
    {
        // Both gates apply: with GB.updateFile false the call changes nothing and posts nothing.
        // The new value lives in memory until the next save.
        if (GameInPlay() && GB.updateFile) 
        {
            currentGame.whichCheckpointReached = checkpoint;
            
            if (GB.webGame)
            {
                InternetIO_script.PostWhichCheckpointReached(checkpoint);
            }
        }        

    }
    
    
    
    
    public static void IncrementCheckpointReached()
    {
        if (GameInPlay() && GB.updateFile)
        {
            // Cycles through 1 to 5: 4 becomes 5, and 5 becomes 6 and then wraps to 1. A stored 0
            // becomes 1.
            currentGame.whichCheckpointReached++;
            if (currentGame.whichCheckpointReached > 5)
            {
                currentGame.whichCheckpointReached = 1;
            }

            if (GB.webGame)
            {
                InternetIO_script.PostWhichCheckpointReached(currentGame.whichCheckpointReached);
            }
            
            // if on repeat basket 
            if (currentGame.repeat == 1)
            {
                // In repeat mode each checkpoint moves to the next basket row and resets the
                // miniboss marker, which SetFactPair_Completed then advances. GetRepeatTimesee
                // needs this marker to stay within 1..4.
                currentGame.repeatBasketMarker++;
                currentGame.repeatMiniBossMarker = 0;
            }
            
        }        
    }







    // level unlocks

    public static int GetLevelLock()
    {
        // Returns 0 with no game. LoadGame also forces 0 for the two older file headers.
        if (!GameInPlay()) return 0;
        
        return currentGame.levelLock;
    }
    
    
    
    public static void SetLevelLock(int levelUnlockIdx)
    {
        // Unlike the stat setters, this ignores GB.updateFile and writes whenever a game is
        // loaded.
        if (GameInPlay()) 
        {
            currentGame.levelLock = levelUnlockIdx;

            if (GB.webGame)
            {
                InternetIO_script.PostLevelLock(levelUnlockIdx);
            }
        }        
    }    
    
    
    
    
    // current world
    public static int GetCurrentWorld()
    {
        // Returns 0 with no game. LoadGame also forces 0 in the FREE version, and in PILOT once
        // GB.ExpiredVersion() is true.
        if (!GameInPlay()) return 0;
        
        return currentGame.currentWorld;
    }
    
    
    
    public static void SetCurrentWorld(int currentWorld)
    {
        // Also not gated by GB.updateFile.
        if (GameInPlay()) 
        {
            currentGame.currentWorld = currentWorld;

            if (GB.webGame)
            {
                InternetIO_script.PostCurrentWorld(currentWorld);
            }
        }        
    }








    // fact pairs
    
    public static void IncrementFactPair_Attempts(int timeser, int timesee)
    {
        // Out-of-range indices are clamped, not rejected: timeser 0 counts against 1, and 15
        // counts against 12. The 1-based pair maps to factPairs[timeser-1, timesee-1].
        if (timeser < 1)
            timeser = 1;
        if (timeser > 12)
            timeser = 12;
        if (timesee < 1)
            timesee = 1;
        if (timesee > 12)
            timesee = 12;
        
        if (GameInPlay() && GB.updateFile) 
        {
            currentGame.factPairs[timeser-1,timesee-1].attempts++;
            
            if (GB.webGame)
            {
                // Posts the new running total, not the increment.
                InternetIO_script.PostFactPair_Attempts(timeser,timesee,currentGame.factPairs[timeser-1,timesee-1].attempts);
            }
        }
    }    
    
    
    public static void IncrementFactPair_Successes(int timeser, int timesee)
    {
        // Same clamping and gates as IncrementFactPair_Attempts; this touches only the successes
        // count.
        if (timeser < 1)
            timeser = 1;
        if (timeser > 12)
            timeser = 12;
        if (timesee < 1)
            timesee = 1;
        if (timesee > 12)
            timesee = 12;
        
        if (GameInPlay() && GB.updateFile) 
        {
            currentGame.factPairs[timeser-1,timesee-1].successes++;
            
            if (GB.webGame)
            {
                InternetIO_script.PostFactPair_Successes(timeser,timesee,currentGame.factPairs[timeser-1,timesee-1].successes);
            }
        }
    }    
    
    
    public static void SetFactPair_Completed(int timeser, int timesee)
    {
        if (timeser < 1)
            timeser = 1;
        if (timeser > 12)
            timeser = 12;
        if (timesee < 1)
            timesee = 1;
        if (timesee > 12)
            timesee = 12;
        
        if (GameInPlay() && GB.updateFile) 
        {
            // Completion is a flag set to 1. Calling again leaves it at 1 but still advances the
            // miniboss marker below.
            currentGame.factPairs[timeser-1,timesee-1].completed = 1;

            if (GB.webGame)
            {
                InternetIO_script.PostFactPair_Completed(timeser,timesee,currentGame.factPairs[timeser-1,timesee-1].completed);
            }

            // A marker of 0, as left by a repeat checkpoint, ends at 2 after the increment; any
            // other value rises by 1, so 2 becomes 3. This runs in and out of repeat mode.
            if (currentGame.repeatMiniBossMarker == 0)
            {
                currentGame.repeatMiniBossMarker = 1;
            }
            currentGame.repeatMiniBossMarker++;
        }        
    }
    
    
    
    
    // timeser stats
    
    public static void IncrementTimeserStats_Minutes(int timeser, int additionalMinutes)
    {
        if (timeser < 1)
            timeser = 1;
        if (timeser > 12)
            timeser = 12;
        
        if (GameInPlay() && GB.updateFile) 
        {
            // additionalMinutes is added as given, so a negative value lowers the total.
            currentGame.timeserStats[timeser-1].numMinutesOnTimeser += additionalMinutes;

            if (GB.webGame)
            {
                InternetIO_script.PostTimeserStat_MinutesOnTimeser(timeser,currentGame.timeserStats[timeser-1].numMinutesOnTimeser);
            }
        }        
    }

    
    public static void IncrementTimeserStats_Attempts(int timeser)
    {
        if (timeser < 1)
            timeser = 1;
        if (timeser > 12)
            timeser = 12;
        
        if (GameInPlay() && GB.updateFile) 
        {
            currentGame.timeserStats[timeser-1].attempts++;

            if (GB.webGame)
            {
                InternetIO_script.PostTimeserStat_Attempts(timeser,currentGame.timeserStats[timeser-1].attempts);
            }
        }       
    }
    
    
    
    public static void IncrementTimeserStats_Challenges(int timeser)
    {
        if (timeser < 1)
            timeser = 1;
        if (timeser > 12)
            timeser = 12;
        
        if (GameInPlay() && GB.updateFile) 
        {
            currentGame.timeserStats[timeser-1].challenges++;
            
            if (GB.webGame)
            {
                InternetIO_script.PostTimeserStat_Challenges(timeser,currentGame.timeserStats[timeser-1].challenges);
            }
        }       
    }    

    
    
    
    public static bool GetTimeserStats_Finished(int timeser)
    {
        if (timeser < 1)
            timeser = 1;
        if (timeser > 12)
            timeser = 12;
        
        // Clamping runs before the game check, so an out-of-range timeser reads slot 1 or 12
        // rather than failing.
        if (!GameInPlay()) return false;

        return (currentGame.timeserStats[timeser-1].finished > 0);
    }    
    
    public static void SetTimeserStats_Finished(int timeser)
    {
        if (timeser < 1)
            timeser = 1;
        if (timeser > 12)
            timeser = 12;
        
        if (GameInPlay() && GB.updateFile) 
        {
            // Finished is a 1/0 flag, and this class has no call that clears it once set.
            currentGame.timeserStats[timeser-1].finished = 1;

            if (GB.webGame)
            {
                InternetIO_script.PostTimeserStat_Finished(timeser,currentGame.timeserStats[timeser-1].finished);
            }
        }       
    }
    
    
    
    
    
    public static bool GetTimeserStats_Skip(int timeser)
    {
        // Skip is clamped to 2..12, unlike Finished (1..12), so asking about timeser 1 reads
        // timeser 2's flag.
        if (timeser < 2)
            timeser = 2;
        if (timeser > 12)
            timeser = 12;
        
        if (!GameInPlay()) return false;

        return (currentGame.timeserStats[timeser-1].skip > 0);
    }    
    
    public static void SetTimeserStats_Skip(int timeser, bool skip)
    {
        if (timeser < 2)
            timeser = 2;
        if (timeser > 12)
            timeser = 12;
        
        if (GameInPlay() && GB.updateFile) 
        {
            // Stored as 1 or 0 to match the checks elsewhere that compare with exactly those
            // values.
            currentGame.timeserStats[timeser-1].skip = skip ? 1 : 0;

            if (GB.webGame)
            {
                InternetIO_script.PostTimeserStat_Skip(timeser,currentGame.timeserStats[timeser-1].skip);
            }
        }       
    }





    // repeat timeses

    public static bool IsRepeat()
    {
        if (!GameInPlay()) return false;
        
        // Only exactly 1 counts as repeat here, while ComputeRepeatMarkers and LoadGame test
        // repeat > 0.
        return (currentGame.repeat == 1);
    }
    
    
    
    public static void SetRepeat(bool repeat)
    {
        if (GameInPlay()) 
        {
            // Setting repeat does not recompute the basket or miniboss markers;
            // ComputeRepeatMarkers does that.
            currentGame.repeat = repeat ? 1 : 0;

            if (GB.webGame)
            {
                InternetIO_script.PostRepeat(currentGame.repeat);
            }
        }        
    }    
    
    
    
    public static int GetRepeatBasketMarker()
    {
        // Returns 1 with no game, the lowest row GetRepeatTimesee accepts.
        if (!GameInPlay()) return 1;
        
        return currentGame.repeatBasketMarker;
    }

    public static int GetRepeatMiniBossMarker()
    {
        if (!GameInPlay()) return 0;
        
        return currentGame.repeatMiniBossMarker;
    }

    
    public static int GetRepeatTimeser()
    {
        if (!GameInPlay()) return 2;
        
        return currentGame.repeatTimeser;
    }
    
    
    
    public static void SetRepeatTimeser(int repeatTimeser)
    {
        if (GameInPlay()) 
        {
            currentGame.repeatTimeser = repeatTimeser;
            
            if (GB.webGame)
            {
                InternetIO_script.PostRepeatTimeser(repeatTimeser);
            }
        }        
    }    

    
    
    
    
    public static int GetRepeatTimesee(int battleRoomIdx)
    {
        if (!GameInPlay()) return 2;

        // Reads the shared static table, not the game. currentGame.repeatBasketMarker must be 1..4
        // and battleRoomIdx 0..2, or the array index throws. Cells that
        // Populate_repeatTimeseeOrderByBasket did not fill hold 0.
        return repeatTimeseeOrderByBasket[currentGame.repeatBasketMarker-1, battleRoomIdx];
    }
    
    
    
    public static void SetRepeatTimesee(int repeatTimesee, bool _repeat)
    {
        // Not gated by GB.updateFile. Changing the marks does not rebuild the basket table;
        // ComputeRepeatMarkers does that.
        if (GameInPlay()) 
        {
            // normalize input
            if (repeatTimesee < 1)
                repeatTimesee = 1;
            if (repeatTimesee > 12)
                repeatTimesee = 12;
            
            // store
            currentGame.repeatTimesee[repeatTimesee-1] = _repeat ? 1 : 0;

            if (GB.webGame)
            {
                InternetIO_script.PostRepeatTimesee(repeatTimesee,currentGame.repeatTimesee[repeatTimesee-1]);
            }
        }        
    }    
    
    public static void ComputeRepeatMarkers()
    {
        // The table is filled from the last basket backwards, three per basket, and the markers
        // point at the first filled cell. Example: 5 marks give basket 4 - (4/3) = 3 and miniboss
        // 1 - (5 - 2*3) = 2. One mark gives basket 4 and miniboss 3, and 12 give 1 and 1. With
        // repeat off or no marks, the markers keep their values.
        int repeatCount = 0;

        // Needs a loaded game, since currentGame is dereferenced without a check; only entries
        // equal to 1 are counted.
        for (int i = 0; i < 12; i++)
        {
            if (currentGame.repeatTimesee[i] == 1)
            {
                repeatCount++;
            }
        }
        
        // repeat mode
        if (currentGame.repeat > 0 && repeatCount > 0)
        {
            // basket marker initial
            currentGame.repeatBasketMarker = 4 - ((repeatCount-1) / 3);
            
            // miniboss marker initial
            currentGame.repeatMiniBossMarker = 1 - (repeatCount - ((5-currentGame.repeatBasketMarker)*3));
            
            // build list of repeat timesees
            Populate_repeatTimeseeOrderByBasket(repeatCount);
        }
    }
    
    
    protected static void Populate_repeatTimeseeOrderByBasket(int repeatCount)
    {
        // Fills cells from [3,2] backwards along a row and then up a row, using one random marked
        // timesee per cell without reuse. So 5 marks fill row 3 plus [2,2] and [2,1]; every other
        // cell stays 0 from the fresh array.
        repeatTimeseeOrderByBasket = new int[4,3];
        
        // Rebuilt together with the table: the unmarked timesees, 1-based, become the pool for
        // GetRandomRepeatTimeseeThatWasPassedOff.
        repeatTimeseeThatWasPassedOff = new ArrayList();
        
        ArrayList availableRepeatTimeseeOptions = new ArrayList();
        for (int t = 0; t < 12; t++)
        {
            if (currentGame.repeatTimesee[t] == 1)
            {
                availableRepeatTimeseeOptions.Add(t+1);
            }
            else
            {
                repeatTimeseeThatWasPassedOff.Add(t+1);
            }
        }
        
        int m = 3;
        int b = 2;
        for (int i = 0; i < repeatCount; i++)
        {
            int listCount = availableRepeatTimeseeOptions.Count;
            // UnityEngine.Random.Range with ints excludes the upper bound, so the index always
            // falls inside the shrinking list. repeatCount comes from the same == 1 count, so the
            // list never runs out.
            int randomElementThatWillBePassedOffAsThisMinibossTimesee = Random.Range(0,listCount);
            repeatTimeseeOrderByBasket[m,b] = (int) availableRepeatTimeseeOptions[randomElementThatWillBePassedOffAsThisMinibossTimesee];
            availableRepeatTimeseeOptions.RemoveAt(randomElementThatWillBePassedOffAsThisMinibossTimesee);
            
            b--;
            if (b < 0)
            {
                b = 2;
                m--;
            }
            // These clamps matter only after the last cell: with 12 marks, the step past [0,0]
            // would leave m at -1, which is pulled back to 0.
            if (b < 0) b = 0;
            if (b > 2) b = 2;
            if (m < 0) m = 0;
            if (m > 3) m = 3;
        }
    }

    public static int GetRandomRepeatTimeseeThatWasPassedOff()
    {
        // Needs Populate_repeatTimeseeOrderByBasket to have run, because the list is created
        // there. It returns -1 when every timesee was marked for repeat.
        if (!GameInPlay()) return 2;
        
        int listCount = repeatTimeseeThatWasPassedOff.Count;
        if (listCount == 0)
        {
            return -1;
        }
        int randomIdx = UnityEngine.Random.Range(0,listCount);

        return (int)repeatTimeseeThatWasPassedOff[randomIdx];
    }    








    // timeser order

    public static int GetTimeserOrderForMap(int idx)
    {
        // The index is clamped to the ten map slots 0..9. With no game it returns 0, which is not
        // a valid timeser.
        if (idx < 0)
            idx = 0;
        if (idx > 9)
            idx = 9;
        
        if (!GameInPlay()) return 0;
        
        return currentGame.timeserOrder[idx];
    }
    
    
    
    public static void SetTimeserOrderForMap(int idx, int timeser)
    {
        if (idx < 0)
            idx = 0;
        if (idx > 9)
            idx = 9;
        
        // Timeser is clamped to 2..12. Like the other map setters, this ignores GB.updateFile and
        // is persisted only by the next save.
        if (timeser < 2)
            timeser = 2;
        if (timeser > 12)
            timeser = 12;
        
        if (GameInPlay()) 
        {
            currentGame.timeserOrder[idx] = timeser;
        }        
    }


	// base answer time

	public static float GetBaseAnswerTime()
	{
		if (GameInPlay())
		{
			return currentGame.baseAnswerTime;
		}
		else
		{
			// Without a game, returns the same default that LoadGame assigns for the older file
			// headers.
			return 3.75f;
		}
	}



    
    public static bool IsWidescreen ()
    {
        // Reads the loaded game's options when there are any, otherwise the pre-game ones, so the
        // answer can change when a game is loaded or closed.
        if (currentGame != null)
        {
            return (currentGame.options.aspect == 1);
        }
        else
        {
            return (preGameOptions.aspect == 1);
        }
    }
    

    public static bool IsCurrentCameraEasy ()
    {
        if (currentGame != null)
        {
            return (currentGame.options.camera == 0);
        }
        else
        {
            return (preGameOptions.camera == 0);
        }
    }







    
    
    
    // OPTIONS
    
    
    // return reference to option structure
    public static GameOptions GetCurrentOptions()
    {
        // Before SynchronousAwake has run, this returns null when no game is loaded.
        if (currentGame != null)
        {
            return currentGame.options;
        }
        else
        {
            return preGameOptions;
        }
    }
    
    
    
    // fill options with defaults
    public static void ResetCurrentOptions()
    {
        if (currentGame != null)
        {
            // Only the active option set is reset; the other keeps its values.
            currentGame.options = new GameOptions(); // overriden at TitleCard with current resolution
        }
        else
        {
            preGameOptions = new GameOptions(); // overriden at TitleCard with current resolution
        }
        
        // Persists the reset at once when a game is loaded; with none, SaveGame skips and the
        // defaults live only in memory.
        FlushCurrentGame();
    }
    
    
    
    // copy from current game options to pre game options (if in a game)
    public static void CopyGameOptionsToPreGameOptions()
    {
        if (currentGame != null)
        {
            // Uses the GameOptions copy constructor, so the pre-game settings survive CloseGame
            // clearing currentGame.
            preGameOptions = new GameOptions(currentGame.options);
        }
    }
    
    
    
    

    
    
    
    // fill out GameFileContents structure
    public static void LoadGame(string pathAndFilename)
    {
        if (GB.webPlayer) return;
        
        // CloseGame saves any open game to its own file before currentPathAndFilename is
        // reassigned below.
        CloseGame();
        
        try
        {
            // Set before parsing, so even a failed load leaves this pointing at the new file while
            // currentGame is null.
            currentPathAndFilename = pathAndFilename;

            using StreamReader streamReader = File.OpenText(pathAndFilename);
            
            // The first line selects the layout; an unrecognised header matches no branch and
            // leaves currentGame null.
            string version = streamReader.ReadLine();
            
            
            
            // VERSION 2
            if (version == "TAFileIOVersion0x0003")
            {
                // ctor
                string gameName = streamReader.ReadLine();
                // This layout has no per-timeser skip line, no map order and no base answer time,
                // so those take fixed values below.
                currentGame = new GameFileContents(gameName);
                
                
                // read
                currentGame.studentName = streamReader.ReadLine();
                
                // Each value is one line in fixed order. A missing line reads as null, which
                // Convert.ToInt32 turns into 0; non-numeric text throws to the catch.
                currentGame.options.resX = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.resY = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.window = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.aspect = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.camera = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.volume = (float)(System.Convert.ToDouble(streamReader.ReadLine()));
                currentGame.options.brightness = (float)(System.Convert.ToDouble(streamReader.ReadLine()));
                
                for (int t = 0; t < 12; t++)
                {
                    currentGame.timeserStats[t].numMinutesOnTimeser = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].attempts = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].challenges = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].finished = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].skip = 0;
                    
                    for (int tt = 0; tt < 12; tt++)
                    {
                        currentGame.factPairs[t,tt].attempts = System.Convert.ToInt32(streamReader.ReadLine());
                        currentGame.factPairs[t,tt].successes = System.Convert.ToInt32(streamReader.ReadLine());
                        currentGame.factPairs[t,tt].completed = System.Convert.ToInt32(streamReader.ReadLine());
                    }
                }
                
                currentGame.whichCheckpointReached = System.Convert.ToInt32(streamReader.ReadLine());
                
                currentGame.levelLock = System.Convert.ToInt32(streamReader.ReadLine());
                // The stored level lock is read only to keep the later lines aligned; the game
                // starts at 0.
                currentGame.levelLock = 0;
                currentGame.currentWorld = System.Convert.ToInt32(streamReader.ReadLine());
                
                currentGame.repeat = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.repeatTimeser = System.Convert.ToInt32(streamReader.ReadLine());

                int repeatCount = 0;
                for (int i = 0; i < 12; i++)
                {
                    currentGame.repeatTimesee[i] = System.Convert.ToInt32(streamReader.ReadLine());
                    if (currentGame.repeatTimesee[i] > 0)
                    {
                        repeatCount++;
                    }
                }
                
                // ComputeRepeatMarkers re-counts only entries equal to 1, so values above 1 can
                // pass this test without changing the markers.
                if (currentGame.repeat > 0 && repeatCount > 0)
                {
                    ComputeRepeatMarkers();
                }
                
                // This layout stores no map order, so the default sequence is used: 2 through 9,
                // then 11 and 12.
                currentGame.timeserOrder[0] = 2;
                currentGame.timeserOrder[1] = 3;
                currentGame.timeserOrder[2] = 4;
                currentGame.timeserOrder[3] = 5;
                currentGame.timeserOrder[4] = 6;
                currentGame.timeserOrder[5] = 7;
                currentGame.timeserOrder[6] = 8;
                currentGame.timeserOrder[7] = 9;
                currentGame.timeserOrder[8] = 11;
                currentGame.timeserOrder[9] = 12;
                
                currentGame.baseAnswerTime = 3.75f;
            }
            
            
            
            
            // VERSION 3
            else if (version == "TAFileIOVersion0x0004")
            {
                // ctor
                string gameName = streamReader.ReadLine();
                currentGame = new GameFileContents(gameName);
                
                
                // read
                currentGame.studentName = streamReader.ReadLine();
                
                currentGame.options.resX = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.resY = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.window = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.aspect = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.camera = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.volume = (float)(System.Convert.ToDouble(streamReader.ReadLine()));
                currentGame.options.brightness = (float)(System.Convert.ToDouble(streamReader.ReadLine()));
                
                for (int t = 0; t < 12; t++)
                {
                    currentGame.timeserStats[t].numMinutesOnTimeser = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].attempts = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].challenges = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].finished = System.Convert.ToInt32(streamReader.ReadLine());
                    // From this layout on, each timeser has a skip line after finished.
                    currentGame.timeserStats[t].skip = System.Convert.ToInt32(streamReader.ReadLine());
                    
                    for (int tt = 0; tt < 12; tt++)
                    {
                        currentGame.factPairs[t,tt].attempts = System.Convert.ToInt32(streamReader.ReadLine());
                        currentGame.factPairs[t,tt].successes = System.Convert.ToInt32(streamReader.ReadLine());
                        currentGame.factPairs[t,tt].completed = System.Convert.ToInt32(streamReader.ReadLine());
                    }
                }
                
                currentGame.whichCheckpointReached = System.Convert.ToInt32(streamReader.ReadLine());
                
                currentGame.levelLock = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.levelLock = 0;
                currentGame.currentWorld = System.Convert.ToInt32(streamReader.ReadLine());
                
                currentGame.repeat = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.repeatTimeser = System.Convert.ToInt32(streamReader.ReadLine());
                
                int repeatCount = 0;
                for (int i = 0; i < 12; i++)
                {
                    currentGame.repeatTimesee[i] = System.Convert.ToInt32(streamReader.ReadLine());
                    if (currentGame.repeatTimesee[i] > 0)
                    {
                        repeatCount++;
                    }
                }
                
                if (currentGame.repeat > 0 && repeatCount > 0)
                {
                    ComputeRepeatMarkers();
                }
                
                
                // This layout adds ten map-order lines after the repeat data.
                for (int t = 0; t < 10; t++)
                {
                    currentGame.timeserOrder[t] = System.Convert.ToInt32(streamReader.ReadLine());
                }
                
                currentGame.baseAnswerTime = 3.75f;
            }
            
            
            
            
            // VERSION 4
            else if (version == "TAFileIOVersion0x0005")
            {
                // ctor
                string gameName = streamReader.ReadLine();
                currentGame = new GameFileContents(gameName);
                
                
                // read
                currentGame.studentName = streamReader.ReadLine();
                
                currentGame.options.resX = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.resY = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.window = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.aspect = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.camera = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.options.volume = (float)(System.Convert.ToDouble(streamReader.ReadLine()));
                currentGame.options.brightness = (float)(System.Convert.ToDouble(streamReader.ReadLine()));
                
                for (int t = 0; t < 12; t++)
                {
                    currentGame.timeserStats[t].numMinutesOnTimeser = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].attempts = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].challenges = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].finished = System.Convert.ToInt32(streamReader.ReadLine());
                    currentGame.timeserStats[t].skip = System.Convert.ToInt32(streamReader.ReadLine());
                    
                    for (int tt = 0; tt < 12; tt++)
                    {
                        currentGame.factPairs[t,tt].attempts = System.Convert.ToInt32(streamReader.ReadLine());
                        currentGame.factPairs[t,tt].successes = System.Convert.ToInt32(streamReader.ReadLine());
                        currentGame.factPairs[t,tt].completed = System.Convert.ToInt32(streamReader.ReadLine());
                    }
                }
                
                currentGame.whichCheckpointReached = System.Convert.ToInt32(streamReader.ReadLine());
                
                currentGame.levelLock = System.Convert.ToInt32(streamReader.ReadLine());
                // From this layout on, the stored level lock is kept.
                currentGame.currentWorld = System.Convert.ToInt32(streamReader.ReadLine());
                
                currentGame.repeat = System.Convert.ToInt32(streamReader.ReadLine());
                currentGame.repeatTimeser = System.Convert.ToInt32(streamReader.ReadLine());
                
                int repeatCount = 0;
                for (int i = 0; i < 12; i++)
                {
                    currentGame.repeatTimesee[i] = System.Convert.ToInt32(streamReader.ReadLine());
                    // Any value other than 0 or 1 is cleared to 0, so the count below matches the
                    // == 1 count in ComputeRepeatMarkers.
                    if (currentGame.repeatTimesee[i] != 0 && currentGame.repeatTimesee[i] != 1)
                    {
                        currentGame.repeatTimesee[i] = 0;
                    }
                    if (currentGame.repeatTimesee[i] > 0)
                    {
                        repeatCount++;
                    }
                }
                
                if (currentGame.repeat > 0 && repeatCount > 0)
                {
                    ComputeRepeatMarkers();
                }
                
                
                for (int t = 0; t < 10; t++)
                {
                    currentGame.timeserOrder[t] = System.Convert.ToInt32(streamReader.ReadLine());
                }
                
                // Only this layout stores the base answer time, and it is the last line SaveGame
                // writes.
                currentGame.baseAnswerTime = (float)(System.Convert.ToDouble(streamReader.ReadLine()));
            }


            
            
            
            
            // These version rules run after every layout: FREE always starts at world 0, PILOT
            // does once expired, and FACTOPIA keeps the stored world.
            if (GB.gameVersion == GB.GameVersionEnum.FACTOPIA)
            {
                // no changes
            }
            else if (GB.gameVersion == GB.GameVersionEnum.PILOT)
            {
                if (GB.ExpiredVersion())
                {
                    currentGame.currentWorld = 0;
                }
            }
            else if (GB.gameVersion == GB.GameVersionEnum.FREE)
            {
                currentGame.currentWorld = 0;
            }
            
            streamReader.Close();
            
            // Set only when parsing got this far; UploadWhenSaved uses it for its minute count.
            startGameTime = Time.time;
            
            // upload player ID to aggregate data
            if (GB.pingHome)
            {
                // Starts the coroutine by name on the instance set in Awake.
                s_fileIO_script.StartCoroutine("UploadWhenLoaded");
            }
        }
        catch
        {
            // Any parse or I/O failure lands here. A partly filled game is dropped, so it is neither
            // played nor saved over the file.
            currentGame = null;
            GB.Err(1,"could not load game [" + pathAndFilename + "]");
        }
    }
    

    
    
    
    
    // read just the game name from a file
    protected static string ReadJustTheGameName(string pathAndFilename)
    {
        // Returns empty text for an unknown header or any read failure, which
        // PopulateSavedHomeGamesList shows as an empty slot.
        if (GB.webPlayer) return "Web Player";
        
        string gameName = "";
        try
        {
            StreamReader streamReader = File.OpenText(pathAndFilename);
            
            string version = streamReader.ReadLine();
            
            if (version == "TAFileIOVersion0x0002")
            {
                gameName = streamReader.ReadLine();
            }
            else if (version == "TAFileIOVersion0x0003")
            {
                gameName = streamReader.ReadLine();
            }
            else if (version == "TAFileIOVersion0x0004")
            {
                gameName = streamReader.ReadLine();
            }
            else if (version == "TAFileIOVersion0x0005")
            {
                gameName = streamReader.ReadLine();
            }
            
            streamReader.Close();
        }
        catch
        {
            GB.Err(1,"could not load game [" + pathAndFilename + "]");
        }
        
        return gameName;
    }








    // overload to define default
    public static void SaveGame()
    {
        if (currentGame != null)
        {
            // Does nothing without a loaded game; otherwise writes to the path the game was loaded
            // from.
            SaveGame(currentPathAndFilename, currentGame, false);
        }
    }

    // overload to define default
    public static void SaveGame(bool upload)
    {
        if (currentGame != null)
        {
            SaveGame(currentPathAndFilename, currentGame, upload);
        }
    }
    
    // overload to define default
    public static void SaveGame(string pathAndFilename, GameFileContents game)
    {
        SaveGame(pathAndFilename, game, false);
    }
    public static void SaveGame(string pathAndFilename, GameFileContents game, bool upload)
    {
        // The web player never writes; this also skips the chmod and the upload below.
        if (GB.webPlayer) return;
        
        try
        {
            // File.CreateText replaces any existing content; any exception is logged through
            // GB.Err and not rethrown.
            StreamWriter streamWriter = File.CreateText(pathAndFilename);
            
            
            // Writes 530 lines in the order the 0x0005 reader in LoadGame expects; changing the
            // order or adding a line needs that reader changed to match.
            streamWriter.WriteLine("TAFileIOVersion0x0005"); // update each time
            
            
            // copy only valid portion of game structure
            streamWriter.WriteLine(game.gameName);
            streamWriter.WriteLine(game.studentName);
            
            streamWriter.WriteLine(game.options.resX.ToString());
            streamWriter.WriteLine(game.options.resY.ToString());
            streamWriter.WriteLine(game.options.window.ToString());
            streamWriter.WriteLine(game.options.aspect.ToString());
            streamWriter.WriteLine(game.options.camera.ToString());
            streamWriter.WriteLine(game.options.volume.ToString());
            streamWriter.WriteLine(game.options.brightness.ToString());
            
            for (int t = 0; t < 12; t++)
            {
                streamWriter.WriteLine(game.timeserStats[t].numMinutesOnTimeser.ToString());
                streamWriter.WriteLine(game.timeserStats[t].attempts.ToString());
                streamWriter.WriteLine(game.timeserStats[t].challenges.ToString());
                streamWriter.WriteLine(game.timeserStats[t].finished.ToString());
                streamWriter.WriteLine(game.timeserStats[t].skip.ToString());
                
                for (int tt = 0; tt < 12; tt++)
                {
                    streamWriter.WriteLine(game.factPairs[t,tt].attempts.ToString());
                    streamWriter.WriteLine(game.factPairs[t,tt].successes.ToString());
                    streamWriter.WriteLine(game.factPairs[t,tt].completed.ToString());
                }
            }
            
            streamWriter.WriteLine(game.whichCheckpointReached.ToString());
            
            streamWriter.WriteLine(game.levelLock.ToString());
            streamWriter.WriteLine(game.currentWorld.ToString());
            
            streamWriter.WriteLine(game.repeat.ToString());
            streamWriter.WriteLine(game.repeatTimeser.ToString());
            for (int t = 0; t < 12; t++)
            {
                streamWriter.WriteLine(game.repeatTimesee[t].ToString());
            }

            for (int t = 0; t < 10; t++)
            {
                streamWriter.WriteLine(game.timeserOrder[t].ToString());
            }



			streamWriter.WriteLine(game.baseAnswerTime.ToString());

            
            streamWriter.Close();
        }
        catch
        {
            GB.Err(1,"could not save game [" + pathAndFilename + "]");
        }
        
        // Runs even when the write failed.
        ChmodFile(pathAndFilename);
        
        // upload progress to aggregate data site for historical charting and graphing
        if (upload && GB.pingHome)
        {
            // Uploads only when asked to and when GB.pingHome is set; the coroutine reads the
            // in-memory game, not the file.
            s_fileIO_script.StartCoroutine("UploadWhenSaved");
        }
    }
    

    
    



    // score board markers
    
    public static void SaveMarker(string label)
    {
        // The marker file holds one label line, and each save replaces the previous label.
        if (GB.webPlayer) return;
        
        try
        {
            StreamWriter streamWriter = File.CreateText(marker);
            
            streamWriter.WriteLine(label);
            
            streamWriter.Close();
        }
        catch
        {
            GB.Err(1,"could not save marker [" + label + "]");
        }
        
        ChmodFile(marker);
    }
    

    public static string CheckForMarker()
    {
        if (GB.webPlayer) return "0";

        // Returns "0" in the web player, when the file is missing or unreadable, or when it is
        // empty, since string.Copy throws on the null from ReadLine.
        string nextLabel;
        try
        {
            StreamReader streamReader = File.OpenText(marker);
            
            nextLabel = streamReader.ReadLine();
            
            streamReader.Close();
            
            nextLabel = string.Copy(nextLabel);
        }
        catch
        {
            nextLabel = "0";
        }
        
        return nextLabel;
    }
    

    public static void DeleteMarker()
    {
        if (GB.webPlayer) return;
        
        try
        {
            // A missing marker is not an error; only a failed delete is logged.
            if (File.Exists(marker))
            {
                File.Delete(marker);
            }
        }
        catch
        {
            GB.Err(1,"could not delete marker");
        }
    }
    




    // Internet IO

    public IEnumerator UploadWhenLoaded()
    {
        // upload registration key with statistics indicating game was started
        var registrationKey = GetRegistrationKey();
        // Sends the escaped registration key with mode GameStart; the response is awaited but not
        // inspected.
        var url = "http://www.stats-host.example/PilotIDCheck.php?PilotID=" + WWW.EscapeURL(registrationKey);
        url = url + "&mode=GameStart";
        
        WWW www = new WWW(url);
        yield return www;
    }
    
    
    public IEnumerator UploadWhenSaved()
    {
        // upload registration key with statistics indicating game was saved
        var registrationKey = GetRegistrationKey();
        var url = "http://www.stats-host.example/PilotIDCheck.php?PilotID=" + WWW.EscapeURL(registrationKey);
        url = url + "&mode=GameEnd";
        
        // send logged time
        int loggedMinutes = (int) ((Time.time - startGameTime) / 60);
        // Whole minutes since the last load, truncated: 605 seconds gives 10.
        url = url + "&LoggedTime=" + WWW.EscapeURL(loggedMinutes.ToString());
        
        // send timeser chowing or whether all timesers have been completed
        int lowestIncompleteTimeser = GetLowestIncompleteTimeser();
        
        // Map timesers 2..9, 11 and 12 each map to a Timezer label; any other value adds nothing.
        switch (lowestIncompleteTimeser)
        {
        case 2: url = url + "&Timezer=G2s"; break;
        case 3: url = url + "&Timezer=G3s"; break;
        case 4: url = url + "&Timezer=G4s"; break;
        case 5: url = url + "&Timezer=G5s"; break;
        case 6: url = url + "&Timezer=G6s"; break;
        case 7: url = url + "&Timezer=G7s"; break;
        case 8: url = url + "&Timezer=G8s"; break;
        case 9: url = url + "&Timezer=G9s"; break;
        case 11: url = url + "&Timezer=G11s"; break;
        case 12: url = url + "&Timezer=G12s"; break;
        }
        
        // When every map slot is finished or skipped, GetLowestIncompleteTimeser falls through to
        // 2, so the query carries both G2s and Finished.
        if (AreAllTimesersCompleted())
        {
            url = url + "&Timezer=Finished";
        }
        
        WWW www = new WWW(url);
        yield return www;
    }
    





    
    
    
    // add a new class/school
    
    public static void AddNewClass(string name)
    {
        if (GB.webPlayer) return;

        // Class names are folder names under SavedGamesSchoolDir; an existing folder is kept and
        // only chmodded again.
        string s =  SavedGamesSchoolDir + name;
        if (!Directory.Exists(s))
        {
            Directory.CreateDirectory(s);
        }
        ChmodDir(s);
    }

    

    // rename folder

    public static void RenameClass(string oldName, string newName)
    {
        if (GB.webPlayer) return;

        string so = SavedGamesSchoolDir + oldName;
        string sn = SavedGamesSchoolDir + newName;
        // Moves only when the new name is free; otherwise nothing moves, but the existing target
        // is still chmodded. Exceptions from Directory.Move, such as a missing source, are not
        // caught.
        if (!Directory.Exists(sn))
        {
            Directory.Move(so,sn);
        }
        ChmodDir(sn);
    }
    
    
    
    // delete folder
    
    public static void DeleteClass(string className)
    {
        if (GB.webPlayer) return;

        string s =  SavedGamesSchoolDir + className;
        if (Directory.Exists(s))
        {
            // Game files are deleted first, because Directory.Delete without the recursive flag
            // needs an empty folder.
            string[] gameNames = GetClassGameNames(className);
            
            for (int t = 0; t < gameNames.Length; t++)
            {
                DeleteClassGame(className, gameNames[t]);
            }
            
            Directory.Delete(s);
        }
    }
    

    
    
    // return list of existing school/classnames

    public static string[] GetClassNames()
    {
        string[] classNames = new string[1];

        // The web player gets a one-element array holding null.
        if (GB.webPlayer) return classNames;

        // Directory.GetDirectories returns full paths beginning with SavedGamesSchoolDir, which
        // already ends in a separator, so cutting its length leaves the bare name: folder Room5
        // gives "Room5".
        classNames = Directory.GetDirectories(SavedGamesSchoolDir);

        for (int t = 0; t < classNames.Length; t++)
        {
            classNames[t] = classNames[t].Substring(SavedGamesSchoolDir.Length); // + 1 would be to cover "/"
        }

        System.Array.Sort(classNames);

        return classNames;
    }
    

    
    // load game for student/level
    
    public static void LoadClassGame(string className, string gameName)
    {
        if (GB.webPlayer) return;

        // Makes sure the file exists, creating a blank game if needed, before loading it.
        CreateAndSaveNewClassGame(className,gameName);
        
        string s = SavedGamesSchoolDir + className + "/" + gameName;
        LoadGame(s);
    }
    
    
    
    // if it doesn't already exist, create and save a blank play
    
    public static void CreateAndSaveNewClassGame(string className, string gameName)
    {
        if (GB.webPlayer) return;

        string s = SavedGamesSchoolDir + className + "/" + gameName;
        // An existing game is never overwritten; only its permissions are set again.
        if (!File.Exists(s))
        {
            GameFileContents newGame = new GameFileContents(gameName);
            
            // port over current option settings
            newGame.options = GetCurrentOptions();
            
            // except that resolution must be adjusted to list
            int x,y;
            // The resolution is snapped to the closest listed one from OptionsSlider_script,
            // replacing the copied resX and resY.
            OptionsSlider_script.GetListedResolutionClosestToActual(out x, out y);
            newGame.options.resX = x;
            newGame.options.resY = y;
            
            // save
            SaveGame(s,newGame);
        }
        
        ChmodFile(s);
    }
    
    
    
    // delete saved game for student/level

    public static void DeleteClassGame(string className, string gameName)
    {
        if (GB.webPlayer) return;

        string s = SavedGamesSchoolDir + className + "/" + gameName;
        if (File.Exists(s))
        {
            File.Delete(s);
        }
    }
    

    
    // return list of saved games for career in school/class folder

    public static string[] GetClassGameNames(string className)
    {
        string[] gameNames = new string[1];

        // The web player gets a one-element array holding null.
        if (GB.webPlayer) return gameNames;

        string subDir = SavedGamesSchoolDir + className;
        
        // subDir has no trailing separator, so one more character is cut, and file ann in Room5
        // gives "ann". Files named .DS_Store are left out.
        string[] fullPathNames = Directory.GetFiles(subDir);
        
        ArrayList tempList = new ArrayList();
        for (int t = 0; t < fullPathNames.Length; t++)
        {
            string s = fullPathNames[t].Substring(subDir.Length + 1);

            if (s == ".DS_Store") continue;
            
            tempList.Add(s);
        }
        
        tempList.Sort();
        
        gameNames = new string[tempList.Count];
        for (int t = 0; t < tempList.Count; t++)
        {
            gameNames[t] = (string) tempList[t];
        }
        
        return gameNames;
    }
    







    // home games


    public static void PopulateSavedHomeGamesList()
    {
        if (GB.webPlayer) return;
        
        // Home games use five fixed slot files, hm0.txt to hm4.txt; a missing file shows as an
        // empty name in ShellControl_script.SavedGamesFinalText.
        for (int i = 0; i < 5; i++)
        {
            string s = SavedGamesHomeDir + "hm" + i + ".txt";
            
            string gameName = "";
            if (File.Exists(s))
            {
                gameName = ReadJustTheGameName(s);
            }
            
            ShellControl_script.SavedGamesFinalText[i].guiText.text = gameName;
        }
    }

    
    public static bool AllSlotsFull()
    {
        if (GB.webPlayer) return false;

        // True only when all five slot files exist; a single missing file means the slots are not
        // full.
        bool slotIsOpen = false;

        for (int i = 0; i < 5; i++)
        {
            string s = SavedGamesHomeDir + "hm" + i + ".txt";
            
            if (!File.Exists(s))
            {
                slotIsOpen = true;
            }
        }
        
        if (slotIsOpen == false)
        {
            return true;
        }
        
        return false;
    }
    
    
    public static int FindNextOpenSlot()
    {
        if (GB.webPlayer) return 0;

        // Returns the lowest missing slot index, or -1 when all five exist.
        for (int i = 0; i < 5; i++)
        {
            string s = SavedGamesHomeDir + "hm" + i + ".txt";
            
            if (!File.Exists(s))
            {
                return i;
            }
        }
        
        return -1;
    }

    
    public static void DeleteHomeGame(int slotIdx)
    {
        if (GB.webPlayer) return;
        
        // Indices outside 0..4 are ignored without an error.
        if (slotIdx < 0 || slotIdx > 4)
        {
            return;
        }

        string s = SavedGamesHomeDir + "hm" + slotIdx + ".txt";
            
        if (File.Exists(s))
        {
            File.Delete(s);
        }
    }
    
    
    public static void SaveNewHomeGame(int slotIdx, string name)
    {
        if (GB.webPlayer) return;

        if (slotIdx < 0 || slotIdx > 4)
        {
            return;
        }
        
        // Overwrites whatever game is already in the slot.
        string s = SavedGamesHomeDir + "hm" + slotIdx + ".txt";
        
        GameFileContents newGame = new GameFileContents(name);
        
        // port over current option settings
        newGame.options = GetCurrentOptions();
        
        // except that resolution must be adjusted to list
        int x,y;
        OptionsSlider_script.GetListedResolutionClosestToActual(out x, out y);
        newGame.options.resX = x;
        newGame.options.resY = y;
        
        // save
        SaveGame(s,newGame);
        
        ChmodFile(s);
    }
    
    
    public static void LoadHomeGame(int slotIdx)
    {
        if (GB.webPlayer)
        {
            // The web player never reads disk: it gets a fresh in-memory game with window set to
            // 1, which SaveGame will not write.
            currentGame = new GameFileContents("web game");
            currentGame.options.window = 1;
            return;
        }

        if (slotIdx < 0 || slotIdx > 4)
        {
            return;
        }
        
        string s = SavedGamesHomeDir + "hm" + slotIdx + ".txt";
            
        LoadGame(s);
    }






    // logging


    public static void ErrOut(string message)
    {
        if (GB.webPlayer) return;

        // free up streamWriter as quickly as possible
        StreamWriter streamWriter = File.AppendText(ErrorFile);
        // Unlike the other writers, this does not catch exceptions from opening or writing the
        // log.
        streamWriter.WriteLine(message);
        streamWriter.Close();
        
        ChmodFile(ErrorFile);
    }








    
    // change privileges for web distribution
    
    public static void Chmod()
    {
        if (GB.webPlayer) return;

        if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            // Applies 775 recursively to the whole data folder; the chmod process is started and
            // not waited for.
            Process.Start("chmod"," -R 775 \"" + EscapeQuotedArg(macSaveDir) + "\"");
        }
    }
    
    
    public static void ChmodDir(string dir)
    {
        if (GB.webPlayer) return;

        if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            // Runs only on the macOS player and editor: folders get 777 and files get 666. Paths
            // are double-quoted after EscapeQuotedArg escapes quotes and backslashes.
            Process.Start("chmod"," 777 \"" + EscapeQuotedArg(dir) + "\"");
        }
    }
    
    
    public static void ChmodFile(string file)
    {
        if (GB.webPlayer) return;

        if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            Process.Start("chmod"," 666 \"" + EscapeQuotedArg(file) + "\"");
        }
    }
    
    
    // escape a value placed inside a double-quoted process argument
    static string EscapeQuotedArg(string arg)
    {
        // Backslashes are doubled before quotes are escaped, so the backslash added for a quote is
        // not doubled again: a"b\ becomes a\"b\\. Null gives empty text.
        return (arg ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
    }
    

    
    
    
    //    "teacher override"
    
    public static bool CanStudentsCreateGames()
    {
        if (GB.webPlayer) return false;

        string pathAndFilename = SavedGamesSchoolDir + "SchoolOptions.txt";
        
        // With no options file students may create games, and an unrecognised header also leaves
        // the result true.
        if (!File.Exists(pathAndFilename))
        {
            // up to user
            return true;
        }
        bool result = true;
        
        try
        {
            using StreamReader streamReader = File.OpenText(pathAndFilename);
            
            string version = streamReader.ReadLine();
            
            
            if (version == "TAAdminOptionsVersion0x0002")
            {
                string studentCanCreateGamesString = streamReader.ReadLine();
                
                int strLength = studentCanCreateGamesString.Length;
                // Only the second-to-last character of the second line is checked, so "ab0c" gives
                // false. A line shorter than two characters, or a missing line, throws to the
                // catch and leaves the result true.
                if (studentCanCreateGamesString[strLength-2] == '0')
                {
                    // administrator override
                    result = false;
                }
                else
                {
                    // user decides
                    result = true;
                }
            }
            
            streamReader.Close();
        }
        catch
        {
            GB.Err(1,"could not open [" + pathAndFilename + "]");
        }
        
        return result;
    }








    // registration key



    public static string GetRegistrationKey()
    {
        if (GB.webPlayer) return "000000000";
        
        // The key bytes sit at offsets 6 to 15 of UtilData.bin.
        byte[] data;
        LoadUtilData(out data);
        
        string key = "";
        bool gotSomething = false;
        
        if (data.Length >= 16)
        {
            for (int i = 6; i < 6 + 10; i++)
            {
                char c = (char) data[i];
                // A zero byte before the first character becomes '0', and zero bytes after it are
                // dropped, so 0,0,'A','B',0,... gives "00AB". Data shorter than 16 bytes gives
                // empty text.
                if (c == '\0')
                {
                    if (!gotSomething)
                    {
                        key = key + '0';
                    }
                }
                else
                {
                    key = key + c;
                    gotSomething = true;
                }
            }
        }
        
        return key;
    }



    public static void SetRegistrationKey(string key)
    {
        if (GB.webPlayer) return;

        // Accepts only exactly ten characters; each is cast to a byte, keeping its low eight bits.
        // Short data is saved back unchanged.
        if (key.Length != 10) return;
        
        byte[] data;
        LoadUtilData(out data);
        
        if (data.Length >= 16)
        {
            for (int i = 0; i < 10; i++)
            {
                data[i + 6] = (byte) key[i];
            }
        }
        
        SaveUtilData(data);
    }



    public static int GetVersionOptionOnFile()
    {
        if (GB.webPlayer) return 0;
        
        byte[] data;
        LoadUtilData(out data);
        
        // Bit 0 of byte 0 holds this option.
        if ((data[0] & 1) == 0)
        {	
            return 0;
        }
        
        return 1;
    }


    public static void SetVersionOptionOnFile(int i)
    {
        if (GB.webPlayer) return;

        byte[] data;
        LoadUtilData(out data);
        
        if (i == 0)
        {
            // Subtraction binds tighter than &, so this masks with 254 and clears only bit 0,
            // keeping the other bits of byte 0.
            data[0] = (byte)(data[0] & 255-1);
        }
        else
        {
            data[0] = (byte)(data[0] | 1);
        }

        SaveUtilData(data);
    }



    public static int GetPingModeOnFile()
    {
        if (GB.webPlayer) return 0;

        byte[] data;
        LoadUtilData(out data);
        
        // Reads bit 1 (value 2) of byte 0; no method in this class writes that bit.
        if ((data[0] & 2) == 0)
        {	
            return 0;
        }
        
        return 1;
    }





    

    public static bool IsOneMonthPastInstallDate()
    {
        if (GB.webPlayer) return false;

        // Depends only on DemoDaysRemaining, so the cut-off comes from TotalDemoDays, not from a
        // calendar month.
        if (DemoDaysRemaining() <= 0)
        {
            return true;
        }
        return false;
    }
    
    
    public static int TotalDemoDays()
    {
        if (GB.webPlayer) return 0;

        byte[] data;
        LoadUtilData(out data);
        
        int ret = 30; // default
        if (data.Length >= 16)
        {
            // Bytes 4 and 5 form a little-endian count, so 44 and 1 give 1*256 + 44 = 300. The 30
            // default applies only when fewer than 16 bytes were read.
            ret = data[5] * 256 + data[4];
        }
        
        return ret;
    }
    
    
    
    public static int DemoDaysRemaining()
    {
        return (TotalDemoDays() - DaysSinceInstall());
    }
    
    
    
    public static int DaysSinceInstall()
    {
        if (GB.webPlayer) return 0;

        byte[] data;
        LoadUtilData(out data);
        
        if (data[1] == 0 && data[2] == 0 && data[3] == 0)
        {
            // With no stored date this returns 10000, which puts DemoDaysRemaining at or below
            // zero for any total up to 10000.
            return 10000;
        }
        
        // Byte 1 is the month, byte 2 the day and byte 3 the years after 2000. An invalid
        // combination makes the DateTime constructor throw, and that exception is not caught here.
        System.DateTime installDate = new System.DateTime(2000+data[3], data[1], data[2]);
        return (System.DateTime.Today - installDate).Days;
    }
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    protected static void SaveUtilData(byte[] data)
    {
        if (GB.webPlayer) return;

        try
        {
            // FileMode.OpenOrCreate does not truncate, so the bytes overwrite the start of the
            // file and any longer tail remains. Errors are logged, not rethrown.
            FileStream fileStream = new FileStream(SaveDir + "UtilData.bin", FileMode.OpenOrCreate);
            BinaryWriter log = new BinaryWriter(fileStream);

            log.Write(data);

            log.Close();
            fileStream.Close();
        }
        catch
        {
            GB.Err(1,"could not write to UtilData.bin");
        }
    }
    
    
    
    protected static void LoadUtilData(out byte[] data)
    {
        // Starts as 16 zero bytes, which callers see in the web player or when the file cannot be
        // opened. A file shorter than 16 bytes gives a shorter array.
        data = new byte[16];
        if (GB.webPlayer) 
        {
            return;
        }

        try
        {
            FileStream fileStream = new FileStream(SaveDir + "UtilData.bin", FileMode.Open);
            BinaryReader log = new BinaryReader(fileStream);
            
            data = log.ReadBytes(16);
            
            log.Close();
            fileStream.Close();
        }
        catch
        {
            GB.Err(1,"could not read from UtilData.bin");
        }
    }
}
