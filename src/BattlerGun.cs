/*
 * Fire spawns one projectile prefab, unrotated, at the owner's position plus spawnOffset and plays
 * the optional shot sound. Awake registers the component as the Battler's gun.
 */
using UnityEngine;

public class BattlerGun : MonoBehaviour, IBattlerGun
{
    public GameObject projectile;
    public AudioClip shotSfx;

    public Vector3 spawnOffset = Vector3.zero;

    private Battler owner;

    public void Awake()
    {
        Register();
    }

    public void Register()
    {
        owner = GetComponent<Battler>();
        owner.gun = this;
    }

    public void Fire()
    {
        Instantiate(projectile, owner.transform.position + spawnOffset, Quaternion.identity);
        if (shotSfx != null)
        {
            ServiceLocator.Sound.PlayOneShot(shotSfx);
        }
    }
}
