/*
 * Tints a sprite from its base color to a flash color and back, each half taking half of the
 * requested time. StartFlash sets the state and timers, Update drives the fade each frame until it
 * reaches Idle and restores baseColor, and StopFlash ends it at any point.
 */
using UnityEngine;

public class CameraFlash : MonoBehaviour
{
	public SpriteRenderer sprite;
	public Color baseColor;

	void Start()
	{
		sprite.color = baseColor;
	}

	private enum CameraFlashState
	{
		Idle,
		ToTargetColor,
		ToBaseColor
	}

	private CameraFlashState state = CameraFlashState.Idle;
	private float totalLifetime;

	private float timer;
	private Color targetColor;
	private float lerp;

	private void Update()
	{
		switch(state)
		{
			default:
			case CameraFlashState.Idle: {
				
			} break;

			case CameraFlashState.ToTargetColor: {
				// With time 1, the sprite takes 0.5 seconds to reach the flash color and 0.5
				// seconds to return.
				MoveFromColorToColor(baseColor, targetColor, totalLifetime / 2);
			} break;

			case CameraFlashState.ToBaseColor: {
				MoveFromColorToColor(targetColor, baseColor, totalLifetime / 2);
			} break;
		}
	}

	private void MoveFromColorToColor(Color fromColor, Color toColor, float totalTime)
	{
		// The color is set before lerp grows, so it trails by one frame; lerp can pass 1 by one
		// step, which Color.Lerp clamps.
		sprite.color = Color.Lerp(fromColor, toColor, lerp);
		if (lerp < 1.0f)
			lerp += Time.deltaTime / totalTime;

		timer -= Time.deltaTime;
		// The timer, not lerp, decides when each half ends.
		if(timer <= 0)
		{
			switch(state)
			{
				case CameraFlashState.ToTargetColor: {
					state = CameraFlashState.ToBaseColor;
					timer = totalLifetime / 2;
					// Resetting lerp restarts the blend from the flash color for the return half.
					lerp = 0.0f;
				} break;

				case CameraFlashState.ToBaseColor: {
					state = CameraFlashState.Idle;
					sprite.color = baseColor;
				} break;
			}
		}
	}

	public void StartFlash(Color flashColor, float time = 1.0f)
	{
		state = CameraFlashState.ToTargetColor;
		targetColor = flashColor;
		totalLifetime = time;
		timer = time / 2;
		lerp = 0.0f;
	}

	public void StopFlash()
	{
		state = CameraFlashState.Idle;
 		sprite.color = baseColor;
		timer = 0;
	}
}
