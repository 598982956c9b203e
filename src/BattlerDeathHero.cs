/*
 * Handles a hero's death. Die plays the optional sound and spawns the optional particles before
 * calling DieSilently. DieSilently plays the death animation, removes the hero from the
 * PlayerController found on it or a parent, sets hp to zero, and destroys the object after
 * disappearDelay so the animation can be seen.
 */
using UnityEngine;

public class BattlerDeathHero : MonoBehaviour, IBattlerDeath
{
    public AudioClip deathSfx;
    public GameObject deathPfx;
    public string deathAnimation;
    public float disappearDelay;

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
        if (alive)
        {
            owner.sprite.PlayAnimation(deathAnimation, true);
            owner.gameObject.GetComponentInParent<PlayerController>().RemoveHeroByBattler(owner);
            alive = false;
            // alive is already false here, so the hp components' Die skips calling back into this
            // handler. BattlerHpHero's SetHp also refreshes its UI, which now reports the hero as
            // dead.
            owner.hp.SetHp(0);
            Destroy(gameObject, disappearDelay);
        }
    }

    public bool IsAlive()
    {
        return alive;
    }
}
