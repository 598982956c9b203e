/*
 * Runs a scene change as steps that Update advances: wait out the out-transition, load the scene,
 * take one frame, hold a forced pause, then wait out the in-transition and return to Idle.
 * LoadScene stores what later steps need and starts the out-transition, whose returned length
 * becomes the first timer; the in-transition starts only when the pause ends. IsSceneLoading
 * reports true from LoadScene until the in-transition's time has passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes behind a transition: out, load, a forced pause, then in. Registers itself on Awake.
/// </summary>
public class SceneService : MonoBehaviour, ISceneService
{
    private SceneLoadStep step = SceneLoadStep.Idle;
    /// <summary>
    /// Seconds left in the current timed step, counted down with scaled delta time.
    /// </summary>
    private float stepTimer;

    private string sceneName;
    private TransitionType transitionIn;
    private float transitionInTime;
    private float forcedPause;

    #region Life Cycle
    private void Awake()
    {
        ConnectToServiceLocator();
    }

    private void ConnectToServiceLocator()
    {
        ServiceLocator.Scene = this;
    }
    #endregion Life Cycle

    #region Loading
    public void LoadScene(string newSceneName, TransitionType newTransitionOut = TransitionType.FadeOut, TransitionType newTransitionIn = TransitionType.FadeIn, float transitionOutTime = 0.5f, float newTransitionInTime = 0.5f, float newForcedPause = 0.5f)
    {
        sceneName = newSceneName;
        transitionIn = newTransitionIn;
        transitionInTime = newTransitionInTime;
        forcedPause = newForcedPause;

        // A call during a load restarts the steps from the out-transition with the new settings.
        step = SceneLoadStep.TransitionOut;
        // StartTransition returns 0 for None, so the next Update moves straight on to loading.
        stepTimer = ServiceLocator.Transition.StartTransition(newTransitionOut, transitionOutTime);
    }

    public void ReloadScene(TransitionType newTransitionOut = TransitionType.FadeOut, TransitionType newTransitionIn = TransitionType.FadeIn, float transitionOutTime = 0.5f, float newTransitionInTime = 0.5f, float newForcedPause = 0.5f)
    {
        LoadScene(SceneManager.GetActiveScene().name, newTransitionOut, newTransitionIn, transitionOutTime, newTransitionInTime, newForcedPause);
    }

    public bool IsSceneLoading()
    {
        return step != SceneLoadStep.Idle;
    }
    #endregion Loading

    #region Load Steps
    private void Update()
    {
        switch (step)
        {
            case SceneLoadStep.TransitionOut:
                UpdateTransitionOut();
                break;
            case SceneLoadStep.Load:
                UpdateLoad();
                break;
            case SceneLoadStep.PostLoad:
                UpdatePostLoad();
                break;
            case SceneLoadStep.TransitionPause:
                UpdateTransitionPause();
                break;
            case SceneLoadStep.TransitionIn:
                UpdateTransitionIn();
                break;
        }
    }

    private void UpdateTransitionOut()
    {
        // Scaled time, so this wait stretches or stops with Time.timeScale.
        stepTimer -= Time.deltaTime;
        if (stepTimer <= 0)
        {
            step = SceneLoadStep.Load;
        }
    }

    private void UpdateLoad()
    {
        // Awake of the new scene's objects runs inside this call.
        SceneManager.LoadScene(sceneName);
        // The load happens within a single Update; the next step runs on the following frame.
        step = SceneLoadStep.PostLoad;
    }

    private void UpdatePostLoad()
    {
        // Takes the frame after the load call before the forced pause starts counting.
        step = SceneLoadStep.TransitionPause;
        stepTimer = forcedPause;
    }

    private void UpdateTransitionPause()
    {
        stepTimer -= Time.deltaTime;
        if (stepTimer <= 0)
        {
            step = SceneLoadStep.TransitionIn;
            // With the defaults, 0.5 s out, 0.5 s pause and 0.5 s in, a load takes about 1.5 s
            // plus two frames.
            stepTimer = ServiceLocator.Transition.StartTransition(transitionIn, transitionInTime);
        }
    }

    private void UpdateTransitionIn()
    {
        stepTimer -= Time.deltaTime;
        if (stepTimer <= 0)
        {
            step = SceneLoadStep.Idle;
        }
    }
    #endregion Load Steps
}
