/*
 * Drives a battler's sprite visuals: image, color and flash, animation, scale, flip, rotation,
 * sway, movement and shake, with getters for the SpriteRenderer, SpriteAnimator, Transform, color,
 * position and home position. Timed effects take a duration or a speed, and several of those
 * parameters have defaults.
 */
using UnityEngine;

public interface IBattlerSprite
{
    void SetSprite(Sprite newSprite);
    Sprite GetLiveSprite();
    Sprite GetDeadSprite();
    /// <summary>
    /// time defaults to 0, the same default that ResetToOriginalColor uses.
    /// </summary>
    void SetColor(Color newColor, float time = 0);
    void ResetToOriginalColor(float time = 0);

    void FlashColor(Color tintColor, Color shineColor, float time);
    void StopFlashColor();
    void PlayAnimation(string animationName, bool loop);
    void SetScale(float sizeFactor, float duration);
    void RevertScale(float duration);
    /// <summary>
    /// FlipSprite defaults both axes to true, whereas SetSpriteFlip defaults both to false.
    /// </summary>
    void FlipSprite(bool flipX = true, bool flipY = true);
    void SetSpriteFlip(bool flipX = false, bool flipY = false);
    void RotateSpriteZ(float targetRotation, float duration);
    void ResetRotation(float time);
    void FreeRotateSprite(Vector3 rotationAngles, float duration);
    void StartSway(float newSwayPower = 0.2f);
    void StopSway();
    /// <summary>
    /// MoveToPosition and MoveInDirection default to speed 2, MoveToHome to 5, while the OverTime
    /// variants take a duration defaulting to 1.
    /// </summary>
    void MoveToPosition(Vector3 targetPosition, float speed = 2f);
    void MoveToPositionOverTime(Vector3 targetPosition, float duration = 1f);
    void MoveInDirection(Vector3 direction, float speed = 2f);
    void MoveToHome(float speed = 5f);
    Vector3 GetHomePosition();
    void PlayShake(float power, float length, bool overrideShake = false);
    void StopShake();
    void MoveToPositionOverTimeWithCurve(Vector3 newPosition, Vector3 midpoint, float duration = 1f);
    Vector3 GetSpritePosition();
    SpriteRenderer GetSpriteRenderer();
    SpriteAnimator GetSpriteAnimator();
    Color GetSpriteColor();
    Transform GetSpriteTransform();
}
