/*
 * Reads a one- to three-digit numeric answer typed on the top number row or the number pad. It
 * shows the answer on three quads, each drawing one glyph cell from a texture strip, and grades it
 * against targetNumber. Initialize sets the target, the three slot objects and the context, then
 * Update runs a small state machine. Mode 0 takes keys, 1 shows red after a miss, 2 reveals the
 * correct number in green, 3 shows green after a hit, and -1 idles. Other code polls the static
 * answered, missed and doneWithInput flags. Since all of this state is static, only one answer can
 * be in progress at a time.
 */
using UnityEngine;

public class AnswerInput_script : MonoBehaviour {
	
	public enum AnswerContextEnum {
		AT_CARD,
		AT_OGRE,
		AT_FINAL_OGRE,
		AT_MACHINE_MINIBOSS,
		AT_ROBOT,
		AT_DRAGON,
		AT_LAVA_MINIBOSS
	};

	public static int targetNumber;
	protected static int digit1,digit2,digit3;
	protected static int numDigitsInAnswer;
	
	protected static GameObject currentDigit;
	
	public Texture answerBlue;
	public Texture answerGreen;
	public Texture answerRed;
	
	public static Texture s_answerBlue;
	public static Texture s_answerGreen;
	public static Texture s_answerRed;
	
	public static GameObject answer1 = null;
	public static GameObject answer2 = null;
	public static GameObject answer3 = null;
	
	/// <summary>
	/// Entry n is the left edge of glyph n's cell in a strip of twelve equal cells, each 1/12 wide.
	/// Entry 0 is 0.75, the tenth cell, and entry 1 is the first cell. Index 10 is drawn to blank a
	/// slot and index 11 as the blinking cursor.
	/// </summary>
	static public float[] offsetPercentage = new float[] {
		0.75f,
		0.0f,
		0.083333333333333f,
		0.16666666666667f,
		0.25f,
		0.33333333333333f,
		0.41666666666667f,
		0.5f,
		0.58333333333333f,
		0.66666666666667f,
		0.83333333333333f,
		0.91666666666667f
	};
	
	/// <summary>
	/// Chooses the sounds, the wait after a miss, and what happens once the correct number has been
	/// shown.
	/// </summary>
	public static AnswerInput_script.AnswerContextEnum answerContext;
	
	public static bool doneWithInput = false;
	public static bool answered = false;
	public static bool missed = false;
	
	public static int numBackspacesAvailable;
	/// <summary>
	/// These press counters are reset only in Awake, so they add up over every answer in a session.
	/// </summary>
	public static int numPressed_TopRow;
	public static int numPressed_Pad;
	public static bool reportedUseNumberPad;
	
	// Use this for initialization
	public void Awake () {
		targetNumber = -1;
		
		// Static copies let the static Initialize colour the slots without an instance.
		s_answerBlue = answerBlue;
		s_answerGreen = answerGreen;
		s_answerRed = answerRed;
		
		numBackspacesAvailable = 0;
		
		numPressed_TopRow = 0;
		numPressed_Pad = 0;
		reportedUseNumberPad = false;
		
		// With mode -1 and null slot objects, Update stays idle until Initialize is called.
		mode = -1;
	}
	
	/// <summary>
	/// All three slot objects must be non-null, because they are dereferenced below.
	/// </summary>
	public static void Initialize(int _targetNumber,GameObject _answer1,GameObject _answer2,GameObject _answer3,AnswerInput_script.AnswerContextEnum _answerContext) {
		targetNumber = _targetNumber;
		
		answer1 = _answer1;
		answer2 = _answer2;
		answer3 = _answer3;
		
		answerContext = _answerContext;

		digit1 = -1;
		digit2 = -1;
		digit3 = -1;
		
		// The digits were just reset to -1, so only the size of the target decides the starting
		// slot. For example, 57 starts on answer2 with two digits, and 7, or any negative target,
		// starts on answer1 with one. Entry always runs from the most significant slot down to
		// answer1.
		if (targetNumber >= 100 && digit3 == -1) {
			currentDigit = answer3;
			numDigitsInAnswer = 3;
		} else if (targetNumber >= 10 && digit2 == -1) {
			currentDigit = answer2;
			numDigitsInAnswer = 2;
		} else if (digit1 == -1) {
			currentDigit = answer1;
			numDigitsInAnswer = 1;
		}

		answer1.renderer.material.mainTexture = s_answerBlue;
		answer2.renderer.material.mainTexture = s_answerBlue;
		answer3.renderer.material.mainTexture = s_answerBlue;
		
		// All three slots are blanked, so a shorter answer leaves its unused higher slots empty.
		PlaceDigit(10,answer1);
		PlaceDigit(10,answer2);
		PlaceDigit(10,answer3);

		mode = 0;
		
		doneWithInput = false;
		answered = false;
		missed = false;
		
		// Answers of one or two digits get one backspace and three-digit answers get three.
		numBackspacesAvailable = 1;
		if (numDigitsInAnswer == 3) {
			numBackspacesAvailable = 3;
		}
		
		// Both cursor latches are armed, so the first cursor phase after Initialize plays the
		// ping.
		firstFrameCursorOn = true;
		firstFrameCursorOff = true;
	}
	
