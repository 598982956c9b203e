/*
 * Destroys its own game object lifetime seconds after start.
 */
using UnityEngine;

public class DestroyAfterLifetime : MonoBehaviour
{
    public float lifetime;
    void Start()
    {
        Destroy(this.gameObject, lifetime);
    }
}
