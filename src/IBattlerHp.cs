/// <summary>
/// Battler hit points: damage and healing return a bool, alongside direct setting, current and
/// percent reads, immunity and Die.
/// </summary>
public interface IBattlerHp
{
    bool TakeDamage(int damage);
    bool HealDamage(int restore);
    void SetHp(int newValue);
    int GetCurrentHp();
    float GetHpPercent();
    void SetImmune(bool value);
    void Die();
}
