/*
 * Each frame, this shades the hero's material from the AVA volumes handed in by the level. It
 * picks the volume the hero is deepest inside relative to its radius and darkens _TintTex and
 * _Diffuse by that depth. For torch volumes it lightens the hero when facing away. While
 * WalkScratch_script reports lava, a fire vent or dragon breath, it drains health at a
 * frame-rate-dependent rate and triggers death at zero. On leaving the hazard, it fades _Diffuse
 * from red back to grey over one second. It does nothing until other code sets scratchWrapper and
 * scratchMaterial.
 */
using UnityEngine;
using System.Collections;

public class AttenuateScratch_script : MonoBehaviour {
	
	private const float FLT_MAX = 100000.0f;
	
	private const float tintThreshold_Darkest = 5.0f;
	private const float tintThreshold_Lightest = 15.0f;
	
	private const float tintDarkest = 0.50f;
	private const float tintLightest = 0.99f;
	
	private const float diffuseDarkest = 0.50f;
	private const float diffuseLightest = 0.99f;
	
	public static Color underColor;
	
	public static float shadowFactor;
	
	public static Material scratchMaterial;
	public static GameObject scratchWrapper;
	
	public Material scratchMaterialStandard;
	public Material scratchMaterialOcclusionMap;
	
	/// <summary>
	/// The level's shadow volumes (AVA), handed in by the level; empty leaves the hero fully lit.
	/// </summary>
	public static System.Collections.ArrayList AVAList = new System.Collections.ArrayList();
	
	protected static float timeOutOfLava = 1.0f;
	
	protected static float timePlayedSteamSound = -1.0f;
	
