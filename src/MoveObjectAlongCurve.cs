/*
 * Moves moveObject through a chain of curves, each a quadratic Bezier through start, mid and end
 * transforms, or a straight line when mid is missing. A play call waits the first curve's
 * startDelay, then Update advances a normalized timer by deltaTime divided by duration; at 1 the
 * next curve begins at once or after its own startDelay, and after the last curve the state
 * returns to Idle. Positions are read from the transforms every frame, so moving them during play
 * reshapes the path.
 */
using UnityEngine;

public class MoveObjectAlongCurve : MonoBehaviour
{
    private enum AnimationState
    {
        Idle,
        Active,
        Pause
    }

    [System.Serializable]
    public class BezierCurve
    {
        public float startDelay;
        public float duration;
        public Transform start;
        public Transform mid;
        public Transform end;
        [HideInInspector]
        public bool skipMidpoint;

        public void Initialize()
        {
            if (mid == null)
            {
                // Straight-line mode is decided once here and never reset, so a mid assigned later
                // is ignored.
                skipMidpoint = true;
            }
        }
    }

    public GameObject moveObject;
    public bool playOnStart;
    public BezierCurve[] curves;
    private float timer = 0.0f;
    private int curveIndex = 0;
    private AnimationState state;

    protected virtual void Awake()
    {

    }

    void Start()
    {
        if (playOnStart)
        {
            // Only the first curve's delay applies before playing; the other delays are waited
            // between curves.
            Invoke("PlayAnimation", curves[0].startDelay);
        }
        InitializeAllCurves();
    }

    // Update is called once per frame
    private void Update()
    {
        if(state == AnimationState.Active)
        {
            UpdateMove();
        }
    }

    private void InitializeAllCurves()
    {
        foreach(BezierCurve b in curves)
        {
            b.Initialize();
        }
    }

    public void PlayWithStartAndEndPosition(Vector3 startPos, Vector3 endPos)
    {
        // Moves the shared transforms themselves, so the new start and end stay for later plays.
        curves[0].start.position = startPos;
        curves[curves.Length - 1].end.position = endPos;
        Invoke("PlayAnimation", curves[0].startDelay);
    }

    public void Play()
    {
        Invoke("PlayAnimation", curves[0].startDelay);
    }

    public void PlayWithStartPosition(Vector3 startPos)
    {
        curves[0].start.position = startPos;
        Invoke("PlayAnimation", curves[0].startDelay);
    }

    private void PlayAnimation()
    {
        state = AnimationState.Active;
        curveIndex = 0;
        timer = 0;
        moveObject.transform.position = curves[0].start.position;
    }

    private void UpdateMove()
    {
        if (timer < 1)
        {
            // Example: with a duration of 2 at 60 fps each frame adds about 0.0083, reaching 1
            // after about 120 frames; a final step past 1 lands on the end point because
            // Vector3.Lerp clamps t.
            timer += Time.deltaTime * (1 / curves[curveIndex].duration);

            if (!curves[curveIndex].skipMidpoint)
            {
                // Blending the two segment points by the same t gives the quadratic Bezier point
                // for t.
                Vector3 lerpOne = Vector3.Lerp(curves[curveIndex].start.position, curves[curveIndex].mid.position, timer);
                Vector3 lerpTwo = Vector3.Lerp(curves[curveIndex].mid.position, curves[curveIndex].end.position, timer);
                moveObject.transform.position = Vector3.Lerp(lerpOne, lerpTwo, timer);
            }
            else
            {
                moveObject.transform.position = Vector3.Lerp(curves[curveIndex].start.position, curves[curveIndex].end.position, timer);
            }
        }

        if (timer >= 1)
        {
            if(curveIndex + 1 < curves.Length)
            {
                // Pause stops Update from re-entering this branch and queuing more invokes while
                // the delay runs.
                if(curves[curveIndex + 1].startDelay > 0)
                {
                    Invoke("StartNextCurve", curves[curveIndex + 1].startDelay);
                    state = AnimationState.Pause;
                }
                else
                {
                    StartNextCurve();
                }
            }
            else
            {
                state = AnimationState.Idle;
            }
        }
    }

    void StartNextCurve()
    {
        state = AnimationState.Active;
        curveIndex++;
        timer = 0;
    }
}
