/*
 * Contract for playing AudioClip one-shots and setting a base volume; both volumes default to 1.
 */
using UnityEngine;

public interface ISoundService
{
	void PlayOneShot(AudioClip clip, float volume = 1f);
    void SetBaseVolume(float volume = 1f);
}
