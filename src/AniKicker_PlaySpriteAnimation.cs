/*
 * Optionally blanks the animator's sprite at start, then after delay seconds plays the named
 * animation from frame 0, looping if set.
 */
using UnityEngine;

public class AniKicker_PlaySpriteAnimation : MonoBehaviour
{
    public SpriteAnimator animator;
    public float delay;
    public string animationName;
    public bool loop;
    public bool hideSpriteOnStart;

    void Start()
    {
        if (hideSpriteOnStart)
        {
            animator.spriteRenderer.sprite = null;
        }
        Invoke("Play", delay);
    }

    void Play()
    {
        animator.Play(animationName, loop, 0);
    }
}
