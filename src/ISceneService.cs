/// <summary>
/// With every default left in place, the fade-out time, forced pause and fade-in time sum to 0.5 +
/// 0.5 + 0.5 = 1.5 seconds.
/// </summary>
public interface ISceneService
{
    /// <summary>
    /// Load a scene by name. Awake() functions for the new scene's objects will trigger during this call.
    /// </summary>
    void LoadScene(
        string sceneName, 
        TransitionType transitionOut = TransitionType.FadeOut, 
        TransitionType transitionIn = TransitionType.FadeIn, 
        float transitionOutTime = 0.5f,
        float transitionInTime = 0.5f,
        float forcedPause = 0.5f);
    void ReloadScene(
        TransitionType transitionOut = TransitionType.FadeOut,
        TransitionType transitionIn = TransitionType.FadeIn,
        float transitionOutTime = 0.5f,
        float transitionInTime = 0.5f,
        float forcedPause = 0.5f);
    bool IsSceneLoading();
}
public enum SceneLoadStep
{
	Idle,
	TransitionOut,
	Load,
    PostLoad,
    TransitionPause,
	TransitionIn,
}

/// <summary>
/// Areas are spaced by tens, so Forest can grow up to 10 before meeting Cave1 at 11. C# accepts a
/// duplicate value without error.
/// </summary>
public enum LevelName
{
	None,

	Forest1 = 1,
	Forest2,
	Forest3,

	Cave1 = 11,
	Cave2,
	Cave3,

	Victory = 100,
	// Not a level: the scene to load is named by hand, as BattlerDeathEnemyLoadLevel's manualSceneName.
	Manual = 101,
}
