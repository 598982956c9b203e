/// <summary>
/// One party place kept between scenes: the hero's class and its hp.
/// </summary>
[System.Serializable]
public class HeroStatusData
{
    public HeroClass heroClass;
    public int hp;

    public void SetHeroData(HeroClass newClass, int newHp)
    {
        heroClass = newClass;
        hp = newHp;
    }
}
