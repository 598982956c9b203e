/// <summary>
/// Hero ranks with explicit values: None zero, then Leader, Position2 and Position3 as one to
/// three.
/// </summary>
public enum HeroRank
{
    None = 0,
    Leader = 1,
    Position2 = 2,
    Position3 = 3
}
