/*
 * Plays one clip at a time on the assigned audio source, picked by name from the songs list, and
 * drives its volume through a small fade state machine. Play, Pause, Unpause and Stop each start a
 * fade through StartFade; Update advances it in unscaled time until UpdateFade reaches the target.
 * Then a fade-out to pause pauses the source, one to stop stops it and forgets the track, and the
 * state returns to Idle. The base volume is the level that fade-ins reach.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays songs, found by name among its clips, on its audio source with fades. Registers itself on
/// Awake.
/// </summary>
public class MusicService : MonoBehaviour, IMusicService
{
    private enum State
    {
        Idle,
        FadeIn,
        FadeOutToPause,
        FadeOutToStop
    }

    public AudioSource audioSource;
    public List<AudioClip> songs;

    /// <summary>
    /// Idle means no fade runs; each other value also says what to do when the fade ends.
    /// </summary>
    private State state;
    private float baseVolume = 1f;
    /// <summary>
    /// Name of the last clip started; emptied only when a fade-out to stop finishes.
    /// </summary>
    private string currentTrack = "";
    private float fadeFrom;
    private float fadeTo;
    private float fadeDuration;
    private float fadeTimer;

    #region Life Cycle
    private void Awake()
    {
        ConnectToServiceLocator();
    }

    private void ConnectToServiceLocator()
    {
        ServiceLocator.Music = this;
    }
    #endregion Life Cycle

    #region Playback
    /// <summary>
    /// A song already playing goes on unless a restart is asked for. A name with no clip changes
    /// nothing.
    /// </summary>
    public void Play(string song, float fadeTime = 0, bool restartIfAlreadyPlaying = false)
    {
        // Without this check a repeat call would restart the clip from its beginning at volume 0.
        if (song == currentTrack && audioSource.isPlaying && !restartIfAlreadyPlaying)
        {
            return;
        }
        AudioClip clip = GetSongByName(song);
        if (clip == null)
        {
            return;
        }

        audioSource.clip = clip;
        audioSource.Play();
        currentTrack = song;
        StartFade(0f, baseVolume, fadeTime, State.FadeIn);
    }

    public void SwapTrackAtSameTimestamp(string song)
    {
        AudioClip clip = GetSongByName(song);
        if (clip == null)
        {
            return;
        }

        // Read before the clip changes so the new clip starts at the old position; volume and fade
        // state are left as they are.
        float timestamp = audioSource.time;
        audioSource.clip = clip;
        audioSource.time = timestamp;
        audioSource.Play();
        currentTrack = song;
    }

    /// <summary>
    /// The clip of that name, or null when none has it.
    /// </summary>
    private AudioClip GetSongByName(string song)
    {
        foreach (AudioClip clip in songs)
        {
            if (clip.name == song)
            {
                return clip;
            }
        }

        return null;
    }

    public void Pause(float fadeTime = 0)
    {
        // Starts from the present volume, so pausing midway through a fade-in begins from the
        // level reached.
        StartFade(audioSource.volume, 0f, fadeTime, State.FadeOutToPause);
    }

    public void Unpause(float fadeTime = 0)
    {
        audioSource.UnPause();
        // The fade rises from the volume the pause left, usually 0.
        StartFade(audioSource.volume, baseVolume, fadeTime, State.FadeIn);
    }

    public void Stop(float fadeTime = 0)
    {
        StartFade(audioSource.volume, 0f, fadeTime, State.FadeOutToStop);
    }

    public void ToggleMute()
    {
        audioSource.mute = !audioSource.mute;
    }

    public string GetCurrentTrack()
    {
        return currentTrack;
    }

    public void SetBaseVolume(float newBaseVolume = 1)
    {
        baseVolume = newBaseVolume;
        // While a fade runs, the new level is only picked up by later fades; while idle it applies
        // at once.
        if (state == State.Idle && audioSource.isPlaying)
        {
            audioSource.volume = baseVolume;
        }
    }

    public float GetBaseVolume()
    {
        return baseVolume;
    }
    #endregion Playback

    #region Fades
    private void Update()
    {
        switch (state)
        {
            case State.FadeIn:
            case State.FadeOutToPause:
            case State.FadeOutToStop:
                // Unscaled time, so fades go on while Time.timeScale is 0.
                UpdateFade(Time.unscaledDeltaTime);
                break;
        }
    }

    /// <summary>
    /// A fade of no time ends at once, in this call.
    /// </summary>
    private void StartFade(float from, float to, float duration, State fadeState)
    {
        fadeFrom = from;
        fadeTo = to;
        fadeDuration = duration;
        fadeTimer = 0f;
        state = fadeState;
        // A step of zero time sets the start volume now, and for a duration of 0 finishes the fade
        // in this call.
        UpdateFade(0f);
    }

    private void UpdateFade(float elapsed)
    {
        fadeTimer += elapsed;
        float progress = 1f;
        if (fadeDuration > 0f)
        {
            // E.g. from 0 to 1 over 2 s: after 0.5 s progress is 0.25, so the volume is 0.25.
            progress = Mathf.Clamp01(fadeTimer / fadeDuration);
        }
        audioSource.volume = fadeFrom + (fadeTo - fadeFrom) * progress;
        if (progress < 1f)
        {
            return;
        }

        // The end action depends on which fade finished; a fade-in only returns to Idle.
        if (state == State.FadeOutToPause)
        {
            audioSource.Pause();
        }
        else if (state == State.FadeOutToStop)
        {
            audioSource.Stop();
            currentTrack = "";
        }
        state = State.Idle;
    }
    #endregion Fades
}
