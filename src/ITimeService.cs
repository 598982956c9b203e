using UnityEngine;

public interface ITimeService
{
    float GetRealTimeSinceBoot();
    float GetRealDeltaTime();
    float GetBaseTimescale();
    TimeState GetTimeState();

    void SetBaseTimescaleToOne();
    void SetBaseTimescale(float newTimescale);

    /// <summary>
    /// Activates a predefined effect on the time service.
    /// Effects will override normal behavior/timescale unless time is paused.
    /// Time effects will only work once at a time.
    /// </summary>
    /// <returns>True if effect was activated, false if not</returns>
    bool PlaySlowMotionEffect(SlowmoEffectType type);

    /// <summary>
    /// Set the time to a slower value for a duration. Override any other effects.
    /// </summary>
    /// <returns>True if effect was activated, false if not</returns>
    bool TemporarilySlowTime(float timeFactor, float duration = 1f);

    /// <summary>
    /// Hard pause depending on current state of time
    /// </summary>
    /// <returns>True if effect was activated, false if not</returns>
    bool PauseTime();
    bool UnpauseTime();
    void TogglePause();
}

/// <summary>
/// Priority hitstops use 1 to 4 and soft slowmos use 11 to 13. MicroHitstop is listed first but
/// holds 4, so listing order and value order differ.
/// </summary>
public enum SlowmoEffectType
{
    None = 0,

    //Below this line: priority slowmos
    MicroHitstop = 4,

    ShortHitstop = 1,
    MedHitstop = 2,
    LongHitstop = 3,

    //Below this line: soft slowmos
    ShortSlowmo = 11,
    MedSlowmo = 12,
    LongSlowmo = 13,
}
/// <summary>
/// Starts at 1, so default(TimeState) is 0 and is not Normal.
/// </summary>
public enum TimeState
{
    Normal = 1, //Default, time is passing normally. Can be temporarily slowed by effects
    Slow, //Something is affecting time. Certain behaviors may turn off
    Pause, //Hard pause!
}
