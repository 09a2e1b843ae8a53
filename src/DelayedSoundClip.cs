/*
 * Plain data record of an audio source, clip, play time, volume and world point.
 */
using UnityEngine;

public class DelayedSoundClip
{
	public AudioSource source;
	public AudioClip clip;
	public float timeToPlay;
	public float volume;
	
	public Vector3 point;
	
	public bool playClipAtPoint;
}
