/*
 * Tracks a hero's hit points with a mercy window and UI reporting. A successful TakeDamage starts
 * mercy when mercyDuration is positive. Mercy plays the hurt sound and particles and blocks
 * further damage until Update counts it down. After each change, UpdateUi syncs the player
 * controller's static display or, for Popup heroes, shows the remaining hp as a popup. Start
 * caches the player controller only for StaticUi, and SyncStaticUi does nothing while it is null.
 */
using UnityEngine;

public class BattlerHpHero : MonoBehaviour, IBattlerHp
{
    public enum UiType
    {
        StaticUi = 1,
        Popup = 2
    }
    /// <summary>
    /// The enum values start at 1; the default display is the static UI.
    /// </summary>
    public UiType uiType = UiType.StaticUi;
    public int maxHp;
    public AudioClip hurtSfx;

    public float mercyDuration;

    public ParticleSystem mercyPFX;

    private int hp;

    private float mercyTimer;
    private bool mercyOn;
    private bool immune = false;

    private PlayerController player;
    private Battler owner;

    public void Awake()
    {
        Register();
    }

    private void Start()
    {
        if (uiType == UiType.StaticUi)
        {
            player = ServiceLocator.Level.GetPlayerController();
            UpdateUi();
        }
    }

    public void Register()
    {
        owner = GetComponent<Battler>();
        owner.hp = this;
    }

    private void Update()
    {
        if (mercyOn)
        {
            MercyUpdate();
        }
    }

    private void StartMercy()
    {
        if(mercyDuration > 0)
        {
            if (hurtSfx != null)
            {
                ServiceLocator.Sound.PlayOneShot(hurtSfx);
            }
            mercyOn = true;
            mercyTimer = mercyDuration;
            // mercyPFX must be assigned whenever mercyDuration is positive.
            mercyPFX.Play();
        }
    }

    private void MercyUpdate()
    {
        mercyTimer -= Time.deltaTime;

        if (mercyTimer <= 0)
        {
            mercyOn = false;
            mercyPFX.Stop();
            mercyPFX.Clear();
        }
    }

    public int GetCurrentHp()
    {
        return hp;
    }

    public float GetHpPercent()
    {
        return (((float)hp / maxHp) * 100f);
    }

    public bool TakeDamage(int damage)
    {
        // Mercy blocks damage only; HealDamage still applies during the window.
        if(damage <= 0 || mercyOn == true || immune == true)
        {
            return false;
        }
        
        hp -= damage;
        if (hp <= 0)
        {
            Die();
        }
        // This runs after Die, so a lethal hit still starts mercy and plays the hurt sound.
        // UpdateUi then sees the death component's updated alive flag.
        StartMercy();
        UpdateUi();

        return true;
    }

    public bool HealDamage(int restore)
    {
        if (restore <= 0 || immune == true)
        {
            return false;
        }

        hp += restore;
        if (hp > maxHp)
        {
            hp = maxHp;
        }
        UpdateUi();
        return true;
    }

    public void SetHp(int newValue)
    {
        hp = newValue;
        if (hp > maxHp)
        {
            hp = maxHp;
        }
        else if (hp <= 0)
        {
            Die();
        }
        // The UI refreshes on every call, including after clamping or death.
        UpdateUi();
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

    private void UpdateUi()
    {
        switch (uiType)
        {
            case UiType.StaticUi:
                SyncStaticUi();
                break;
            case UiType.Popup:
                CreatePopup();
                break;
        }
    }

    private void SyncStaticUi()
    {
        if (player != null && owner != null)
        {
            // The second argument is true when the death component reports the hero as dead.
            player.UpdateUiByBattler(owner, !owner.death.IsAlive());
        }
    }

    private void CreatePopup()
    {
        // No popup appears at zero hp, so a lethal hit shows none.
        if (hp > 0)
        {
            owner.popup.CreateOneShotPopup(hp.ToString());
        }
    }
}
