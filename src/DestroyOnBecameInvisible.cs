/*
 * Destroys objectToDestroy when the renderer leaves view, but only after it has been in view at
 * least once.
 */
using UnityEngine;

public class DestroyOnBecameInvisible : MonoBehaviour
{
    public GameObject objectToDestroy;
    private bool visible;

    private void OnBecameVisible()
    {
        visible = true;
    }

    private void OnBecameInvisible()
    {
        // Without this check an object that begins off screen could be destroyed before ever being
        // seen.
        if(visible)
        {
            Destroy(objectToDestroy);
        }
    }
}
