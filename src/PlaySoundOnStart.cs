using UnityEngine;

public class PlaySoundOnStart : MonoBehaviour
{
    public float delay;
    public AudioClip sfx;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Play", delay);
    }

    void Play()
    {
        ServiceLocator.Sound.PlayOneShot(sfx, 1f);
    }
}
