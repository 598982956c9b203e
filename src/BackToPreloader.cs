/*
 * On start, loads the scene at sceneIndexToLoad when no object tagged lookForTag exists yet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToPreloader : MonoBehaviour
{
    public string lookForTag = "Services";
    public int sceneIndexToLoad;

    void Start()
    {
        if (GameObject.FindGameObjectWithTag(lookForTag) == null)
        {
            SceneManager.LoadScene(sceneIndexToLoad);
        }
    }
}
