using UnityEngine;
using Xunit;
using Context = AnswerInput_script.AnswerContextEnum;

public class AnswerInputTests : GameTest
{
	readonly GameObject[] digits = new GameObject[3];

	public AnswerInputTests()
	{
		StartScene();
		GameObject input = new GameObject("Answer");
		input.AddComponent(typeof(AudioSource));
		AnswerInput_script script = (AnswerInput_script)input.AddComponent(typeof(AnswerInput_script));
		script.answerBlue = Texture("blue");
		script.answerGreen = Texture("green");
		script.answerRed = Texture("red");
		script.Awake();
		for (int i = 0; i < 3; i++)
		{
			digits[i] = GameObject.CreatePrimitive(PrimitiveType.Plane);
			digits[i].name = "answer" + (i + 1);
		}
		ScoreControl_script.battleInProgress = false;
	}

	static Texture Texture(string name)
	{
		return new Texture2D(1, 1, TextureFormat.RGB24, false) { name = name };
	}

	void Ask(int target, Context context)
	{
		AnswerInput_script.Initialize(target, digits[0], digits[1], digits[2], context);
	}

	static void Type(params string[] keys)
	{
		foreach (string key in keys)
		{
			Engine.Press(key);
			Engine.Frame(FrameTime);
		}
	}

	string Shown(int digit)
	{
		return digits[digit].renderer.material.mainTexture.name;
	}

	[Fact]
	public void RightAnswerTurnsGreenAndEndsInputAfterTwoSeconds()
	{
		Ask(42, Context.AT_CARD);
		Frames(1.0f);
		Type("4", "[2]");

		Assert.True(AnswerInput_script.answered);
		Assert.False(AnswerInput_script.missed);
		Assert.True(WalkScratch_script.stopThinkingYeah);
		Assert.Equal("green", Shown(0));
		Assert.Equal(AnswerInput_script.offsetPercentage[2], digits[0].renderer.material.mainTextureOffset.x);
		Assert.Equal(AnswerInput_script.offsetPercentage[4], digits[1].renderer.material.mainTextureOffset.x);
		Frames(1.9f);
		Assert.False(AnswerInput_script.doneWithInput);
		Frames(0.2f);
		Assert.True(AnswerInput_script.doneWithInput);
		string sounds = output.ToString();
		Assert.Contains("play cursorPing", sounds);
		Assert.Contains("play hit1", sounds);
		Assert.Contains("play correctAnswerMinor at", sounds);
	}

	[Fact]
	public void RightAnswerEndsInHalfASecondInAQuickBattleOfWorld1Or2()
	{
		FileIO_script.SaveNewHomeGame(0, "Ann");
		GB.gameVersion = GB.GameVersionEnum.FACTOPIA;
		FileIO_script.LoadHomeGame(0);
		FileIO_script.SetCurrentWorld(2);
		ScoreControl_script.battleInProgress = true;
		ScoreControl_script.battleTypeInProgress = 0;
		Ask(7, Context.AT_OGRE);
		Type("7");

		Frames(0.6f);
		Assert.True(AnswerInput_script.doneWithInput);
	}

	[Theory]
	[InlineData(Context.AT_CARD, "red", 2, 0, false)]
	[InlineData(Context.AT_OGRE, "red", 1, -1, false)]
	[InlineData(Context.AT_FINAL_OGRE, "blue", -1, -1, true)]
	[InlineData(Context.AT_MACHINE_MINIBOSS, "red", 1, -1, true)]
	[InlineData(Context.AT_LAVA_MINIBOSS, "red", 2, -1, true)]
	[InlineData(Context.AT_ROBOT, "red", 1, 1, false)]
	public void WrongAnswerShowsRedThenTheRightAnswerAsEachContextWaits(Context context, string shown, int modeAfter1_5s, int modeAfter3_5s, bool done)
	{
		Ask(7, context);
		Type("3");

		Assert.True(AnswerInput_script.missed);
		Assert.Equal(shown, Shown(0));
		Frames(1.5f);
		Assert.Equal(modeAfter1_5s, AnswerInput_script.mode);
		if (modeAfter1_5s == 2)
		{
			Assert.Equal("green", Shown(0));
			Assert.Equal(AnswerInput_script.offsetPercentage[7], digits[0].renderer.material.mainTextureOffset.x);
		}
		Frames(2.0f);
		Assert.Equal(modeAfter3_5s, AnswerInput_script.mode);
		Assert.Equal(done, AnswerInput_script.doneWithInput);
		Assert.Equal(context != Context.AT_FINAL_OGRE, output.ToString().Contains("play giveAnswer1"));
	}

	[Fact]
	public void BackspaceAndDeleteStepBackOnceAndNeverPastTheFirstDigit()
	{
		Ask(42, Context.AT_CARD);
		Type("backspace", "4", "delete", "5", "backspace", "2");

		Assert.True(AnswerInput_script.answered);
		Assert.True(AnswerInput_script.missed);
		Assert.Equal(2, output.ToString().Split("play backspace").Length);
	}
}
