/*
 * Shows a sprite and plays an activate or deactivate animation once, finishing the transition when
 * the animator stops playing it. The requested time is ignored, and the base timer is set to 1 but
 * never read here. The sprite is hidden when deactivation finishes and on reset.
 */
using UnityEngine;

public class CameraTransitionObject_SpriteAnimation : CameraTransitionObject
{
	public string activateAnimation;
	public string deactivateAnimation;
    public SpriteRenderer sprite;
	public SpriteAnimator animation;

	public override void Activate(float targetTime = 1.0f)
    {
        base.Activate(1);
		sprite.enabled = true;
        animation.Play(activateAnimation, false, 0);
    }

	public override void Deactivate(float targetTime = 1.0f)
    {
        base.Deactivate();
		sprite.enabled = true;
        animation.Play(deactivateAnimation, false, 0);
    }

    public override void Activating()
    {
        if (!animation.IsPlaying(activateAnimation))
            ActivateComplete();
    }

	public override void Deactivating()
    {
        if (!animation.IsPlaying(deactivateAnimation))
        {
            DeactivateComplete();
			sprite.enabled = false;
        }
    }

	public override void ResetToIdle()
    {
		sprite.enabled = false;
    }
}
