using UnityEngine;

public class AutoloadNextScene : MonoBehaviour
{
    public string nextScene;
    public string nextSceneEditor;
    public float delay;

    // Start is called before the first frame update
    void Start()
    {
        // The extra 0.01 seconds delays the load past the first frame even when delay is zero.
        Invoke("LoadScene", 0.01f + delay);
    }

    private void LoadScene()
    {
        ServiceLocator.Scene.LoadScene(nextScene, TransitionType.FadeOut, TransitionType.FadeIn, 0.5f, 0.5f, 0.5f);
    }
}
