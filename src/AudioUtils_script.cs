using UnityEngine;
using System.Collections;

/// <summary>
/// Plays queued clips when their time comes, at a point or through the main camera's source.
/// </summary>
public class AudioUtils_script : MonoBehaviour
{
	protected static ArrayList delayedSoundClips = new ArrayList();
	
	public static void PlayDelayedAtPoint(AudioClip clip, float timeToPlay, float volume, Vector3 point)
	{
		DelayedSoundClip d = new DelayedSoundClip();
		d.clip = clip;
		d.timeToPlay = timeToPlay;
		d.volume = volume;
		d.point = point;
		d.playClipAtPoint = true;
		delayedSoundClips.Add(d);
	}
	
	public static void PlayDelayedAtCamera(AudioClip clip, float timeToPlay, float volume)
	{
		DelayedSoundClip d = new DelayedSoundClip();
		d.clip = clip;
		d.timeToPlay = timeToPlay;
		d.volume = volume;
		d.source = Camera.main.audio;
		d.playClipAtPoint = false;
		delayedSoundClips.Add(d);
	}
	
	// Update is called once per frame
	public void Update()
	{
		for (int i = 0; i < delayedSoundClips.Count; i++)
		{
			DelayedSoundClip d = (DelayedSoundClip) delayedSoundClips[i];
			if (Time.time >= d.timeToPlay)
			{
				if (d.playClipAtPoint)
				{
					AudioSource.PlayClipAtPoint(d.clip, d.point, d.volume);
				}
				else
				{
					d.source.PlayOneShot(d.clip, d.volume);
				}
				delayedSoundClips.RemoveAt(i);
				i--;
			}
		}
	}
}
