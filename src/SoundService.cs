using UnityEngine;

/// <summary>
/// Plays sound effects on its audio source, scaled by a base volume. Registers itself on Awake.
/// </summary>
public class SoundService : MonoBehaviour, ISoundService
{
    public AudioSource audioSource;

    private float baseVolume = 1f;

    private void Awake()
    {
        ConnectToServiceLocator();
    }

    private void ConnectToServiceLocator()
    {
        ServiceLocator.Sound = this;
    }

    public void PlayOneShot(AudioClip clip, float volume = 1f)
    {
        audioSource.PlayOneShot(clip, volume * baseVolume);
    }

    public void SetBaseVolume(float newBaseVolume = 1f)
    {
        baseVolume = newBaseVolume;
    }
}
