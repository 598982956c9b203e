/// <summary>
/// Contract for getting or replacing the player's status data, either whole, from three battlers or
/// from three hero classes plus money, and for reading hero status by rank and changing money.
/// </summary>
public interface IStatusService
{
    void SetPlayerStatus(PlayerStatusData newPlayerStatus);
    PlayerStatusData GetPlayerStatus();
    void SetPlayerStatusManually(
        Battler hero1,
        Battler hero2,
        Battler hero3,
        int money);
    void SetPlayerStatusManuallyByClass(
        HeroClass class1,
        HeroClass class2,
        HeroClass class3,
        int money);
    HeroStatusData GetHeroStatusByRank(HeroRank rankToGet);


    void SetMoney(int money);
    int GetMoney(int money);
    int AddMoney(int change);
}
