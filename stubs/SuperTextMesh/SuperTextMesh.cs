// Replacement of the Super Text Mesh text component (stubs/SuperTextMesh), written from the game's
// calls, not the library's code: it keeps the text, its colour and size, and whether it is shown.
using UnityEngine;

public class SuperTextMesh : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
    public float size = 1f;

    public bool shown { get; private set; }

    /// <summary>Shows the text.</summary>
    public void Read() => shown = true;

    /// <summary>Hides the text again.</summary>
    public void UnRead() => shown = false;
}
