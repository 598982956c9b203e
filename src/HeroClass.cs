/// <summary>
/// Hero classes with explicit values, None at zero, then Fighter to Wizard as one to four.
/// </summary>
public enum HeroClass
{
    None = 0,
    Fighter = 1,
    Barbarian = 2,
    Rogue = 3,
    Wizard = 4
}
