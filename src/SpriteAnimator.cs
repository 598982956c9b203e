using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays named frame animations on a sprite renderer. A looping animation wraps; one that does not
/// stays on its last frame and has then finished.
/// </summary>
public class SpriteAnimator : MonoBehaviour
{
    [System.Serializable]
    public class SpriteAnimation
    {
        public string name;
        public List<Sprite> frames;
        public float framesPerSecond;
    }

    public SpriteRenderer spriteRenderer;
    public List<SpriteAnimation> animations;

    private SpriteAnimation current;
    private bool loop;
    private bool finished;
    private int frame;
    private float frameTimer;

    /// <summary>
    /// A name with no animation changes nothing.
    /// </summary>
    public void Play(string animationName, bool newLoop = true, int startFrame = 0)
    {
        SpriteAnimation animation = GetAnimationByName(animationName);
        if (animation == null)
        {
            return;
        }

        current = animation;
        loop = newLoop;
        finished = false;
        frame = startFrame;
        frameTimer = 0f;
        ShowFrame();
    }

    /// <summary>
    /// The animation of that name, or null when none has it.
    /// </summary>
    private SpriteAnimation GetAnimationByName(string animationName)
    {
        foreach (SpriteAnimation animation in animations)
        {
            if (animation.name == animationName)
            {
                return animation;
            }
        }

        return null;
    }

    public bool IsPlaying(string animationName)
    {
        return current != null && current.name == animationName && !finished;
    }

    private void Update()
    {
        if (current == null || finished)
        {
            return;
        }

        // One frame lasts 1 / framesPerSecond seconds; a long step can pass several frames.
        frameTimer += Time.deltaTime;
        while (!finished && frameTimer >= 1f / current.framesPerSecond)
        {
            frameTimer -= 1f / current.framesPerSecond;
            frame++;
            if (frame >= current.frames.Count)
            {
                if (loop)
                {
                    frame = 0;
                }
                else
                {
                    frame = current.frames.Count - 1;
                    finished = true;
                }
            }
        }
        ShowFrame();
    }

    private void ShowFrame()
    {
        spriteRenderer.sprite = current.frames[frame];
    }
}
