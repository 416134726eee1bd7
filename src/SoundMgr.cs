/*
 * PlaySound hands PlayClipOnce the first clip in clips with that name, or null when none has it;
 * PlayClipOnce sets clip, loop, volume and pitch on the source and calls Play.
 */
using UnityEngine;

// plays through the AudioSource beside it
public class SoundMgr : MonoBehaviour
{
	public AudioClip[] clips;

	public void PlaySound(string clipName, bool loop, float volume, float pitch)
	{
		PlayClipOnce(System.Array.Find(clips, c => c.name == clipName), loop, volume, pitch);
	}

	public void PlayClipOnce(AudioClip clip, bool loop, float volume, float pitch)
	{
		AudioSource source = GetComponent<AudioSource>();

		source.clip = clip;
		source.loop = loop;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
	}
};
