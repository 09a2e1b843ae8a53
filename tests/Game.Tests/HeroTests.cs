using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests : GameTest
{
	readonly GameObject hero;
	readonly ParticleEmitter particles;

	public HeroTests()
	{
		StartScene();
		hero = new GameObject("Hero");
		GameObject level = new GameObject("Level");
		level.AddComponent(typeof(AudioSource));
		level.AddComponent(typeof(AttenuateScratch_script));
		level.AddComponent(typeof(FPSControl_script));
		AttenuateScratch_script.scratchWrapper = hero;
		AttenuateScratch_script.scratchMaterial = new Material { name = "scratch" };
		AttenuateScratch_script.AVAList.Clear();
		AttenuateScratch_script.AVAList.Add(new AVA { position = new Vector3(0, 0, 0), radius = 10 });
		particles = (ParticleEmitter)hero.AddComponent(typeof(ParticleEmitter));
		WalkScratch_script.scratchParticleEmitter = particles;
		WalkScratch_script.inLava = false;
		WalkScratch_script.blasted = false;
		GameHUD_Health.percentageHealth = 1.0f;
		Frames(3.1f);
	}

	string LastColor(string property)
	{
		return output.ToString().Split('\n').Last(line => line.StartsWith("scratch: " + property));
	}

	[Fact]
	public void DelayedSoundsPlayWhenTheirTimeComes()
	{
		AudioUtils_script.PlayDelayedAtPoint(SndC.C.hit1, Time.time + 0.5f, 1.0f, new Vector3(1, 2, 3));
		AudioUtils_script.PlayDelayedAtCamera(SndC.C.backspace, Time.time + 1.0f, 1.0f);
		Frames(0.4f);
		Assert.DoesNotContain("play hit1", output.ToString());
		Frames(0.2f);
		Assert.Contains("play hit1 at (1.0, 2.0, 3.0)", output.ToString());
		Assert.DoesNotContain("play backspace", output.ToString());
		Frames(1.0f);
		Assert.Equal(2, output.ToString().Split("play backspace\n").Length);
		Assert.Equal(2, output.ToString().Split("play hit1").Length);
	}

	[Theory]
	[InlineData(12.0f, 0.99f)]
	[InlineData(7.5f, 0.745f)]
	[InlineData(4.0f, 0.5f)]
	public void HeroIsShadedByItsDistanceToTheNearestVolume(float distance, float shade)
	{
		hero.transform.position = new Vector3(0, 0, distance);
		AttenuateScratch_script.AVAList.Add(new AVA { position = new Vector3(0, 0, 40), radius = 10 });
		Engine.Frame(FrameTime);

		Assert.Equal(shade, AttenuateScratch_script.shadowFactor, 3);
		Assert.Equal(new Color(shade, shade, shade, 1).ToString(), LastColor("_Diffuse").Substring("scratch: _Diffuse ".Length));
	}

	[Fact]
	public void TorchVolumesDarkenOnlyTheSideFacingThem()
	{
		AttenuateScratch_script.AVAList[0] = new AVA { position = new Vector3(0, 0, 0), radius = 10, torchVolume = true };
		hero.transform.position = new Vector3(-4, 0, 0);
		Engine.Frame(FrameTime);
		Assert.Equal(0.5f, AttenuateScratch_script.shadowFactor, 3);

		hero.transform.Rotate(0, 180, 0);
		Engine.Frame(FrameTime);
		Assert.Equal(0.99f, AttenuateScratch_script.shadowFactor, 3);
	}

	[Fact]
	public void LavaTurnsTheHeroRedDrainsHealthKillsAndFadesOut()
	{
		hero.transform.position = new Vector3(0, 0, 50);
		ScoreControl_script.battleInProgress = true;
		AnswerInput_script.mode = 0;
		WalkScratch_script.inLava = true;
		Frames(1.0f);

		Assert.Equal(0.9f, GameHUD_Health.percentageHealth, 2);
		Assert.Equal("scratch: _Diffuse RGBA(1.000, 0.000, 0.000, 1.000)", LastColor("_Diffuse"));
		Assert.Equal(2, TAWindowBase.raisedGameHUD);
		Assert.True(particles.emit);
		Assert.Equal(2, output.ToString().Split("play steam").Length);
		Assert.Equal(2, output.ToString().Split("play ouch").Length);

		GameHUD_Health.percentageHealth = 0.001f;
		Engine.Frame(FrameTime);
		Assert.True(WalkScratch_script.blasted);
		Assert.Equal(-1, AnswerInput_script.mode);
		Assert.False(ScoreControl_script.battleInProgress);
		Assert.True(GameHUD_Pickups.lowerPickupFrame);
		Assert.True(TAWindowBase.restartDiedRaised);

		WalkScratch_script.inLava = false;
		Frames(0.5f);
		Assert.Equal("scratch: _Diffuse RGBA(0.995, 0.495, 0.495, 1.000)", LastColor("_Diffuse"));
		Frames(0.6f);
		Assert.Equal("scratch: _Diffuse RGBA(0.990, 0.990, 0.990, 1.000)", LastColor("_Diffuse"));
		Assert.False(particles.emit);
	}

	[Theory]
	[InlineData(1.0f / 5.0f, 100.0f)]
	[InlineData(1.0f / 15.0f, 30.0f)]
	[InlineData(1.0f / 30.0f, 10.0f)]
	public void LavaDrainsSlowerAtLowFrameRates(float frameTime, float secondsOfHealth)
	{
		WalkScratch_script.inFireVent = true;
		Frames(3.0f, frameTime);
		float before = GameHUD_Health.percentageHealth;
		Engine.Frame(frameTime);
		WalkScratch_script.inFireVent = false;

		Assert.Equal(frameTime / secondsOfHealth, before - GameHUD_Health.percentageHealth, 5);
	}

	[Fact]
	public void HardwareTestMeasures17TrialsOfPlanesAndRemovesThem()
	{
		GB.testHardware = true;
		HardwareTest_script.doneWithHardwareTest = false;
		hero.AddComponent(typeof(HardwareTest_script));
		for (int frame = 0; frame < 180; frame++)
		{
			Engine.Frame(FrameTime);
		}
		Assert.Equal(250, Engine.objects.Count(o => o.name == "Plane"));

		Frames(0.2f);
		Assert.True(HardwareTest_script.doneWithHardwareTest);
		Assert.All(HardwareTest_script.fpsList, fps => Assert.InRange(fps, 59, 60));
		Assert.DoesNotContain(Engine.objects, o => o.name == "Plane");
		GB.testHardware = false;
	}
}
