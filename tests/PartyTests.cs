/*
 * Plays Forest1 with its enemies removed, pressing and holding keys for set frame counts. The
 * tests check party movement and its bounds around the scrolling camera, walls, firing and the end
 * of the scroll. They also check the scene changes after the party dies, reaches the win zone or
 * kills the boss. Positions are compared to a given number of decimal places, since movement comes
 * in per-frame steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartyTests
{
    private static Vector3 Camera => ServiceLocator.Camera.GetCameraByType(CameraType.General).transform.position;

    [Fact]
    public void PartyMovesWithTheKeysInsideTheBoundsAroundTheScrollingCamera()
    {
        Play.EmptyForest();
        Battler leader = Play.Heroes()[0];
        Vector3 start = leader.transform.position;

        Play.Hold(30, KeyCode.DownArrow);
        // 30 frames at 60 per second is half a second, so the leader moves down at 5 units per
        // second.
        Assert.Equal(start.y - 2.5f, leader.transform.position.y, 1);

        Play.Hold(300, KeyCode.RightArrow, KeyCode.UpArrow);
        // The leader stops 7.5 units right of the camera's centre though right is still held,
        // while the left bound below sits 8 units left.
        Assert.Equal(Camera.x + 7.5f, leader.transform.position.x, 1);
        // Holding up as well leaves the second hero at y 4 rather than carrying it further.
        Assert.Equal(4f, Play.Heroes()[1].transform.position.y, 3);

        Play.Hold(240, KeyCode.LeftArrow);
        Assert.Equal(Camera.x - 8f, leader.transform.position.x, 1);
    }

    [Fact]
    public void WallStopsAHeroAndTheLeftBoundPushesItToHopFree()
    {
        Play.EmptyForest();
        Battler leader = Play.Heroes()[0];

        // The wall at x 8, one unit wide, stands in the leader's row as the screen carries it on.
        Play.Wait(8f);
        // After 8 s the leader is held at 7.1, short of the wall, while the second hero, in
        // another row, has gone past x 8.
        Assert.Equal(7.1f, leader.transform.position.x, 2);
        Assert.True(Play.Heroes()[1].transform.position.x > 8f);

        Play.Wait(2f);
        // Two seconds more and the leader stands at y 1 and past the wall, having left its row.
        Assert.Equal(1f, leader.transform.position.y, 3);
        Assert.True(leader.transform.position.x > 8f);
    }

    [Fact]
    public void FireKeySpawnsEachGunsProjectileAndRepeatsWhileHeld()
    {
        Play.EmptyForest();

        Play.Press(KeyCode.Z);
        // The single press spawns all three shots at once.
        Assert.Equal(3, Play.All<Battler>("HeroShot(Clone)").Count);
        Play.Wait(0.1f);
        Play.Press(KeyCode.Space);
        // The Wizard's cycling gun fires its second projectile now.
        Assert.Single(Play.All<Battler>("HeroShotBig(Clone)"));

        AudioSource sound = Play.Find<AudioSource>("Sound");
        // Earlier presses have already played shots, so the count starts from the current total.
        int before = sound.oneShots.Count(s => s.clip.name == "Shot");
        Play.Hold(60, KeyCode.Z);
        // The press, then a repeat every 0.15 s from 0.4 s on: five volleys, two of them guns with a sound.
        Assert.Equal(before + 10, sound.oneShots.Count(s => s.clip.name == "Shot"));
    }

    [Fact]
    public void LastHerosDeathRestartsTheLevelWithThePartyItBeganWith()
    {
        Play.EmptyForest();
        var heroes = Play.Heroes();

        // 50 exceeds each hero's hp (9, 6 and 5), so each of these calls kills its hero.
        heroes[0].hp.TakeDamage(50);
        Play.Wait(0.6f);
        Assert.Equal(2, Play.Heroes().Count);
        // The next hero in line becomes leader where it stood.
        Assert.Equal(heroes[1].transform.position, ServiceLocator.Level.GetPlayerController().GetLeaderPosition());

        heroes[1].hp.TakeDamage(50);
        heroes[2].hp.TakeDamage(50);
        // Killing the last hero starts the reload at once, with no frames stepped.
        Assert.True(ServiceLocator.Scene.IsSceneLoading());
        Play.Wait(1.5f);

        Assert.Equal("Forest1", Play.Scene);
        // The reloaded level restores full hp and all seven enemies, though this run had taken
        // damage and cleared the enemies.
        Assert.Equal(new[] { 9, 6, 5 }, Play.Heroes().ConvertAll(h => h.hp.GetCurrentHp()));
        Assert.Equal(7, Play.All<Battler>().Count(b => b.battlerType == BattlerType.Enemy));
    }

    [Fact]
    public void WinZoneKeepsEachHerosHpForTheNextLevel()
    {
        Play.EmptyForest();
        var heroes = Play.Heroes();
        heroes[0].hp.TakeDamage(3);
        heroes[1].hp.TakeDamage(50);
        Play.RunToWinZone();

        Assert.Equal("", ServiceLocator.Music.GetCurrentTrack());
        // The party is frozen and immune until the next level.
        Vector3 position = heroes[0].transform.position;
        // TakeDamage returns false, so the immune hero took nothing.
        Assert.False(heroes[0].hp.TakeDamage(1));
        Play.Hold(20, KeyCode.RightArrow);
        Assert.Equal(position, heroes[0].transform.position);

        Play.Wait(1.5f);
        Assert.Equal("Forest2", Play.Scene);
        var status = ServiceLocator.Status.GetPlayerStatus();
        // The Barbarian keeps 9 − 3 = 6. The dead Wizard is dropped and the Rogue moves up to the
        // second slot with its 5.
        Assert.Equal((HeroClass.Barbarian, 6), (status.hero1.heroClass, status.hero1.hp));
        Assert.Equal((HeroClass.Rogue, 5), (status.hero2.heroClass, status.hero2.hp));
        Assert.Equal(HeroClass.None, status.hero3.heroClass);
        Assert.Equal(new[] { 6, 5 }, Play.Heroes().ConvertAll(h => h.hp.GetCurrentHp()));
    }

    [Fact]
    public void ScrollEndsAfterTheLevelsDistance()
    {
        Play.EmptyForest();

        Play.Wait(17f);
        // After 17 s the camera is still short of 30, and by 20 s it reaches 30 and stays there.
        Assert.InRange(Camera.x, 25f, 29.5f);
        Play.Wait(3f);
        Assert.Equal(30f, Camera.x, 1);
        Play.Wait(1f);
        Assert.Equal(30f, Camera.x, 1);
    }

    [Fact]
    public void BossDeathLoadsTheNamedSceneWithoutTheParty()
    {
        Play.EmptyForest();
        Play.RunToWinZone();
        Play.Wait(1.6f);
        Battler boss = Play.Enemy("Boss");

        boss.hp.TakeDamage(20);
        Play.Wait(0.4f);
        // A second call on the dead boss, as when its AI's lifetime ends, starts no second load.
        boss.death.DieSilently();
        Play.Wait(0.5f);
        // 0.9 s after the damage the game is still in Forest2. The Victory scene comes within 0.7
        // s more with no heroes spawned, and the Title follows about 4 s later.
        Assert.Equal("Forest2", Play.Scene);
        Play.Wait(0.7f);

        Assert.Equal("Victory", Play.Scene);
        Assert.Empty(Play.Heroes());
        Play.Wait(4f);
        Assert.Equal("Title", Play.Scene);
    }
}
