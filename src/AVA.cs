/*
 * Plain data record for a spherical shading volume that AttenuateScratch_script reads.
 */
using UnityEngine;

public class AVA
{
	public Vector3 position;
	public float value;
	public float radius;
	public float sigma;
	
	public bool torchVolume;
}
