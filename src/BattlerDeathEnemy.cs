/*
 * Handles an enemy battler's death. Die plays the optional sound and spawns the optional particle
 * prefab, then DieSilently clears the alive flag and destroys the GameObject. The flag lets each
 * path run its effects only once; later calls do nothing. Awake registers the component as the
 * Battler's death handler.
 */
using UnityEngine;

public class BattlerDeathEnemy : MonoBehaviour, IBattlerDeath
{
    public AudioClip deathSfx;
    public GameObject deathPfx;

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
                // The particles spawn at the battler's transform, not at the deathPos argument.
                Instantiate(deathPfx, transform.position, Quaternion.identity);
            }
            DieSilently();
        }
    }

    public void DieSilently()
    {
        if (alive)
        {
            alive = false;
            Destroy(gameObject);
        }
    }

    public bool IsAlive()
    {
        return alive;
    }
}
