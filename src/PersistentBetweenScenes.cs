/*
 * Keeps this object and its children alive across scene loads.
 */
using UnityEngine;

public class PersistentBetweenScenes : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
