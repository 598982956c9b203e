using UnityEngine;

/// <summary>
/// Quits the application on a key press. In the editor this has no effect.
/// </summary>
public class QuitOnInput : MonoBehaviour
{
    public KeyCode quit;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(quit))
        {
            Application.Quit();
        }
    }
}
