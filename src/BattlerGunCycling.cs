/*
 * Cycles through a list of projectile prefabs. Each Fire spawns the prefab at nextShotIndex, at
 * the owner's position plus spawnOffset, then advances the index and wraps to 0 after the last.
 * With three prefabs, shots go 0, 1, 2, 0 and so on.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlerGunCycling : MonoBehaviour, IBattlerGun
{
    public Vector3 spawnOffset = Vector3.zero;
    public List<GameObject> projectiles;

    private Battler owner;

    private int nextShotIndex;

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
        Instantiate(projectiles[nextShotIndex], owner.transform.position + spawnOffset, Quaternion.identity);
        nextShotIndex++;
        if (nextShotIndex >= projectiles.Count)
        {
            nextShotIndex = 0;
        }
    }
}
