/*
 * Checks combat in play. Each test starts the test preloader and waits two seconds of game time,
 * or builds an empty forest, then drives battlers by hand: it moves shots and bodies, deals damage
 * and heals, and kills enemies. It then asserts on hit points, sounds, health bars, popups and
 * scene loads. Destroyed objects are checked with == null only after one more frame step, because
 * removal waits for that frame's destroy pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// Counts the one-shots on the "Sound" AudioSource whose clip carries this name, so each call
    /// counts every play of that clip so far, not just the latest.
    /// </summary>
    private static int Played(string clip) => Play.Find<AudioSource>("Sound").oneShots.Count(s => s.clip.name == clip);

    [Fact]
    public void ProjectilesAndBodiesHitWhatTheirLayersSay()
    {
        Play.Start("TestPreloader");
        Play.Wait(2f);
        Battler leader = Play.Heroes()[0];
        Battler zone = Play.Enemy("DangerZone");
        Play.Press(KeyCode.Z);
        Host.Step();
        // Pressing Z and stepping one frame is what fires the heroes' shots, which are then found
        // by their clone names.
        var shots = Play.All<Battler>("HeroShot(Clone)");

        // A hero's shot dies on a wall without passing it, and on an enemy after hurting it.
        Battler middle = shots.Single(s => s.transform.position.y == 0f);
        // Sent toward x 9, the middle shot must stop short of 7.5, so something at that height
        // blocks it first.
        middle.movement.MoveToPosition(new Vector2(9, 0));
        Assert.True(middle.transform.position.x < 7.5f);
        Battler low = shots.Single(s => s.transform.position.y < 0f);
        low.movement.MoveToPosition(new Vector2(13, -2));
        // The low shot has to reach the DangerZone on its way to (13, -2), and that hit leaves the
        // zone at 3 hp.
        Assert.Equal(3, zone.hp.GetCurrentHp());
        Host.Step();
        // Both shots are still there until the next frame's destroy pass, after which Unity's
        // overloaded == makes them compare equal to null.
        Assert.True(middle == null && low == null);

        // An enemy body hurts a hero and dies; a flyer passes through walls.
        Battler charger = Play.Enemy("Charger");
        charger.movement.WarpToPosition(leader.transform.position + Vector3.right * 2);
        charger.movement.MoveToPosition(leader.transform.position);
        // Moving the charger onto the leader is enough to cost the leader hit points, leaving 8.
        Assert.Equal(8, leader.hp.GetCurrentHp());
        Battler flyer = Play.Enemy("Flyer");
        flyer.movement.WarpToPosition(new Vector2(6, 0));
        flyer.movement.MoveToPosition(new Vector2(10, 0));
        // The flyer lands exactly on x 10, crossing the stretch where the middle shot was stopped.
        Assert.Equal(new Vector3(10, 0), flyer.transform.position);
        Host.Step();
        // Like the shots, the charger dies from its own hit, seen once a frame has run.
        Assert.True(charger == null);
    }

    [Fact]
    public void ShotsGoOnceTheyLeaveTheScreenButNotBeforeTheyWereSeen()
    {
        Play.Start("TestPreloader");
        Play.Wait(2f);
        Play.Enemy("Walker").gun.Fire();
        // The hero shots that leave the screen must be gone two seconds later, while the walker's
        // single shot, which a camera has not yet seen, must survive.
        Play.Hold(1, KeyCode.Z, KeyCode.DownArrow);

        Play.Wait(2f);
        Assert.Empty(Play.All<Battler>("HeroShot(Clone)"));
        Assert.Single(Play.All<Battler>("EnemyShot(Clone)"));
    }

    [Fact]
    public void HeroHpHasMercyBarsAndPopups()
    {
        Play.EmptyForest();
        var heroes = Play.Heroes();
        Battler barbarian = heroes[0];
        ParticleSystem mercy = barbarian.GetComponent<BattlerHpHero>().mercyPFX;
        Transform frontBar = Play.Find<Transform>("Front");
        // A chunked bar whose parent sits off z 0 keeps its sprites' own depth as they resize.
        Transform chunkedBar = Play.Find<Transform>("HpBarChunked");
        chunkedBar.position = new Vector3(chunkedBar.position.x, chunkedBar.position.y, -1);

        // The first hit is taken (true), starts the mercy particles and plays "Hurt" once.
        Assert.True(barbarian.hp.TakeDamage(3));
        Assert.True(mercy.isPlaying);
        Assert.Equal(1, Played("Hurt"));
        // A second hit during mercy is refused and plays no sound.
        Assert.False(barbarian.hp.TakeDamage(1));
        // 3f * 6 / 16 = 1.125, which is six sixteenths of a bar 3 wide.
        Assert.Equal(3f * 6 / 16, frontBar.localScale.x, 3);
        Play.Wait(1.1f);
        // After 1.1 seconds the mercy has ended and its particles have stopped, so the next hit
        // counts again.
        Assert.False(mercy.isPlaying);
        Assert.Equal(0f, Play.Find<Transform>("Back").localPosition.z);
        Assert.True(barbarian.hp.TakeDamage(1));
        Assert.True(barbarian.hp.HealDamage(20));
        // A heal of 20 stops at 16, so hit points never pass that cap.
        Assert.Equal(16, barbarian.hp.GetCurrentHp());

        // The Wizard's simple bar, 3 wide, shrinks to its hp percent.
        GameObject wizardBar = ServiceLocator.Level.GetPlayerController().hpBars[1];
        heroes[1].hp.TakeDamage(3);

        Battler rogue = heroes[2];
        rogue.hp.TakeDamage(2);
        SuperTextMesh popup = Play.Find<SuperTextMesh>("PopupText(Clone)");
        Assert.True(popup.shown && popup.text == "3");
        Play.Wait(0.7f);
        Assert.False(popup.shown);
        Play.Wait(0.3f);
        // The popup hides by 0.7 seconds and is destroyed by 1.0 second.
        Assert.True(popup == null);
        rogue.hp.SetHp(99);
        // SetHp also spawns a popup, and it is the only one left once the first has gone.
        Assert.Equal("8", Play.All<SuperTextMesh>("PopupText(Clone)").Single().text);

        // 1.5 out of 3 means the Wizard stands at 50 percent after its 3 damage.
        Assert.Equal(1.5f, wizardBar.transform.localScale.x, 3);
        // Past the Wizard's mercy, a killing hit hides its bar.
        Play.Wait(0.1f);
        heroes[1].hp.TakeDamage(50);
        Assert.False(wizardBar.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void EnemyHpAndDeathFollowTheirRules()
    {
        Play.Start("TestPreloader");
        Play.Wait(2f);
        Battler walker = Play.Enemy("Walker");
        IBattlerHp hp = walker.hp;

        // A zero-damage hit reports false.
        Assert.False(hp.TakeDamage(0));
        hp.SetImmune(true);
        // While immune, both damage and healing report false.
        Assert.False(hp.TakeDamage(1) || hp.HealDamage(1));
        hp.SetImmune(false);
        hp.TakeDamage(3);
        hp.HealDamage(10);
        hp.SetHp(99);
        // SetHp(99) clamps to full, so the percent reads exactly 100.
        Assert.Equal(100f, hp.GetHpPercent());

        hp.TakeDamage(4);
        walker.death.Die(Vector3.zero);
        // Die plays "EnemyDeath" once, and the walker is gone after the next frame.
        Assert.Equal(1, Played("EnemyDeath"));
        Host.Step();
        Assert.True(walker == null);
    }

    [Fact]
    public void BossWithALevelToLoadLoadsItThroughTheLevelService()
    {
        Play.EmptyForest();
        Play.RunToWinZone();
        Play.Wait(1.6f);
        Battler boss = Play.Enemy("Boss");
        // The level to load must be set before the killing blow.
        boss.GetComponent<BattlerDeathEnemyLoadLevel>().nextLevel = LevelName.Forest1;

        boss.hp.TakeDamage(20);
        Play.Wait(2f);

        Assert.Equal("Forest1", Play.Scene);
        // After the boss dies and two seconds pass, Forest1 is the scene and all three heroes
        // carry over into it.
        Assert.Equal(3, Play.Heroes().Count);
    }
}
