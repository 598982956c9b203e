using UnityEngine;

/// <summary>
/// Sets the text and starts the read animation after a delay.
/// </summary>
public class ReadSupertextAfterDelay : MonoBehaviour
{
    public SuperTextMesh supertext;
    public string text;
    public float delay;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Read", delay);
    }

    private void Read()
    {
        supertext.text = text;
        supertext.Read();
    }
}
