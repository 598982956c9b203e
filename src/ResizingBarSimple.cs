/*
 * Resizing bar that scales its own transform along x, or y when vertical, by a percent of the full
 * size captured in Awake. SetPercent sets a target that Update approaches at animationSpeed
 * percent per second, or reaches in one step when instant is passed or animateInstantly is on; the
 * chunk flag has no effect here. As the bar shrinks its position is shifted by half the lost scale
 * along its axis.
 */
using UnityEngine;

//This object does not work with parent transforms.  This is to keep the transform class functional.  Instead, add a "world object prefab" that is being tracked to the target.
public class ResizingBarSimple : MonoBehaviour, IResizingBar
{
    public bool animateInstantly;
    public bool vertical;
    [HideInInspector]
    public Vector3 localFullSize = Vector3.one;
    [HideInInspector]
    public Vector3 worldFullSize;
    Vector3 worldFullPosition;
    Vector3 localFullPosition;

    public float startPercent = 100;
    public float animationSpeed = 130;
    float currentPercent = 100;
    float targetPercent = 100;
    SpriteRenderer sprite;

    void Awake()
    {
        sprite = this.gameObject.GetComponent<SpriteRenderer>();
        // Only a zero scale is replaced by the current one; either way the transform is set to
        // localFullSize before world size and positions are read.
        if (localFullSize == Vector3.zero)
        {
            localFullSize = transform.localScale;
        }
        transform.localScale = localFullSize;
        worldFullSize = transform.lossyScale;
        worldFullPosition = transform.position;
        localFullPosition = transform.localPosition;

        currentPercent = startPercent;
        targetPercent = startPercent;
        // Passing equal current and goal values makes the call apply that percent directly, so the
        // 9999 speed has no effect on the result.
        SetSizeToPercent(currentPercent, startPercent, 9999);
    }

    void Update()
    {
        if (currentPercent != targetPercent)
        {
            if (animateInstantly)
            {
                // animateInstantly also skips the stepping by passing the target as both values.
                currentPercent = SetSizeToPercent(targetPercent, targetPercent, 9999);
            }
            else
            {
                currentPercent = SetSizeToPercent(currentPercent, targetPercent, animationSpeed);
            }
        }
    }

    //Helper Functions
    float SetSizeToPercent(float curr, float tar, float maxSpeed)
    {
        // Example: at 130 percent per second and 60 fps the step is about 2.17, so shrinking from
        // 100 to 0 takes about 46 frames, with the last step snapping to 0.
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
            transform.localScale = new Vector3(localFullSize.x, localFullSize.y * (curr / 100), localFullSize.z);
            float offset = (localFullSize.y - localFullSize.y * (curr / 100)) * 0.5f;
            transform.localPosition = new Vector3(localFullPosition.x, localFullPosition.y - offset, localFullPosition.z);
        }
        else
        {
            transform.localScale = new Vector3(localFullSize.x * (curr / 100), localFullSize.y, localFullSize.z);
            float offset = (localFullSize.x - localFullSize.x * (curr / 100)) * 0.5f;
            transform.localPosition = new Vector3(localFullPosition.x - offset, localFullPosition.y, localFullPosition.z);
        }

        return curr;
    }

    public void SetPercent(float newPercent, bool instant = false, bool chunk = false)
    {
        if (instant)
        {
            targetPercent = newPercent;
            currentPercent = SetSizeToPercent(targetPercent, targetPercent, 9999);
        }
        else
        {
            targetPercent = newPercent;
        }
    }

    public void SetColor(Color newColor)
    {
        if (sprite != null)
        {
            sprite.color = newColor;
        }
    }

    public Vector3 GetWorldFullPosition()
    {
        return worldFullPosition;
    }

    public void Show()
    {
        sprite.enabled = true;
    }

    public void Hide()
    {
        sprite.enabled = false;
    }

    public bool IsVertical()
    {
        return vertical;
    }
}
