/*
 * Ends the level when this battler dies, instead of destroying it. Die plays the optional effects
 * and calls DieSilently. DieSilently puts the AI to sleep, tells the player controller to prepare
 * for a level change and schedules DieForReal after deathLoadDelay. DieForReal loads a named scene
 * when nextLevel is Manual and manualSceneName is non-empty, clearing the heroes first; otherwise
 * it loads nextLevel through the level service.
 */
using UnityEngine;

public class BattlerDeathEnemyLoadLevel : MonoBehaviour, IBattlerDeath
{
    public float deathLoadDelay;
    public LevelName nextLevel;
    public AudioClip deathSfx;
    public GameObject deathPfx;

    public string manualSceneName;

    private bool alive = true;
    private Battler owner;

    public void Awake()
    {
        Register();
    }

    public void Register()
    {
        owner = GetComponent<Battler>();
        owner.death = this;
    }

    public void Die(Vector3 deathPos)
    {
        if (alive)
        {
            if(deathSfx != null)
            {
                ServiceLocator.Sound.PlayOneShot(deathSfx);
            }
            
            if(deathPfx != null)
            {
                Instantiate(deathPfx, transform.position, Quaternion.identity);
            }
            DieSilently();
        }
    }

    public void DieSilently()
    {
        // This runs before the alive check, so the AI is slept on every call, even after death.
        if (owner.ai != null)
        {
            owner.ai.Sleep();
        }

        if (alive)
        {
            ServiceLocator.Level.GetPlayerController().PrepareForLevelChange();
            alive = false;
            // alive is cleared before the delay, so hits during the wait cannot schedule a second
            // load.
            Invoke("DieForReal", deathLoadDelay);
        }
    }

    private void DieForReal()
    {
        // A Manual level with an empty manualSceneName falls through to LoadLevel with
        // LevelName.Manual.
        if(nextLevel == LevelName.Manual && manualSceneName != "")
        {
            ServiceLocator.Level.GetPlayerController().ClearHeroes();
            ServiceLocator.Scene.LoadScene(manualSceneName, TransitionType.FadeOut, TransitionType.FadeIn, 0.5f, 0.5f, 0.5f);
        }
        else
        {
            ServiceLocator.Level.LoadLevel(nextLevel);
        }
    }

    public bool IsAlive()
    {
        return alive;
    }
}
