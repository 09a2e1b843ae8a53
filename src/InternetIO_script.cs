/*
 * Sends game settings, progress and per-fact statistics to a server as form posts, and can upload
 * a screenshot. Each public static Post method forwards to a protected _ twin. That twin fills a
 * WWWForm with fields named by GetKeywordStrings and starts the PostGameData coroutine on the
 * instance held in s_InternetIO_script. PostGameData appends the school, class and student IDs
 * stored by ReceiveTheGame, sends the form and logs any error. Awake must have run on an instance
 * before any static post or upload method is called, since each one starts its coroutine through
 * that field.
 */
using UnityEngine;
using System.Collections;

public class InternetIO_script : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; while it is null, every static Post and upload call throws a
	/// NullReferenceException when it tries to start its coroutine.
	/// </summary>
	public static InternetIO_script s_InternetIO_script;
	
	//things which need to be received from server at login
	static protected int countryID;
	/// <summary>
	/// The six IDs are static and start at 0, so posts made before ReceiveTheGame runs carry 0;
	/// countryID, stateID and schoolDistrictID are returned by getters but are not added to any
	/// form in this class.
	/// </summary>
	static protected int stateID;
	static protected int schoolDistrictID;
	static protected int schoolID;
	static protected int classID;
	static protected int studentID;
	
	protected static bool initCalled;
	
	/*
	 * This script de-couples url's from the application.  It has several stations (timesers)
	 * with commands sent to them to receive/post data.  The keyword enum is used to specify
	 * which data.
	 */
	protected enum PostKeywordEnum
	{
		/// <summary>
		/// Each value maps to one form field name in GetKeywordStrings; IDX0 to IDX9 carry the ten
		/// entries of a timeser order.
		/// </summary>
		RESX,
		RESY,
		WINDOW,
		ASPECT,
		CAMERA,
		VOLUME,
		BRIGHTNESS,
		
		CHECKPOINT,
		LEVELLOCK,
		CURRENTWORLD,
		REPEAT,
		
		REPEATTIMESER,
		REPEATTIMESEE,
		
		INDEX,
		TIMESERORDER,
		ANSWERTIME,
		
		TIMESER,
		TIMESEE,
		ATTEMPTS,
		SUCCESSES,
		COMPLETED,
		
		MINUTES,
		CHALLENGES,
		FINISHED,
		SKIP,
		
		FACTPAIR,
		TIMESERSTAT,
		
		SCHOOLID,
		CLASSID,
		GAMEID,
		
		IDX0,
		IDX1,
		IDX2,
		IDX3,
		IDX4,
		IDX5,
		IDX6,
		IDX7,
		IDX8,
		IDX9,
	}
	
	enum TmpEnum
	{
		QWERTY,
	}
		
	public static void Init()
	{
		_Init();
	}
	
	protected static void _Init()
	{
	}
	
	/// <summary>
	/// An instance method, unlike the posts; whatever gameString holds, it is only passed to
	/// GB.SSDebug, and every ID is set to 1, which PostGameData then sends with each later post.
	/// </summary>
	public void ReceiveTheGame(string gameString)
	{
		GB.SSDebug(gameString);
		countryID = 1;
		stateID = 1;
		schoolDistrictID = 1;
		schoolID = 1;
		classID = 1;
		studentID = 1;
	}
	
	public static int GetCountryID()
	{
		return countryID;
	}
	
	public static int GetStateID()
	{
		return stateID;
	}
	
	public static int GetSchoolDistrictID()
	{
		return schoolDistrictID;
	}
	
	public static int GetSchoolID()
	{
		return schoolID;
	}
	
	public static int GetClassID()
	{
		return classID;
	}
	
	public static int GetStudentID()
	{
		return studentID;
	}
	
	/// <summary>
	/// Maps a keyword to its field name through a switch with no default; a value without a case
	/// returns the empty string, so a keyword added to PostKeywordEnum needs a case here or its
	/// field is posted under an empty name.
	/// </summary>
	protected static string GetKeywordStrings(PostKeywordEnum keyword)
	{
		string ret = "";
		switch (keyword)
		{
			case PostKeywordEnum.RESX:
				ret = "ResX";
				break;
			case PostKeywordEnum.RESY:
				ret = "ResY";
				break;
			case PostKeywordEnum.WINDOW:
				ret = "Window";
				break;
			case PostKeywordEnum.ASPECT:
				ret = "Aspect";
				break;
			case PostKeywordEnum.CAMERA:
				ret = "Camera";
				break;
			case PostKeywordEnum.VOLUME:
				ret = "Volume";
				break;
            case PostKeywordEnum.BRIGHTNESS:
                ret = "Brightness";
                break;
 
			case PostKeywordEnum.CHECKPOINT:
				ret = "Checkpoint";
				break;
			case PostKeywordEnum.LEVELLOCK:
				ret = "LevelLock";
				break;
			case PostKeywordEnum.CURRENTWORLD:
				ret = "CurrentWorld";
				break;
			case PostKeywordEnum.REPEAT:
				ret = "Repeat";
				break;
				
			case PostKeywordEnum.REPEATTIMESER:
				ret = "RepeatTimeser";
				break;
			case PostKeywordEnum.REPEATTIMESEE:
				ret = "RepeatTimesee";
				break;
				
			case PostKeywordEnum.INDEX:
				ret = "Index";
				break;
			case PostKeywordEnum.TIMESERORDER:
				ret = "TimeserOrder";
				break;
			case PostKeywordEnum.ANSWERTIME:
				ret = "AnswerTime";
				break;
				
			case PostKeywordEnum.TIMESER:
				ret = "Timeser";
				break;
			case PostKeywordEnum.TIMESEE:
				ret = "Timesee";
				break;
			case PostKeywordEnum.ATTEMPTS:
				ret = "Attempts";
				break;
			case PostKeywordEnum.SUCCESSES:
				ret = "Successes";
				break;
			case PostKeywordEnum.COMPLETED:
				ret = "Completed";
				break;
				
			case PostKeywordEnum.MINUTES:
				ret = "Minutes";
				break;
			case PostKeywordEnum.CHALLENGES:
				ret = "Challenges";
				break;
			case PostKeywordEnum.FINISHED:
				ret = "Finished";
				break;
			case PostKeywordEnum.SKIP:
				ret = "Skip";
				break;
				
			case PostKeywordEnum.FACTPAIR:
				ret = "FactPair";
				break;
			case PostKeywordEnum.TIMESERSTAT:
				ret = "TimeserStat";
				break;
				
			case PostKeywordEnum.SCHOOLID:
				ret = "SchoolID";
				break;
			case PostKeywordEnum.CLASSID:
				ret = "ClassID";
				break;
			case PostKeywordEnum.GAMEID:
				ret = "GameID";
				break;

			case PostKeywordEnum.IDX0:
				ret = "Idx0";
				break;
			case PostKeywordEnum.IDX1:
				ret = "Idx1";
				break;
			case PostKeywordEnum.IDX2:
				ret = "Idx2";
				break;
			case PostKeywordEnum.IDX3:
				ret = "Idx3";
				break;
			case PostKeywordEnum.IDX4:
				ret = "Idx4";
				break;
			case PostKeywordEnum.IDX5:
				ret = "Idx5";
				break;
			case PostKeywordEnum.IDX6:
				ret = "Idx6";
				break;
			case PostKeywordEnum.IDX7:
				ret = "Idx7";
				break;
			case PostKeywordEnum.IDX8:
				ret = "Idx8";
				break;
			case PostKeywordEnum.IDX9:
				ret = "Idx9";
				break;
				
		}
		
		return ret;
	}
	

	/// <summary>
	/// Like every public Post method below, it only forwards to its protected _ twin.
	/// </summary>
	public static void PostOptions(GameOptions options)
	{
		_PostOptions(options);
	}
	/// <summary>
	/// Volume and brightness are floats, written with a decimal point whatever the culture.
	/// </summary>
	protected static void _PostOptions(GameOptions options)
	{
			// The five int options are added with the int overload of AddField, which sends them
			// as text fields.
			WWWForm form = new WWWForm();
			
			//these set this student's game options for his final grade form
			form.AddField(GetKeywordStrings(PostKeywordEnum.RESX),options.resX);
			form.AddField(GetKeywordStrings(PostKeywordEnum.RESY),options.resY);
			form.AddField(GetKeywordStrings(PostKeywordEnum.WINDOW),options.window);
			form.AddField(GetKeywordStrings(PostKeywordEnum.ASPECT),options.aspect);
			form.AddField(GetKeywordStrings(PostKeywordEnum.CAMERA),options.camera);
			form.AddField(GetKeywordStrings(PostKeywordEnum.VOLUME),options.volume.ToString(System.Globalization.CultureInfo.InvariantCulture));
            form.AddField(GetKeywordStrings(PostKeywordEnum.BRIGHTNESS), options.brightness.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // StartCoroutine finds PostGameData by its name string, so renaming that method stops
            // every post without any compile error; the call runs PostGameData up to its first
            // yield before returning.
            s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	//"Checkpoint" 1-3
	public static void PostWhichCheckpointReached(int checkpoint)
	{
		_PostWhichCheckpointReached(checkpoint);
	}
	protected static void _PostWhichCheckpointReached(int checkpoint)
	{
			WWWForm form = new WWWForm();
			
			// The value is posted as given; no range check is made here.
			form.AddField(GetKeywordStrings(PostKeywordEnum.CHECKPOINT),checkpoint);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"LevelLock" 0 or 1
	public static void PostLevelLock(int levelLock)
	{
		_PostLevelLock(levelLock);
	}
	protected static void _PostLevelLock(int levelLock)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.LEVELLOCK),levelLock);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"CurrentWorld" 0 - chipmunk, 1 - amusement
	public static void PostCurrentWorld(int currentWorld)
	{
		_PostCurrentWorld(currentWorld);
	}
	protected static void _PostCurrentWorld(int currentWorld)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.CURRENTWORLD), currentWorld);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"Repeat" (0 or 1) - repeating complete, otherwise reset
	public static void PostRepeat(int repeat)
	{
		_PostRepeat(repeat);
	}
	protected static void _PostRepeat(int repeat)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.REPEAT), repeat);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"RepeatTimeser" 0 - returned to 1 - beginning in anticipation of choosing a new timeser
	public static void PostRepeatTimeser(int repeatTimeser)
	{
		_PostRepeatTimeser(repeatTimeser);
	}
	protected static void _PostRepeatTimeser(int repeatTimeser)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.REPEATTIMESER), repeatTimeser);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"RepeatTimesee"
	public static void PostRepeatTimesee(int timesee, int repStatus)
	{
		_PostRepeatTimesee(timesee, repStatus);
	}
	protected static void _PostRepeatTimesee(int timesee, int repStatus)
	{
			WWWForm form = new WWWForm();
			
			// The repeat status goes under RepeatTimesee and the timesee number under Timesee, the
			// reverse of the parameter order.
			form.AddField(GetKeywordStrings(PostKeywordEnum.REPEATTIMESEE), repStatus);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESEE), timesee);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"TimeserOrder" the 10 randomized timesers
	public static void PostTimeserOrder(int[] timesers)
	{
		_PostTimeserOrder(timesers);
	}
	protected static void _PostTimeserOrder(int[] timesers)
	{
			// An array of 8 returns with nothing posted; an array of 12 posts only indices 0 to 9.
			if (timesers.Length < 10)//b/c IntStack.cs defaults too low - always 10
				return;
			WWWForm form = new WWWForm();
			
			// The TimeserOrder field is always the constant 1; the order itself travels in Idx0 to
			// Idx9.
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESERORDER), 1);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX0), timesers[0]);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX1), timesers[1]);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX2), timesers[2]);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX3), timesers[3]);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX4), timesers[4]);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX5), timesers[5]);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX6), timesers[6]);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX7), timesers[7]);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX8), timesers[8]);
			form.AddField(GetKeywordStrings(PostKeywordEnum.IDX9), timesers[9]);
				
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"AnswerTime" -- the base time (seconds) we will use to define the time remaining meter
	public static void PostBaseAnswerTime(float time)
	{
		_PostBaseAnswerTime(time);
	}
	protected static void _PostBaseAnswerTime(float time)
	{
			WWWForm form = new WWWForm();
			
			// Written with a decimal point whatever the culture, as the volume field is.
			form.AddField(GetKeywordStrings(PostKeywordEnum.ANSWERTIME), time.ToString(System.Globalization.CultureInfo.InvariantCulture));
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"FactPair" -- attempts
	public static void PostFactPair_Attempts(int timeser, int timesee, int attempts)
	{
		_PostFactPair_Attempts(timeser, timesee, attempts);
	}
	protected static void _PostFactPair_Attempts(int timeser, int timesee, int attempts)
	{
			WWWForm form = new WWWForm();
			
			// FactPair is always 1, and Timeser plus Timesee give the pair; the three FactPair
			// posts differ only in the fourth field, which is Attempts, Successes or Completed.
			form.AddField(GetKeywordStrings(PostKeywordEnum.FACTPAIR), 1);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESER), timeser);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESEE), timesee);
			form.AddField(GetKeywordStrings(PostKeywordEnum.ATTEMPTS), attempts);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	//"FactPair" -- successes
	public static void PostFactPair_Successes(int timeser, int timesee, int successes)
	{
		_PostFactPair_Successes(timeser, timesee, successes);
	}
	protected static void _PostFactPair_Successes(int timeser, int timesee, int successes)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.FACTPAIR), 1);//0
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESER), timeser);//1
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESEE), timesee);//2
			form.AddField(GetKeywordStrings(PostKeywordEnum.SUCCESSES), successes);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	//"FactPair" -- completed
	public static void PostFactPair_Completed(int timeser, int timesee, int completed)
	{
		_PostFactPair_Completed(timeser, timesee, completed);
	}
	protected static void _PostFactPair_Completed(int timeser, int timesee, int completed)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.FACTPAIR), 1);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESER), timeser);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESEE), timesee);
			form.AddField(GetKeywordStrings(PostKeywordEnum.COMPLETED), completed);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"TimeserStat" -- numMinutes
	public static void PostTimeserStat_MinutesOnTimeser(int timeser, int numMinutes)
	{
		_PostTimeserStat_MinutesOnTimeser(timeser, numMinutes);
	}
	protected static void _PostTimeserStat_MinutesOnTimeser(int timeser, int numMinutes)
	{
			WWWForm form = new WWWForm();
			
			// As with FactPair, TimeserStat is always 1; each of the five TimeserStat posts adds
			// Timeser and then one field: Minutes, Attempts, Challenges, Finished or Skip.
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESERSTAT), 1);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESER), timeser);
			form.AddField(GetKeywordStrings(PostKeywordEnum.MINUTES), numMinutes);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	//"TimeserStat" -- attempts
	public static void PostTimeserStat_Attempts(int timeser, int numAttempts)
	{
		_PostTimeserStat_Attempts(timeser, numAttempts);
	}
	protected static void _PostTimeserStat_Attempts(int timeser, int numAttempts)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESERSTAT), 1);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESER), timeser);
			form.AddField(GetKeywordStrings(PostKeywordEnum.ATTEMPTS), numAttempts);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	//"TimeserStat" -- challenges
	public static void PostTimeserStat_Challenges(int timeser, int numChallenges)
	{
		_PostTimeserStat_Challenges(timeser, numChallenges);
	}
	protected static void _PostTimeserStat_Challenges(int timeser, int numChallenges)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESERSTAT), 1);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESER), timeser);
			form.AddField(GetKeywordStrings(PostKeywordEnum.CHALLENGES), numChallenges);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	//"TimeserStat" -- finished
	public static void PostTimeserStat_Finished(int timeser, int finished)
	{
		_PostTimeserStat_Finished(timeser, finished);
	}
	protected static void _PostTimeserStat_Finished(int timeser, int finished)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESERSTAT), 1);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESER), timeser);
			form.AddField(GetKeywordStrings(PostKeywordEnum.FINISHED), finished);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	//"TimeserStat" -- skip
	public static void PostTimeserStat_Skip(int timeser, int skip)
	{
		_PostTimeserStat_Skip(timeser, skip);
	}
	protected static void _PostTimeserStat_Skip(int timeser, int skip)
	{
			WWWForm form = new WWWForm();
			
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESERSTAT), 1);
			form.AddField(GetKeywordStrings(PostKeywordEnum.TIMESER), timeser);
			form.AddField(GetKeywordStrings(PostKeywordEnum.SKIP), skip);
			
			s_InternetIO_script.StartCoroutine("PostGameData", form);
			
	}
	
	//"all"
	public IEnumerator PostGameData(WWWForm form)
	{
		// Added here, so every post carries the IDs; since StartCoroutine runs this body
		// synchronously up to the yield, the values read are those current when the Post method
		// was called.
		form.AddField(GetKeywordStrings(PostKeywordEnum.SCHOOLID), schoolID);
		form.AddField(GetKeywordStrings(PostKeywordEnum.CLASSID), classID);
		// The student ID is sent under the GameID field name.
		form.AddField(GetKeywordStrings(PostKeywordEnum.GAMEID), studentID);
		
		// Every form post in this class goes to this one endpoint; the screenshot upload uses a
		// different one.
		string postUrl = "https://www.dorverix.com/UploadGameData.php";
		// Giving WWW a form makes it send a POST, and the request starts as soon as the object is
		// built.
		WWW myWww = new WWW(postUrl, form);
		
		// Waits for the request to finish. Errors are only logged; a failed post is not retried.
		yield return myWww;
		// error stays null on success, so a successful post logs nothing.
		if (myWww.error != null)
			Debug.Log(myWww.error);
	}
	
		//picture stuff
	
		//"all"
	public static void UploadScreenShot()
	{
		_UploadScreenShot();
	}
	protected static void _UploadScreenShot()
	{
		// Started by name like the posts, so UploadPNG must keep that name; it needs no form or
		// IDs and does not go through PostGameData.
		s_InternetIO_script.StartCoroutine("UploadPNG");	
	}	
	public IEnumerator UploadPNG()
	{
	// The size is read before waiting, so the texture matches the screen as it was when the upload
	// was started.
	int width = Screen.width;
	int height = Screen.height;
	Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
	// Read screen contents into the texture
	yield return new WaitForEndOfFrame();
	// Waiting for the end of the frame first means ReadPixels copies a fully rendered frame; Apply
	// then commits the read pixels to the texture.
	tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
	tex.Apply();

	// Encode texture into PNG
	byte[] bytes = tex.EncodeToPNG();
	// The texture is only needed to produce the PNG bytes, so it is destroyed right after encoding
	// instead of staying alive for each upload.
	GameObject.Destroy(tex);
	
	// Create a Web Form
	WWWForm form = new WWWForm();
	// The server receives the image in the fileUpload field as ScreenShot.png; unlike
	// PostGameData, no IDs are added, so a screenshot carries no school, class or student.
	form.AddBinaryData("fileUpload", bytes, "ScreenShot.png", "multipart/form-data");

	// Upload to a cgi script
	string uploadURL = "https://www.dorverix.com/UploadScreenshots.php";
	WWW w = new WWW(uploadURL, form);
	yield return w;
	// Success and failure are both logged, and the upload is not retried.
	if (w.error != null)
		Debug.Log(w.error);
	else
		Debug.Log("Finished Uploading Screenshot");
	}

		
	public void Awake()
	{//if we are deactivating/activating, the following won't always execute
		// Overwrites the static field each time an instance wakes, so the newest instance runs
		// every coroutine started by the static methods.
		s_InternetIO_script = this;
	}
}
