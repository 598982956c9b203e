/*
 * Battler death: Die takes a world position, DieSilently takes none, and IsAlive returns a bool.
 */
using UnityEngine;

public interface IBattlerDeath
{
    void Die(Vector3 position);
    void DieSilently();
    bool IsAlive();
}