	// Update is called once per frame
	public void Update () {
		if (GB.noUpdate) {
			return;
		}
		
		if (answer1 == null || answer2 == null || answer3 == null) {
			return;
		}
		
		// The mode blocks are chained with plain ifs, so a mode set in one block runs in the next
		// block the same frame. For example, a miss entered in mode 0 already turns the slots red
		// in mode 1.
		if (mode == -1) {
			// no-op
			answered = false;
		} 
		
		if (mode == 0) {
			// waiting for answer
			answered = false;
			
			answer1.renderer.material.mainTexture = answerBlue;
			answer2.renderer.material.mainTexture = answerBlue;
			answer3.renderer.material.mainTexture = answerBlue;
			
			// show cursor
			int thisHalfSecond = (int)(Time.time * 2);
			if (thisHalfSecond % 2 > 0) {
				// show digit
				PlaceDigit(10,currentDigit);
				
				if (firstFrameCursorOff) {
					// no-op
					firstFrameCursorOff = false;
				}
				
				firstFrameCursorOn = true;
			} else {
				// show cursor
				PlaceDigit(11,currentDigit);
				
				// The ping plays once at the start of each cursor phase, and the blank phase
				// re-arms it.
				if (firstFrameCursorOn) {
					audio.PlayOneShot(SndC.C.cursorPing,1.0f);
					
					firstFrameCursorOn = false;
				}
				
				firstFrameCursorOff = true;
			}
			
			// If several keys go down in one frame, the last matching check wins. Pad keys
			// override top-row keys, and a backspace (code 10) overrides both.
			int keyPressed = -1;
			
			// check numbers
			if (Input.GetKeyDown("1")) {
				keyPressed = 1;
				numPressed_TopRow++;
			}
			if (Input.GetKeyDown("2")) {
				keyPressed = 2;
				numPressed_TopRow++;
			}
			if (Input.GetKeyDown("3")) {
				keyPressed = 3;
				numPressed_TopRow++;
			}
			if (Input.GetKeyDown("4")) {
				keyPressed = 4;
				numPressed_TopRow++;
			}
			if (Input.GetKeyDown("5")) {
				keyPressed = 5;
				numPressed_TopRow++;
			}
			if (Input.GetKeyDown("6")) {
				keyPressed = 6;
				numPressed_TopRow++;
			}
			if (Input.GetKeyDown("7")) {
				keyPressed = 7;
				numPressed_TopRow++;
			}
			if (Input.GetKeyDown("8")) {
				keyPressed = 8;
				numPressed_TopRow++;
			}
			if (Input.GetKeyDown("9")) {
				keyPressed = 9;
				numPressed_TopRow++;
			}
			if (Input.GetKeyDown("0")) {
				keyPressed = 0;
				numPressed_TopRow++;
			}

			// Number Pad version
			if (Input.GetKeyDown("[1]")) {
				keyPressed = 1;
				numPressed_Pad++;
			}
			if (Input.GetKeyDown("[2]")) {
				keyPressed = 2;
				numPressed_Pad++;
			}
			if (Input.GetKeyDown("[3]")) {
				keyPressed = 3;
				numPressed_Pad++;
			}
			if (Input.GetKeyDown("[4]")) {
				keyPressed = 4;
				numPressed_Pad++;
			}
			if (Input.GetKeyDown("[5]")) {
				keyPressed = 5;
				numPressed_Pad++;
			}
			if (Input.GetKeyDown("[6]")) {
				keyPressed = 6;
				numPressed_Pad++;
			}
			if (Input.GetKeyDown("[7]")) {
				keyPressed = 7;
				numPressed_Pad++;
			}
			if (Input.GetKeyDown("[8]")) {
				keyPressed = 8;
				numPressed_Pad++;
			}
			if (Input.GetKeyDown("[9]")) {
				keyPressed = 9;
				numPressed_Pad++;
			}
			if (Input.GetKeyDown("[0]")) {
				keyPressed = 0;
				numPressed_Pad++;
			}
			
			// backspace
			if (Input.GetKeyDown("backspace")) {
				keyPressed = 10;
			}
			if (GB.deletePressedThisFrame) {
				keyPressed = 10;
			}
			
			if (keyPressed == -1) {
				return;
			}
			
			// Backspace is refused when none are left, or when the cursor is still on the first
			// slot for this answer length.
			if (keyPressed == 10) {
				if (numBackspacesAvailable <= 0) {
					return;
				}
				
				if (currentDigit == answer3 && numDigitsInAnswer == 3) {
					return;
				}
				if (currentDigit == answer2 && numDigitsInAnswer == 2) {
					return;
				}
				if (currentDigit == answer1 && numDigitsInAnswer == 1) {
					return;
				}
				
				audio.PlayOneShot(SndC.C.backspace);

				// The slot being left is blanked. The earlier slot keeps its stored digit until a
				// new key overwrites it.
				PlaceDigit(10,currentDigit);
				
				// These two checks must stay in this order: reversed, a cursor on answer1 would
				// jump through answer2 to answer3 in one press.
				if (currentDigit == answer2) {
					currentDigit = answer3;
				}
				if (currentDigit == answer1) {
					currentDigit = answer2;
				}
				
				numBackspacesAvailable--;
				
				return;
			}
			
			// placing digit
			PlaceDigit(keyPressed,currentDigit);
				
			if (currentDigit == answer3) {
				digit3 = keyPressed;
				currentDigit = answer2;
				
				audio.PlayOneShot(SndC.C.hit1);
			} else if (currentDigit == answer2) {
				digit2 = keyPressed;
				currentDigit = answer1;
				
				audio.PlayOneShot(SndC.C.hit1);
			} else if (currentDigit == answer1) {
				digit1 = keyPressed;
				
				audio.PlayOneShot(SndC.C.hit1);
				
				// Higher slots that were never typed count as zero. For example, target 42 typed
				// as 4 then 2 gives 0*100 + 4*10 + 2 = 42.
				if (digit3 == -1) {
					digit3 = 0;
				}
				if (digit2 == -1) {
					digit2 = 0;
				}
				
				int answer = (digit3 * 100) + (digit2 * 10) + digit1;
				if (targetNumber == answer) {
					if (answerContext == AnswerContextEnum.AT_CARD) {
						AudioUtils_script.PlayDelayedAtPoint(
							SndC.C.correctAnswerMinor, 
							Time.time + 0.25f, 
							0.75f,
							Camera.main.transform.position
						);
					}
					WalkScratch_script.stopThinkingYeah = true;
					
					// tmpTime marks when the result mode started, and modes 1 to 3 time their
					// waits from it.
					tmpTime = Time.time;
					
					mode = 3;
					
					answered = true;
					missed = false;
				} else {
					if (answerContext != AnswerContextEnum.AT_FINAL_OGRE) {
						audio.PlayOneShot(SndC.C.giveAnswer1);
					}
					
					if (answerContext == AnswerContextEnum.AT_CARD) {
						WalkScratch_script.sadThinking = true;
					} else {
						WalkScratch_script.stopThinking = true;
					}
					
					tmpTime = Time.time;
					
					mode = 1;
					
					answered = true;
					missed = true;
				}
			}
		}
		
		if (mode == 1) {
			if (answerContext != AnswerContextEnum.AT_FINAL_OGRE) {
				answer1.renderer.material.mainTexture = answerRed;
				answer2.renderer.material.mainTexture = answerRed;
				answer3.renderer.material.mainTexture = answerRed;
			}
			
			// Robot and dragon keep the infinite wait, so they stay red in mode 1 until Initialize
			// runs again. Card, final ogre and lava wait 1 s, while ogre and machine wait 2 s.
			float timeToWait = Mathf.Infinity;
			if (answerContext == AnswerContextEnum.AT_CARD) {
				timeToWait = 1.0f;
			}
			if (answerContext == AnswerContextEnum.AT_OGRE) {
				timeToWait = 2.0f;
			}
			if (answerContext == AnswerContextEnum.AT_FINAL_OGRE) {
				timeToWait = 1.0f;
			}
			if (answerContext == AnswerContextEnum.AT_LAVA_MINIBOSS) {
				timeToWait = 1.0f;
			}
			if (answerContext == AnswerContextEnum.AT_MACHINE_MINIBOSS) {
				timeToWait = 2.0f;
			}
			if ((Time.time - tmpTime) > timeToWait) {
				// The final ogre skips the green reveal and finishes as soon as the wait ends.
				if (answerContext == AnswerContextEnum.AT_FINAL_OGRE) {
					doneWithInput = true;
					mode = -1;
				} else {
					tmpTime = Time.time;
					mode = 2;
				}
			}
		}
		
		if (mode == 2) {
			answer1.renderer.material.mainTexture = answerGreen;
			answer2.renderer.material.mainTexture = answerGreen;
			answer3.renderer.material.mainTexture = answerGreen;
			PlaceDigits(targetNumber,answer1,answer2,answer3);

			if ((Time.time - tmpTime) > 1.0f) {
				// A card re-initializes with the same target, so the player answers again. The
				// ogre goes idle without setting doneWithInput.
				if (answerContext == AnswerContextEnum.AT_CARD) {
					Initialize(targetNumber,answer1,answer2,answer3,answerContext);
					
					mode = 0;
				} else if (answerContext == AnswerContextEnum.AT_MACHINE_MINIBOSS || answerContext == AnswerContextEnum.AT_LAVA_MINIBOSS || answerContext == AnswerContextEnum.AT_FINAL_OGRE) {
					doneWithInput = true;
					mode = -1;
				} else {
					mode = -1;
				}
			}
		}
		
		if (mode == 3) {
			answer1.renderer.material.mainTexture = answerGreen;
			answer2.renderer.material.mainTexture = answerGreen;
			answer3.renderer.material.mainTexture = answerGreen;
			
			// The hit normally ends after 2 s, or after 0.5 s during a type-0 battle in world 1 or
			// 2.
			if ((Time.time - tmpTime > 2.0f)
				|| ((Time.time - tmpTime) > (0.5f) && ((FileIO_script.GetCurrentWorld() == 2 && ScoreControl_script.battleInProgress && ScoreControl_script.battleTypeInProgress == 0) || (FileIO_script.GetCurrentWorld() == 1 && ScoreControl_script.battleInProgress && ScoreControl_script.battleTypeInProgress == 0))) ) {
				doneWithInput = true;
				mode = -1;
			}
		}
	}
	
