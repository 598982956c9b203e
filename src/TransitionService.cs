using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the screen transition objects that it holds. Registers itself on Awake.
/// </summary>
public class TransitionService : MonoBehaviour, ITransitionService
{
    public List<CameraTransitionObject> transitionObjects;

    private void Awake()
    {
        ConnectToServiceLocator();
    }

    private void ConnectToServiceLocator()
    {
        ServiceLocator.Transition = this;
    }

    /// <summary>
    /// FadeOut activates every transition object and FadeIn deactivates them. Returns the seconds
    /// to wait, 0 for None.
    /// </summary>
    public float StartTransition(TransitionType type, float time = 1f)
    {
        switch (type)
        {
            case TransitionType.FadeOut:
                foreach (CameraTransitionObject transition in transitionObjects)
                {
                    transition.Activate(time);
                }
                return time;

            case TransitionType.FadeIn:
                foreach (CameraTransitionObject transition in transitionObjects)
                {
                    transition.Deactivate(time);
                }
                return time;
        }
        return 0f;
    }
}