	// Update is called once per frame
	public void Update () {
		if (GB.noUpdate) {
			return;
		}
		
		if (scratchWrapper == null) {
			return;
		}
		if (scratchMaterial == null) {
			return;
		}
		
		// Do Tint Tex
		shadowFactor = tintLightest;
		
		float diffuseFactor = diffuseLightest;
		
		float closest = FLT_MAX;
		AVA closestAVA = null;
		int i;
		for (i = 0; i < AVAList.Count; i++) {
			AVA thisAVA = (AVA) AVAList[i];
			
			// Distance squared over radius squared lets volumes of different sizes compete. A
			// value under 1 means the hero is inside the volume. A zero radius gives infinity or
			// NaN, which never wins the comparison.
			float thisRatioSquared = (scratchWrapper.transform.position - thisAVA.position).sqrMagnitude / (thisAVA.radius * thisAVA.radius);
			
			if (thisRatioSquared < closest) {
				closest = thisRatioSquared;
				closestAVA = thisAVA;
			}
		}
		
		// Under 0.25 means the hero is within half the radius, which gives full shade. Between
		// 0.25 and 1, tt rises linearly from 0 to 1. For example, 0.5625 gives t 0.75 and tt 0.5,
		// so both factors come to 0.99*0.5 + 0.50*0.5 = 0.745.
		if (closest < 0.25f) {
			shadowFactor = tintDarkest;
			diffuseFactor = diffuseDarkest;
		} else if (closest < 1.0f) {
			float t = Mathf.Sqrt(closest);
			float tt = (t * 2.0f) - 1.0f;
			shadowFactor = (tintLightest * tt) + (tintDarkest * (1.0f - tt));
			diffuseFactor = (diffuseLightest * tt) + (diffuseDarkest * (1.0f - tt));
		}
		
		if (closestAVA != null) {
			// The dot product compares the hero's world-space right axis with the direction to the
			// torch. A negative dot means full light. Otherwise the shade moves from lightest
			// toward the computed value by the dot: 0.5 against a shade of 0.5 gives 0.745. Only
			// the tint changes here; diffuseFactor is left as it is.
			if (closestAVA.torchVolume) {
				Vector3 vec1 = scratchWrapper.transform.TransformDirection(Vector3.right);
				Vector3 vec2 = (closestAVA.position - scratchWrapper.transform.position).normalized;
				float dot = Vector3.Dot(vec1,vec2);
				if (dot < 0) {
					shadowFactor = tintLightest;
				} else {
					shadowFactor = Mathf.Lerp(tintLightest,shadowFactor,dot);
				}
			}
		}
		
		if (WalkScratch_script.inLava || WalkScratch_script.inFireVent || WalkScratch_script.inDragonBreath) {
			scratchMaterial.SetColor("_TintTex",new Color(1.0f,0.0f,0.0f,1.0f));
			
			TAWindowBase.RaiseGameHUD(2);
			
			// Health falls by 1/10 per second normally, 1/30 below 20 fps and 1/100 below 10 fps.
			if (FPSControl_script.fps < 10.0f) {
				GameHUD_Health.percentageHealth -= (Time.deltaTime / 100.0f);
			} else if (FPSControl_script.fps < 20.0f) {
				GameHUD_Health.percentageHealth -= (Time.deltaTime / 30.0f);
			} else {
				GameHUD_Health.percentageHealth -= (Time.deltaTime / 10.0f);
			}
			if (GameHUD_Health.percentageHealth <= 0.0f) {
				if (WalkScratch_script.scratchParticleEmitter != null) {
					WalkScratch_script.scratchParticleEmitter.emit = false;
				}
				WalkScratch_script.blasted = true;
				WalkScratch_script.lyingDownTime = 2.0f;
				
				ScoreControl_script.EndFact();
				ScoreControl_script.EndMiniBossBattle();
				ScoreControl_script.EndBasketBossBattle();
				
				GameHUD_Pickups.lowerPickupFrame = true;
				
				TAWindowBase.RaiseRestartDied(true,2.0f);
			}
			
			// Resetting timeOutOfLava to zero restarts the one-second red-to-grey fade below once
			// the hero leaves the hazard.
			timeOutOfLava = 0;
			
			// The steam sound, ouch and forced jump fire once per entry. They are re-armed only
			// after the hero has been out of the hazard with at least 3 s passed since they
			// played.
			if (timePlayedSteamSound == -1.0f) {
				timePlayedSteamSound = Time.time;
				
				audio.PlayOneShot(SndL.L.steam);
				
				AudioUtils_script.PlayDelayedAtCamera(
					SndC.C.ouch,
					Time.time,
					1.0f
				);
				
				WalkScratch_script.forceAJump = true;
			}
		} else {
			timeOutOfLava += Time.deltaTime;
			
			if (timePlayedSteamSound != -1.0f) {
				if ((Time.time - timePlayedSteamSound) > 3.0f) {
					timePlayedSteamSound = -1.0f;
				}
			}
		}
		
		// Fades _Diffuse from red back to the shadow grey over the first second out of lava, with
		// particles held on throughout unless the hero has died. Example: half a second out gives
		// halfway.
		if (timeOutOfLava < 1.0f) {
			float temp = timeOutOfLava / 1.0f;
			
			if (temp < 0.0f) {
				temp = 0.0f;
			}
			if (temp > 1.0f) {
				temp = 1.0f;
			}
			
			Color min = new Color(1.0f,0.0f,0.0f,1.0f);
			Color max = new Color(diffuseFactor,diffuseFactor,diffuseFactor,1.0f);
			
			scratchMaterial.SetColor("_Diffuse",Color.Lerp(min,max,temp));
			
			if (WalkScratch_script.scratchParticleEmitter != null && !WalkScratch_script.blasted) {
				WalkScratch_script.scratchParticleEmitter.gameObject.active = true;
				WalkScratch_script.scratchParticleEmitter.emit = true;
				WalkScratch_script.scratchParticleEmitter.minEmission = 30.0f;
				WalkScratch_script.scratchParticleEmitter.maxEmission = 30.0f;
			}
		} else {
			scratchMaterial.SetColor("_Diffuse",new Color(diffuseFactor,diffuseFactor,diffuseFactor,1.0f));
			
			if (WalkScratch_script.scratchParticleEmitter != null) {
				WalkScratch_script.scratchParticleEmitter.emit = false;
			}
		}
		
		// This final write sets _TintTex to the grey shade and replaces the red set earlier in the
		// same frame.
		scratchMaterial.SetColor("_TintTex",new Color(shadowFactor,shadowFactor,shadowFactor,1.0f));
	}
	
}