	/// <summary>
	/// An x scale of 1/12 shows one cell, while a y scale of 0.98 with a 0.01 offset trims a 1%
	/// band at the top and bottom. idx must be from 0 to 11.
	/// </summary>
	public static void PlaceDigit(int idx,GameObject digit) {
		digit.renderer.material.mainTextureScale = new Vector2(
			0.08333333333333f,
			0.98f
		);
		digit.renderer.material.mainTextureOffset = new Vector2(
			offsetPercentage[idx],
			0.01f
		);
	}
	
	/// <summary>
	/// Zero leaves all three slots blank. For 105, the hundreds slot shows 1 and the rest is 5,
	/// giving tens 0 and singles 5. Because does100 is set, the 0 still shows, giving "105". For 7,
	/// tens is 0, so the tens slot stays blank.
	/// </summary>
	public static void PlaceDigits(int number,GameObject digit1,GameObject digit2,GameObject digit3) {
		PlaceDigit(10,digit1);
		PlaceDigit(10,digit2);
		PlaceDigit(10,digit3);
		
		if (number == 0) {
			return;
		}
		
		bool does100 = false;
		
		if (number >= 100) {
			PlaceDigit(1,digit3);
			number -= 100;
			
			does100 = true;
		}
		
		int singles = number % 10;
		int tens = number / 10;
		
		PlaceDigit(singles,digit1);
		if (tens > 0 || does100) {
			PlaceDigit(tens,digit2);
		}
	}
	
	public static float tmpTime;
	
	public static int mode;

	public static bool firstFrameCursorOn = false;
	public static bool firstFrameCursorOff = false;
	
	public AudioClip tmp;
}
