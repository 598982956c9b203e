/*
 * Resizing bar built from a front and a back sprite, each scaled by a percent of a full size
 * captured from the front sprite in Awake. SetPercent moves both targets; the front animates
 * toward its target at animationSpeed percent per second or, in chunk mode, jumps there at once.
 * The back follows at the same speed but only once chunkDelay seconds have passed, so a trailing
 * segment shows how much changed. As a sprite shrinks it is shifted by half the lost scale along
 * the bar's axis.
 */
using UnityEngine;

//This object does not work with parent transforms.  This is to keep the transform class functional.  Instead, add a "world object prefab" that is being tracked to the target.
public class ResizingBarChunked : MonoBehaviour, IResizingBar
{
    public float chunkDelay = 0.5f;
    public SpriteRenderer frontBarSprite;
    public SpriteRenderer backBarSprite;
    public bool vertical;
    /// <summary>
    /// Full-size local scale shared by both sprites; only a zero value is replaced in Awake by the
    /// front sprite's current scale.
    /// </summary>
    [HideInInspector]
    public Vector3 localFullSize = Vector3.one;
    [HideInInspector]
    public Vector3 worldFullSize;
    /// <summary>
    /// Taken from the front sprite in Awake and also used to place the back sprite, so both sprites
    /// share one full position.
    /// </summary>
    Vector3 worldFullPosition;
    Vector3 localFullPosition;

    public float startPercent = 100;
    public float animationSpeed = 130;
    /// <summary>
    /// Percents are on a 0 to 100 scale of the full size; each current value trails its target
    /// while animating.
    /// </summary>
    float backCurrentPercent = 100;
    float backTargetPercent = 100;
    float frontCurrentPercent = 100;
    float frontTargetPercent = 100;
    SpriteRenderer sprite;
    float chunkDelayTimer;
    ITimeService timeService;

    void Awake()
    {
        // Whether or not the scale is replaced, the front sprite is set to localFullSize before
        // the world size and positions are read.
        if (localFullSize == Vector3.zero)
        {
            localFullSize = frontBarSprite.transform.localScale;
        }
        frontBarSprite.transform.localScale = localFullSize;
        worldFullSize = frontBarSprite.transform.lossyScale;
        worldFullPosition = frontBarSprite.transform.position;
        localFullPosition = frontBarSprite.transform.localPosition;

        timeService = ServiceLocator.Time;
    }
    
    void Start()
    {
        // Start applies startPercent to both sprites at once, so the bar appears without
        // animating; it relies on Awake having captured the full size.
        frontTargetPercent = startPercent;
        backTargetPercent = startPercent;
        frontCurrentPercent = SetSizeToPercentInstantly(frontBarSprite, startPercent);
        backCurrentPercent = SetSizeToPercentInstantly(backBarSprite, startPercent);
    }

    void Update()
    {
        //chunk
        if(chunkDelayTimer > 0)
        {
            // The back sprite's animation below waits while this timer is still positive.
            chunkDelayTimer -= Time.deltaTime;
        }

        //front animation
        if (frontTargetPercent != frontCurrentPercent)
        {
            frontCurrentPercent = SetSizeToPercent(frontBarSprite, frontCurrentPercent, frontTargetPercent, animationSpeed);
        }

        //back animation
        if (backTargetPercent != backCurrentPercent && chunkDelayTimer <= 0)
        {
            backCurrentPercent = SetSizeToPercent(backBarSprite, backCurrentPercent, backTargetPercent, animationSpeed);
        }
    }

    //Helper Functions
    float SetSizeToPercent(SpriteRenderer sprite, float curr, float tar, float maxSpeed)
    {
        // Steps curr toward tar and snaps when within one step. Example: at 130 percent per second
        // and 0.02 s per frame the step is 2.6, so going from 100 to 50 takes about 20 frames.
        float moveAmount = maxSpeed * Time.deltaTime;
        if (Mathf.Abs(curr - tar) < moveAmount)
        {
            curr = tar;
        }
        else
        {
            if (curr > tar) { moveAmount *= -1; }
            curr += moveAmount;
        }

        if (vertical)
        {
            sprite.transform.localScale = new Vector3(localFullSize.x, localFullSize.y * (curr / 100), localFullSize.z);
            // Example: at 40 percent with a full y scale of 2 the scale becomes 0.8 and the sprite
            // moves down by (2 - 0.8) * 0.5 = 0.6.
            float offset = (localFullSize.y - localFullSize.y * (curr / 100)) * 0.5f;
            sprite.transform.localPosition = new Vector3(localFullPosition.x, localFullPosition.y - offset, localFullPosition.z);
        }
        else
        {
            sprite.transform.localScale = new Vector3(localFullSize.x * (curr / 100), localFullSize.y, localFullSize.z);
            // Example: at 40 percent with a full x scale of 2 the scale becomes 0.8 and the sprite
            // moves left by (2 - 0.8) * 0.5 = 0.6.
            float offset = (localFullSize.x - localFullSize.x * (curr / 100)) * 0.5f;
            sprite.transform.localPosition = new Vector3(localFullPosition.x - offset, localFullPosition.y, localFullPosition.z);
        }
        return curr;
    }

    /// <summary>
    /// Same scaling and offset as SetSizeToPercent, but applied straight at target with no
    /// stepping.
    /// </summary>
    float SetSizeToPercentInstantly(SpriteRenderer sprite, float target)
    {
        if (vertical)
        {
            sprite.transform.localScale = new Vector3(localFullSize.x, localFullSize.y * (target / 100), localFullSize.z);
            float offset = (localFullSize.y - localFullSize.y * (target / 100)) * 0.5f;
            sprite.transform.localPosition = new Vector3(localFullPosition.x, localFullPosition.y - offset, localFullPosition.z);
        }
        else
        {
            sprite.transform.localScale = new Vector3(localFullSize.x * (target / 100), localFullSize.y, localFullSize.z);
            float offset = (localFullSize.x - localFullSize.x * (target / 100)) * 0.5f;
            sprite.transform.localPosition = new Vector3(localFullPosition.x - offset, localFullPosition.y, localFullPosition.z);
        }
        return target;
    }

    public void SetPercent(float newPercent, bool instant = false, bool chunk = false)
    {
        // Without instant or chunk only the targets change and Update animates both sprites; a
        // delay started by an earlier chunk still holds the back sprite until it runs out.
        backTargetPercent = frontTargetPercent = newPercent;
        if (instant)
        {
            frontCurrentPercent = SetSizeToPercentInstantly(frontBarSprite, frontTargetPercent);
            backCurrentPercent = SetSizeToPercentInstantly(backBarSprite, backTargetPercent);
        }
        else if (chunk)
        {
            frontCurrentPercent = SetSizeToPercentInstantly(frontBarSprite, frontTargetPercent);
            // Restarting the delay on each chunk means repeated hits keep the back sprite waiting
            // until chunkDelay passes after the last one.
            chunkDelayTimer = chunkDelay;
        }
    }

    public void SetColor(Color newColor)
    {
        if (frontBarSprite != null)
        {
            frontBarSprite.color = newColor;
        }
    }

    public Vector3 GetWorldFullPosition()
    {
        return worldFullPosition;
    }

    public void Show()
    {
        frontBarSprite.enabled = true;
        backBarSprite.enabled = true;
    }

    public void Hide()
    {
        frontBarSprite.enabled = false;
        backBarSprite.enabled = false;
    }

    public bool IsVertical()
    {
        return vertical;
    }
}
