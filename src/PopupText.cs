/*
 * Floating text that drifts toward a target transform while a countdown runs. Create or
 * RefreshPopup set the text, color and size, read it onto the SuperTextMesh and restart the Active
 * countdown. When that countdown ends the text is unread, and with destroyOnComplete a Dying
 * countdown of unreadLifetime keeps it drifting until the object is destroyed; without it the
 * popup sits Idle and stops moving.
 */
using UnityEngine;

public class PopupText : MonoBehaviour
{
    public enum State
    {
        Idle = 1,
        Active,
        Dying
    }

    public SuperTextMesh text;
    public bool destroyOnComplete = true;
    public float unreadLifetime = 1.0f;

    /// <summary>
    /// Starts Active, so Create must run before the first Update, since the Active tick reads
    /// target.
    /// </summary>
    private State state = State.Active;
    private string textString;
    private Transform target;
    private float speed;
    private float timer;

    public void Update()
    {
        switch (state)
        {
            case State.Active:
                ActiveTick();
                break;
            case State.Dying:
                DyingTick();
                break;
            default:
                break;
        }
    }

    private void ActiveTick()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);

        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Unread();
        }
    }

    private void DyingTick()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);

        timer -= Time.deltaTime;
        if(timer <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    public void Create(string newText, Transform newTarget, Color newColor, float newLifetime = 1.0f, float newSize = 1.0f, float newSpeed = 4.0f, string prefix = "")
    {
        text.color = newColor;
        text.text = prefix + newText;
        text.size = newSize;
        text.Read();

        timer = newLifetime;
        speed = newSpeed;
        target = newTarget;

        state = State.Active;
    }

    /// <summary>
    /// Unlike Create, keeps the current target and speed, and can bring an Idle or Dying popup back
    /// to Active with a fresh countdown.
    /// </summary>
    public void RefreshPopup(string newText, float refreshLifetime, Color newColor, string prefix = "", float newSize = 1.0f)
    {
        text.text = prefix + newText;
        text.color = newColor;
        text.size = newSize;
        text.Read();
        state = State.Active;

        timer = refreshLifetime;
    }

    public string GetCurrentText()
    {
        return text.text;
    }

    private void Unread()
    {
        state = State.Idle;
        text.UnRead();

        if (destroyOnComplete)
        {
            StartDying();
        }
    }

    private void StartDying()
    {
        state = State.Dying;
        timer = unreadLifetime;
    }
}
