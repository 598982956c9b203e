/*
 * Loads the test preloader's level and steps its host frame by frame to check enemy behaviour. The
 * tests cover when each AI starts moving relative to the camera, which projectiles and sprites
 * appear, how the hiding gunner's collider follows its sprite, and where artillery shells land.
 * Each test starts from a reset world through Play.Start, so no state carries over between tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Read afresh on every use, so each comparison takes the camera's position in that very frame
    /// as it scrolls.
    /// </summary>
    private static Vector3 Camera => ServiceLocator.Camera.GetCameraByType(CameraType.General).transform.position;

    [Fact]
    public void EveryAiWakesWhenTheCameraSeesItThenMovesAndShoots()
    {
        Play.Start("TestPreloader");
        Play.Wait(2f);
        // Immune heroes keep the party alive for the whole 25-second run, so the enemies keep
        // acting on it.
        Play.Heroes().ForEach(h => h.hp.SetImmune(true));
        // Each enemy's starting position is kept so the first frame it leaves that spot can be
        // detected.
        var enemies = Play.All<Battler>().Where(b => b.battlerType == BattlerType.Enemy).ToDictionary(b => b, b => b.transform.position);
        var firstMove = new Dictionary<string, float>();
        var seen = new HashSet<string>();
        SpriteRenderer zone = Play.Enemy("DangerZone").sprite.GetSpriteRenderer();
        // The Walker keeps one point, which it reaches and then stays at.
        Play.Enemy("Walker").GetComponent<BattlerAiMoveBetweenPoints>().moveTargets.RemoveRange(1, 2);

        // 25 × 60 = 1500 steps, which is 25 seconds at the 60 steps per second that Play.Wait also
        // uses.
        for (int frame = 0; frame < 25 * 60; frame++)
        {
            Host.Step();
            foreach (var enemy in enemies.Where(e => e.Key == null || e.Key.transform.position != e.Value))
            {
                // Only the first move counts, so later moves of the same name leave the recorded
                // distance alone.
                if (!firstMove.ContainsKey(enemy.Key.name))
                {
                    // Distance from the camera's centre to the enemy when it first moved.
                    firstMove[enemy.Key.name] = enemy.Value.x - Camera.x;
                }
            }
            // Names are gathered every frame so short-lived projectiles are caught while they
            // exist.
            seen.UnionWith(Play.All<Battler>().Select(b => b.name));
            seen.Add(zone.sprite.name);
        }

        Assert.Equal(new[] { "Bomber", "Charger", "Flyer", "Follower", "Walker" }, firstMove.Keys.OrderBy(n => n));
        // The distance is taken from the start position, so a value from 0 to 9.4 means the enemy
        // began at most 9.4 units right of the camera's centre when it woke.
        Assert.All(firstMove.Values, distance => Assert.InRange(distance, 0f, 9.4f));
        Assert.Contains("EnemyShot(Clone)", seen);
        Assert.Contains("ArtilleryShell(Clone)", seen);
        Assert.Contains("Active_0", seen);
        // Find returns null once no object named Bomber remains.
        Assert.Null(Play.Enemy("Bomber"));
        // The trimmed Walker ends on its one remaining point.
        Assert.Equal(new Vector3(25, 2.5f), Play.Enemy("Walker").transform.position);
    }

    private static void StepUntil(System.Func<bool> condition, float seconds)
    {
        // The condition is checked before each step, so one that is already true costs no frames,
        // and 3 s allows at most 180 steps. The final assert fails the test if the time runs out.
        for (int frame = 0; frame < seconds * 60 && !condition(); frame++)
        {
            Host.Step();
        }
        Assert.True(condition());
    }

    [Fact]
    public void HideAndShootCanBeHitOnlyOutOfHiding()
    {
        Play.Start("TestPreloader");
        Play.Wait(2f);
        Battler gunner = Play.Enemy("Gunner");
        BoxCollider2D collider = gunner.GetComponent<BoxCollider2D>();
        SpriteRenderer sprite = gunner.sprite.GetSpriteRenderer();

        StepUntil(() => sprite.sprite.name.StartsWith("Hide"), 15f);
        // While the sprite shows a Hide frame the collider is off, and it comes back only together
        // with a Shoot frame.
        Assert.False(collider.enabled);
        StepUntil(() => collider.enabled, 3f);
        Assert.StartsWith("Shoot", sprite.sprite.name);
        StepUntil(() => !collider.enabled, 2f);
        Assert.StartsWith("Hide", sprite.sprite.name);
    }

    [Fact]
    public void ArtilleryQueuesItsShotsAroundWhereTheLeaderStoodWhenItFired()
    {
        Play.Start("TestPreloader");
        Play.Wait(2f);
        Battler gunner = Play.Enemy("Gunner");
        Vector3 leader = ServiceLocator.Level.GetPlayerController().GetLeaderPosition();

        gunner.gun.Fire();
        // Firing places the first shell exactly where the leader stands at that moment.
        Assert.Equal(leader, Play.Find<Transform>("ArtilleryShell(Clone)").position);
        // Moving the leader down for 18 frames does not move the aim away from the spot where the
        // leader stood when the gun fired, as checked below.
        Play.Hold(18, KeyCode.DownArrow);
        Assert.Equal(2, Play.All<Transform>("ArtilleryShell(Clone)").Count);
        Play.Wait(0.3f);
        var shells = Play.All<Transform>("ArtilleryShell(Clone)");
        Assert.Equal(3, shells.Count);
        Assert.All(shells, s => Assert.True(Mathf.Abs(s.position.x - leader.x) <= 1f && Mathf.Abs(s.position.y - leader.y) <= 1f));
        // Each shell lasts 0.8 s.
        Play.Wait(0.6f);
        // By now 18 + 19 + 37 = 74 steps have passed since firing. That is past the 48 steps of
        // 0.8 s for both shells that existed after the 18 frames, so only the third remains.
        Assert.Single(Play.All<Transform>("ArtilleryShell(Clone)"));
    }
}
