/*
 * Holds a battler's name, type, hero class and running lifetime, and exposes slots for its hp,
 * gun, movement, sprite, death, popup and AI parts, which other components fill by assigning
 * themselves (the AI scripts set ai in their Awake).
 */
using UnityEngine;

public class Battler : MonoBehaviour
{
    public string battlerName;
    public BattlerType battlerType;
    public HeroClass heroClass;

    /// <summary>
    /// Seconds since this component began updating, summed from frame deltas; nothing here resets
    /// it.
    /// </summary>
    private float lifetime;

    public IBattlerHp hp { get; set; }
    public IBattlerGun gun { get; set; }
    public IBattlerMovement movement { get; set; }
    public IBattlerSprite sprite { get; set; }
    public IBattlerDeath death { get; set; }
    public IBattlerPopupText popup { get; set; }
    public IBattlerAi ai { get; set; }

    void Awake()
    {
        
    }

    void Update()
    {
        lifetime += Time.deltaTime;
    }

    public HeroClass GetHeroClass()
    {
        return heroClass;
    }

    public void SetName(string name)
    {
        battlerName = name;
    }

    public string GetName()
    {
        return battlerName;
    }

    public BattlerType GetBattlerType()
    {
        return battlerType;
    }

    public float GetLifetime()
    {
        return lifetime;
    }
}
