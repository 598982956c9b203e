/*
 * Each frame, once the input service exists, a press of the named button on any device slot loads
 * sceneToLoad with the configured transition types and times. startLoad is then set so later
 * presses cannot start a second load.
 */
using UnityEngine;

public class LoadSceneOnInput : MonoBehaviour
{
    public string input;
    public string sceneToLoad;
    public TransitionType currentTransitionOutType = TransitionType.FadeOut;
    public TransitionType currentTransitionInType = TransitionType.FadeIn;
    public float currentTransitionOutTime = 0.5f;
    public float currentTransitionInTime = 0.5f;

    private bool startLoad;

    private void Update()
    {
        if (ServiceLocator.Input == null)
        {
            return;
        }

        if (!startLoad && ServiceLocator.Input.GetButtonDown(input, SinputSystems.InputDeviceSlot.any))
        {
            LoadScene();
        }
    }

    private void LoadScene()
    {
        ServiceLocator.Scene.LoadScene(sceneToLoad, currentTransitionOutType, currentTransitionInType, currentTransitionOutTime, currentTransitionInTime, 0.5f);
        startLoad = true;
    }
}
