/// <summary>
/// Music playback by song name; fadeTime defaults to 0, restartIfAlreadyPlaying to false, and base
/// volume to 1.
/// </summary>
public interface IMusicService
{
    void Play(string song, float fadeTime = 0, bool restartIfAlreadyPlaying = false);
    void SwapTrackAtSameTimestamp(string song);
    void Pause(float fadeTime = 0);
    void Unpause(float fadeTime = 0);
    void Stop (float fadeTime = 0);
    void ToggleMute ();
    string GetCurrentTrack();
    void SetBaseVolume(float volume = 1);
    float GetBaseVolume();
}
