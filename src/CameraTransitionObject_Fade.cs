/*
 * Fades a sprite from idleColor to activeColor on activation and back on deactivation, over the
 * time passed in. The base class's stateTimer decides when each fade ends, while lerp only shapes
 * the color on the way.
 */
using UnityEngine;

public class CameraTransitionObject_Fade : CameraTransitionObject
{
	public Color idleColor;
    public Color activeColor;
    public SpriteRenderer sprite;

    private float fadeOutTime;
    private float fadeInTime;
    private float lerp;

	public override void Activate(float targetTime = 1.0f)
    {
        base.Activate(targetTime);
        fadeOutTime = targetTime;
        // Resetting lerp means a fade started mid-way jumps to its starting color rather than
        // continuing from the current one.
        lerp = 0.0f;
    }

	public override void Deactivate(float targetTime = 1.0f)
    {
        base.Deactivate(targetTime);
        fadeInTime = targetTime;
        lerp = 0.0f;
    }

    public override void Activating()
    {
        if (MoveFromColorToColor(idleColor, activeColor, fadeOutTime))
            ActivateComplete();
    }

    public override void Deactivating()
    {
        if(MoveFromColorToColor(activeColor, idleColor, fadeInTime))
            DeactivateComplete();
    }

    public override void ResetToIdle()
    {
        sprite.color = idleColor;
    }

    private bool MoveFromColorToColor(Color fromColor, Color toColor, float totalTime)
    {
        sprite.color = Color.Lerp(fromColor, toColor, lerp);
        if (lerp < 1.0f)
            lerp += Time.deltaTime / totalTime;

        stateTimer -= Time.deltaTime;
        if (stateTimer <= 0)
        {
            // Snapping to the end color makes the fade finish exactly even when lerp has not yet
            // reached 1.
            sprite.color = toColor;
            return true;
        }
        return false;
    }
}
