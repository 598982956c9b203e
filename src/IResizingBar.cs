/*
 * A bar set by percent, with instant and chunk flags both defaulting false, plus color,
 * visibility, world full position and orientation.
 */
using UnityEngine;

public interface IResizingBar
{
    void SetPercent(float newPercent, bool instant = false, bool chunk = false);
    void SetColor(Color newColor);
    Vector3 GetWorldFullPosition();
    bool IsVertical();
    void Show();
    void Hide();
}
