/*
 * Holds the party and money in one PlayerStatusData and registers itself as the status service in
 * Awake. The manual setters overwrite the three hero slots in place, clearing a slot to
 * HeroClass.None with 0 hp when no hero or class is given; LevelService later reads this data
 * through GetPlayerStatus to spawn heroes. Because they write into the existing hero objects,
 * playerStatus and its three heroes must be assigned before those setters run.
 */
using UnityEngine;

public class StatusService : MonoBehaviour, IStatusService
{
    public PlayerStatusData playerStatus;

    private void Awake()
    {
        ConnectToServiceLocator();
    }

    private void ConnectToServiceLocator()
    {
        ServiceLocator.Status = this;
    }

    /// <summary>
    /// Replaces the whole status object by reference, so later changes through this service land on
    /// the passed object.
    /// </summary>
    public void SetPlayerStatus(PlayerStatusData newPlayerStatus)
    {
        playerStatus = newPlayerStatus;
    }

    public void SetPlayerStatusManually(Battler hero1, Battler hero2, Battler hero3, int newMoney)
    {
        if (hero1 != null)
        { 
            // Saves the Battler's class and current hp, so the next level load respawns that hero
            // with the same health.
            playerStatus.hero1.SetHeroData(hero1.GetHeroClass(), hero1.hp.GetCurrentHp());
        }
        else
        {
            playerStatus.hero1.SetHeroData(HeroClass.None, 0);
        }
        if (hero2 != null)
        {
            playerStatus.hero2.SetHeroData(hero2.GetHeroClass(), hero2.hp.GetCurrentHp());
        }
        else
        {
            playerStatus.hero2.SetHeroData(HeroClass.None, 0);
        }
        if (hero3 != null)
        {
            playerStatus.hero3.SetHeroData(hero3.GetHeroClass(), hero3.hp.GetCurrentHp());
        }
        else
        {
            playerStatus.hero3.SetHeroData(HeroClass.None, 0);
        }
        
        playerStatus.money = newMoney;
    }

    public void SetPlayerStatusManuallyByClass(HeroClass hero1, HeroClass hero2, HeroClass hero3, int newMoney)
    {
        if (hero1 != HeroClass.None)
        {
            // A chosen class is given a fixed 99 hp rather than a value read from any Battler.
            playerStatus.hero1.SetHeroData(hero1, 99);
        }
        else
        {
            playerStatus.hero1.SetHeroData(HeroClass.None, 0);
        }
        if (hero2 != HeroClass.None)
        {
            playerStatus.hero2.SetHeroData(hero2, 99);
        }
        else
        {
            playerStatus.hero2.SetHeroData(HeroClass.None, 0);
        }
        if (hero3 != HeroClass.None)
        {
            playerStatus.hero3.SetHeroData(hero3, 99);
        }
        else
        {
            playerStatus.hero3.SetHeroData(HeroClass.None, 0);
        }

        playerStatus.money = newMoney;
    }

    public PlayerStatusData GetPlayerStatus()
    {
        return playerStatus;
    }

    public HeroStatusData GetHeroStatusByRank(HeroRank rankToGet)
    {
        return playerStatus.GetHeroStatusByRank(rankToGet);
    }

    public void SetMoney(int newMoney)
    {
        playerStatus.SetMoney(newMoney);
    }

    public int GetMoney(int money)
    {
        return playerStatus.GetMoney();
    }

    public int AddMoney(int change)
    {
        // Returns the new total; a negative change subtracts.
        int newMoney = playerStatus.GetMoney() + change;
        playerStatus.SetMoney(newMoney);
        return newMoney;
    }
}
