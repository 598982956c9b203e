/*
 * Drives the game through boot, scene changes, class select and a level by stepping frames and
 * pressing keys, then checks the scene, services, camera and party it reaches. Each test starts a
 * scene through Play and waits in seconds of game time, so its assertions depend on the timing of
 * the preloader, fades and loads. LevelStart steps until a named level is active and samples the
 * general camera and the leader there, which lets the third test compare a first game with a
 * second one. The last test feeds the example's input file to Program.Main and reads the state it
 * prints.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void PreloaderBringsUpTheServicesAndThePlayerThenTheTitle()
    {
        Play.Start("Preloader");
        Play.Wait(1.6f);

        Assert.Equal("Title", Play.Scene);
        Assert.NotNull(ServiceLocator.Scene);
        Assert.NotNull(ServiceLocator.Coordinate);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Services"));
        Assert.Same(ServiceLocator.Level.GetPlayerController().gameObject, GameObject.FindGameObjectWithTag("Player"));
        Assert.Equal("TitleTheme", ServiceLocator.Music.GetCurrentTrack());
    }

    [Fact]
    public void LevelStartedDirectlyGoesBackToThePreloader()
    {
        Play.Start("Forest1");
        // A tenth of a second is already enough for the directly started level to hand over to the
        // preloader.
        Play.Wait(0.1f);

        Assert.Equal("Preloader", Play.Scene);
    }

    [Fact]
    public void TestPreloaderStartsForest1WithItsPresetPartyAndASecondGameStartsItTheSame()
    {
        Play.Start("TestPreloader");
        (Vector3 camera, Vector3 leader) first = LevelStart();

        Assert.Equal(0f, first.camera.x, 1);
        Assert.Equal(-10f, first.camera.z);
        // The third argument is a precision of one decimal place, so -6.04 passes and -6.1 fails.
        Assert.Equal(-6f, first.leader.x, 1);
        var heroes = Play.Heroes();
        Assert.Equal(new[] { HeroClass.Barbarian, HeroClass.Wizard, HeroClass.Rogue }, heroes.ConvertAll(h => h.heroClass));
        Assert.Equal(new[] { 9, 6, 5 }, heroes.ConvertAll(h => h.hp.GetCurrentHp()));
        // Rank two stands two above the leader, rank three two below.
        Assert.Equal(heroes[0].transform.position + Vector3.up * 2, heroes[1].transform.position);
        Assert.Equal(heroes[0].transform.position + Vector3.down * 2, heroes[2].transform.position);

        // Forest2 starts its camera at its own start, not where Forest1 ended; through its boss and
        // Victory back to the title, then a new party into Forest1.
        Play.ClearEnemies();
        Play.RunToWinZone();
        Assert.Equal(0f, LevelStart("Forest2").camera.x, 1);
        Play.Wait(1f);
        Play.Enemy("Boss").hp.TakeDamage(20);
        Play.Wait(6f);
        Assert.Equal("Title", Play.Scene);
        Play.Press(KeyCode.Return);
        Play.Wait(1.6f);
        for (int i = 0; i < 4; i++)
        {
            Play.Press(KeyCode.Return);
        }

        // Tuple equality compares both vectors, so the second party must start exactly where the
        // first one did, on the same frame of the level.
        Assert.Equal(first, LevelStart());
    }

    /// <summary>The general camera and the leader on the first frame of the level.</summary>
    private static (Vector3 camera, Vector3 leader) LevelStart(string level = "Forest1")
    {
        // This waits up to 600 frames, 10 s at 1/60 s a frame, for the level to become the active
        // scene. If it never does, the loop ends and the later assertions fail instead.
        for (int i = 0; i < 600 && Play.Scene != level; i++)
        {
            Host.Step();
        }
        // One more step runs the level's first frame before the camera and the leader are read.
        Host.Step();
        return (ServiceLocator.Camera.GetCameraByType(CameraType.General).transform.position, Play.Heroes()[0].transform.position);
    }

    [Fact]
    public void SceneChangeFadesOutLoadsPausesAndFadesIn()
    {
        Play.Start("Preloader");
        Play.Wait(1.2f);
        SpriteRenderer fade = Play.Find<SpriteRenderer>("Fade");
        Assert.Equal("Title", Play.Scene);
        Assert.True(ServiceLocator.Scene.IsSceneLoading());

        // Pressed while the title still fades in, the load to class select takes over.
        Play.Press(KeyCode.Return);
        Play.Wait(0.3f);
        Assert.True(ServiceLocator.Scene.IsSceneLoading());
        Assert.Equal("Title", Play.Scene);

        Play.Wait(0.4f);
        Assert.Equal("ClassSelect", Play.Scene);
        Assert.Equal(Color.black, fade.color);
        Assert.True(ServiceLocator.Scene.IsSceneLoading());

        Play.Wait(0.9f);
        Assert.False(ServiceLocator.Scene.IsSceneLoading());
        Assert.Equal("ClassSelect", Play.Scene);
        Assert.Equal(Color.clear, fade.color);

        // A two-second fade is half way at one second.
        ServiceLocator.Transition.StartTransition(TransitionType.FadeOut, 2f);
        Play.Wait(1f);
        Assert.InRange(fade.color.a, 0.4f, 0.6f);
        Play.Wait(1f);
        Assert.Equal(Color.black, fade.color);
    }

    [Fact]
    public void ClassSelectPicksThreeCancelsAndStartsTheLevelWithTheParty()
    {
        // The README's example: three Fighters picked and cancelled, then the Fighter, the Barbarian
        // and the Wizard started.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Play.Reset();
        try
        {
            // The path is relative to the test run's working directory, four levels up.
            Console.SetIn(new StreamReader("../../../../example/intro.txt"));
            Console.SetOut(output);
            Program.Main(new string[0]);
        }
        finally
        {
            Console.SetOut(console);
            // Console input becomes an empty stream rather than the file's reader, so any later
            // Console.ReadLine gets null at once.
            Console.SetIn(new StreamReader(Stream.Null));
        }

        // Program prints one state line for each input line, so the last line, taken with [^1], is
        // the state after the whole script.
        string last = output.ToString().Trim().Split('\n')[^1];
        Assert.Contains("scene=Forest1", last);
        // The leader comes first, a Fighter with 12 hp.
        Assert.Contains("heroes=[Fighter:12@", last);
        var status = ServiceLocator.Status.GetPlayerStatus();
        Assert.Equal(new[] { HeroClass.Fighter, HeroClass.Barbarian, HeroClass.Wizard }, new[] { status.hero1.heroClass, status.hero2.heroClass, status.hero3.heroClass });
        Assert.Equal(new[] { 12, 16, 6 }, Play.Heroes().ConvertAll(h => h.hp.GetCurrentHp()));
    }
}
