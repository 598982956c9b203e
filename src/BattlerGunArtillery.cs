/*
 * Aims at the player's leader rather than firing from the owner. Each Fire records the leader's
 * position, spawns a projectile there, and adds numberOfShots - 1 more scattered randomly within
 * shotSpread. With shotDelay at or below zero, the extra shots spawn at once; otherwise QueueShots
 * starts a countdown and Update fires one every shotDelay seconds. Queued shots use the position
 * captured at Fire, so they do not follow the leader. Start must have fetched the player
 * controller before the first Fire.
 */
using UnityEngine;

public class BattlerGunArtillery : MonoBehaviour, IBattlerGun
{
    public GameObject projectile;

    public int numberOfShots;

    public Vector2 shotSpread;

    public float shotDelay;

    public AudioClip shotSfx;

    private PlayerController player;

    private Vector3 leaderPosition;
    private Battler owner;

    private float shotTimer = 0f;
    private float shotsRemaining = 0f;
    public void Awake()
    {
        Register();
    }

    public void Register()
    {
        owner = GetComponent<Battler>();
        owner.gun = this;
    }

    public void Start()
    {
        player = ServiceLocator.Level.GetPlayerController();
    }

    public void Fire()
    {
        leaderPosition = player.GetLeaderPosition();
        Instantiate(projectile, leaderPosition, Quaternion.identity);
        if (shotDelay <= 0)
        {
            if (numberOfShots > 1)
            {
                for (int i = 0; i < numberOfShots - 1; i++)
                {
                    // Each axis is drawn separately; shotSpread (2, 1) offsets x within -2..2 and
                    // y within -1..1.
                    Instantiate(projectile, leaderPosition + new Vector3(UnityEngine.Random.Range(-1.0f * shotSpread.x, shotSpread.x), UnityEngine.Random.Range(-1.0f * shotSpread.y, shotSpread.y), 0.0f), Quaternion.identity);
                }
            }
        }
        else
        {
            QueueShots();
        }
        if (shotSfx != null)
        {
            ServiceLocator.Sound.PlayOneShot(shotSfx);
        }
    }

    private void QueueShots()
    {
        // For example, numberOfShots 4 and shotDelay 0.3 give one shot at once and three more near
        // 0.3, 0.6 and 0.9 seconds, rounded to frames. A new Fire during a queue resets the count
        // and the timer.
        shotsRemaining = numberOfShots - 1;
        shotTimer = shotDelay;
    }

    private void FireQueuedShot()
    {
        Instantiate(projectile, leaderPosition + new Vector3(UnityEngine.Random.Range(-1.0f * shotSpread.x, shotSpread.x), UnityEngine.Random.Range(-1.0f * shotSpread.y, shotSpread.y), 0.0f), Quaternion.identity);
        shotsRemaining--;
        if (shotsRemaining > 0)
        {
            shotTimer = shotDelay;
        }
    }

    private void Update()
    {
        // With numberOfShots 1, shotsRemaining stays 0 and this never fires.
        if (shotsRemaining > 0 && shotTimer > 0)
        {
            shotTimer -= Time.deltaTime;
            if (shotTimer <= 0)
            {
                FireQueuedShot();
            }
        }
    }
}
