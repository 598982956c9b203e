/// <summary>
/// Kinds of battler, with explicit non-consecutive values: None 0, Hero 1, Enemy 11, Interactable
/// 21.
/// </summary>
public enum BattlerType
{
    None = 0,
    Hero = 1,
    Enemy = 11,
    Interactable = 21
}
