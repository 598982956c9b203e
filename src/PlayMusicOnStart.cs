using UnityEngine;

public class PlayMusicOnStart : MonoBehaviour
{
    public string music;

    // Start is called before the first frame update
    void Start()
    {
        if (ServiceLocator.Music != null)
        {
            ServiceLocator.Music.Play(music, 0, false);
        }
    }
}
