using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game afresh and plays it as its host does.</summary>
public static class Play
{
    public static void Start(string scene)
    {
        Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    /// <summary>An empty world with no services, a 16:9 screen and a fixed random seed.</summary>
    public static void Reset()
    {
        Host.Reset();
        foreach (var service in typeof(ServiceLocator).GetProperties())
        {
            service.SetValue(null, null);
        }
        Screen.width = 1920;
        Screen.height = 1080;
        UnityEngine.Random.InitState(1);
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    public static void Wait(float seconds) => Host.Step((int)(seconds * 60f) + 1);

    public static void Press(params KeyCode[] keys) => Hold(1, keys);

    public static void Hold(int frames, params KeyCode[] keys)
    {
        Host.SetKeys(keys);
        Host.Step(frames);
        Host.SetKeys();
    }

    public static T Find<T>(string name = null) => All<T>(name).FirstOrDefault();

    public static List<T> All<T>(string name = null)
    {
        return Host.Objects.Where(o => name == null || o.name == name).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
    }

    public static List<Battler> Heroes() => All<Battler>().Where(b => b.battlerType == BattlerType.Hero && b.death.IsAlive()).ToList();

    public static Battler Enemy(string name) => Find<Battler>(name);

    /// <summary>Forest1 with the test preloader's party (Barbarian 9, Wizard 6, Rogue 5), its enemies gone.</summary>
    public static void EmptyForest()
    {
        Start("TestPreloader");
        Wait(2f);
        ClearEnemies();
    }

    public static void ClearEnemies()
    {
        foreach (Battler enemy in All<Battler>().Where(b => b.battlerType == BattlerType.Enemy))
        {
            Object.Destroy(enemy.gameObject);
        }
        Host.Step();
    }

    /// <summary>Waits for the scroll to end, then runs right until the win zone starts the change to Forest2.</summary>
    public static void RunToWinZone()
    {
        Wait(20f);
        for (int i = 0; i < 600 && !ServiceLocator.Scene.IsSceneLoading(); i++)
        {
            Hold(1, KeyCode.RightArrow);
        }
    }

    /// <summary>From the preloader through the title, once its fade-in is over, to a class select that takes input.</summary>
    public static void ToClassSelect()
    {
        Start("Preloader");
        Wait(2.2f);
        Press(KeyCode.Return);
        Wait(1.6f);
    }
}
