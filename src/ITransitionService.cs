using UnityEngine;

/// <summary>
/// The default time here is 1 second, while ISceneService passes 0.5 by default.
/// </summary>
public interface ITransitionService
{
    /// <summary>
    /// Starts a transition of a certain type and time.
    /// </summary>
    float StartTransition(TransitionType type, float time = 1f);
}
public enum TransitionType
{
	None,
	FadeOut,
	FadeIn,
}
