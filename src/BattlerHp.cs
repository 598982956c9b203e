/*
 * Tracks an enemy battler's hit points. Start fills hp to maxHp. TakeDamage and HealDamage reject
 * non-positive amounts and any change while immune, and return whether they applied. Reaching zero
 * or below goes through Die, which forwards to the death component only while it still reports
 * alive.
 */
using UnityEngine;

public class BattlerHp : MonoBehaviour, IBattlerHp
{
    public int maxHp;
    private int hp;
    private bool immune = false;

    private Battler owner;

    public void Awake()
    {
        Register();
    }

    private void Start()
    {
        hp = maxHp;

    }

    public void Register()
    {
        owner = GetComponent<Battler>();
        owner.hp = this;
    }

    public void SetSupertextUi(SuperTextMesh newSupertext)
    {
        return; //Enemies don't show hp in this game
    }

    public int GetCurrentHp()
    {
        return hp;
    }

    public float GetHpPercent()
    {
        // For example, hp 3 of maxHp 4 gives 75. A maxHp of 0 makes the float division give
        // infinity or NaN.
        return (((float)hp / maxHp) * 100f);
    }

    public bool TakeDamage(int damage)
    {
        if (damage <= 0 || immune == true)
        {
            return false;
        }
        // hp can briefly go negative here; Die then sets it to 0.
        hp -= damage;
        if(hp <= 0)
        {
            Die();
        }
        return true;
    }

    public bool HealDamage(int restore)
    {
        if(restore <= 0 || immune == true)
        {
            return false;
        }
        hp += restore;
        if(hp > maxHp)
        {
            hp = maxHp;
        }
        return true;
    }

    /// <summary>
    /// Unlike TakeDamage and HealDamage, SetHp ignores immunity. It clamps values above maxHp and
    /// sends zero or below to Die.
    /// </summary>
    public void SetHp(int newValue)
    {
        hp = newValue;
        if (hp > maxHp)
        {
            hp = maxHp;
        }
        else if(hp <= 0)
        {
            Die();
        }
    }

    public void Die()
    {
        if (owner.death.IsAlive())
        {
            hp = 0;
            owner.death.Die(transform.position);
        }
    }

    public void SetImmune(bool value)
    {
        immune = value;
    }
}
