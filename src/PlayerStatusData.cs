/// <summary>
/// The party's three places and its money, kept by the status service between scenes.
/// </summary>
[System.Serializable]
public class PlayerStatusData
{
    public HeroStatusData hero1 = new HeroStatusData();
    public HeroStatusData hero2 = new HeroStatusData();
    public HeroStatusData hero3 = new HeroStatusData();
    public int money;

    /// <summary>
    /// Leader is hero1, Position2 hero2 and Position3 hero3; None has no place and gives null.
    /// </summary>
    public HeroStatusData GetHeroStatusByRank(HeroRank rank)
    {
        switch (rank)
        {
            case HeroRank.Leader:
                return hero1;
            case HeroRank.Position2:
                return hero2;
            case HeroRank.Position3:
                return hero3;
        }
        return null;
    }

    public void SetMoney(int newMoney)
    {
        money = newMoney;
    }

    public int GetMoney()
    {
        return money;
    }
}
