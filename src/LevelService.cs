/*
 * Registers itself as the level service and runs a level in two steps. LoadLevel looks up the
 * level's data, keeps it in preloadedLevelData and asks the scene service to change scene. In the
 * new scene InitializePreloadedLevelDataOnSceneLoad calls InitializePreloadedData, which spawns
 * heroes from the status service's player data and then starts the camera, player movement and
 * scrolling from the kept level data. Because the data lives on this object between the two calls,
 * LoadLevel must come first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelService : MonoBehaviour, ILevelService
{
    public PlayerController player;
    public CameraScroller cameraScroller;
    public ScrollController scroller;

    [Serializable]
    public class LevelData
    {
        public string sceneName;
        public LevelName levelName;
        public Vector3 heroStartingPosition;
        public Vector3 cameraStartingPosition;
        public Vector2 scrollDirection;
        public float scrollDistance;
        public float scrollSpeed;
        public Vector2 playerScreenMax;
        public Vector2 playerScreenMin;
    }

    [Serializable]
    public class HeroClassData
    {
        public string name;
        public HeroClass heroClass;
        public GameObject heroClassPrefab;
    }

    public List<LevelData> levels;
    public List<HeroClassData> heroClasses;

    /// <summary>
    /// Filled by LoadLevel and read after the scene change; null until LoadLevel has run, or when
    /// the lookup finds no entry.
    /// </summary>
    LevelData preloadedLevelData;

    private void Awake()
    {
        ConnectToServiceLocator();
    }

    private void ConnectToServiceLocator()
    {
        ServiceLocator.Level = this;
    }

    public void LoadLevel(LevelName level)
    {
        // Takes the first entry whose levelName matches, so a duplicate level name later in the
        // list is never used.
        preloadedLevelData = GetLevelDataByLevelName(level);
        ServiceLocator.Scene.LoadScene(preloadedLevelData.sceneName, TransitionType.FadeOut, TransitionType.FadeIn, 0.5f, 0.5f, 0.5f);
    }

    public void InitializePreloadedData()
    {
        PlayerStatusData data = ServiceLocator.Status.GetPlayerStatus();
        // Both the player status and an earlier LoadLevel are required; if either is missing
        // nothing is spawned or started.
        if (data == null || preloadedLevelData == null)
        {
            Debug.LogError("ERROR, no preload player data: " + data);
            Debug.LogError("ERROR, no preload level data: " + preloadedLevelData);
            return;
        }

        player.ClearHeroes();
        // A slot is spawned only when its status exists and has a class; the matching
        // HeroClassData prefab is instantiated at a fixed offset (leader at the origin, second 2
        // units up, third 2 units down) and its Battler is given the saved hp.
        if (data.hero1 != null && data.hero1.heroClass != HeroClass.None)
        {
            player.InitializeHero(HeroRank.Leader, Instantiate(GetHeroClassDataByClassName(data.GetHeroStatusByRank(HeroRank.Leader).heroClass).heroClassPrefab, Vector3.zero, Quaternion.identity).GetComponent<Battler>(), data.hero1.hp);
        }
        if (data.hero2 != null && data.hero2.heroClass != HeroClass.None)
        {
            player.InitializeHero(HeroRank.Position2, Instantiate(GetHeroClassDataByClassName(data.GetHeroStatusByRank(HeroRank.Position2).heroClass).heroClassPrefab, Vector3.up * 2, Quaternion.identity).GetComponent<Battler>(), data.hero2.hp);
        }
        if (data.hero3 != null && data.hero3.heroClass != HeroClass.None)
        {
            player.InitializeHero(HeroRank.Position3, Instantiate(GetHeroClassDataByClassName(data.GetHeroStatusByRank(HeroRank.Position3).heroClass).heroClassPrefab, Vector3.down * 2, Quaternion.identity).GetComponent<Battler>(), data.hero3.hp);
        }

        // Camera, movement bounds and scrolling are set up after the heroes exist, and the
        // scroller receives both the player and the camera scroller.
        cameraScroller.MoveToStartPosition(preloadedLevelData.cameraStartingPosition);
        player.InitializeMovement(preloadedLevelData.heroStartingPosition, preloadedLevelData.playerScreenMax, preloadedLevelData.playerScreenMin);
        scroller.StartScroll(player, cameraScroller, preloadedLevelData.scrollDirection, preloadedLevelData.scrollDistance, preloadedLevelData.scrollSpeed);
    }

    public void RestartLevel()
    {
        ServiceLocator.Scene.ReloadScene(TransitionType.FadeOut, TransitionType.FadeIn, 0.5f, 0.5f, 0.5f);
    }

    /// <summary>
    /// Linear search in list order, returning null when no entry has the requested level name.
    /// </summary>
    private LevelData GetLevelDataByLevelName(LevelName level)
    {
        foreach (LevelData data in levels)
        {
            if (data.levelName == level)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the literal "empty" rather than null when no level matches.
    /// </summary>
    private string GetSceneByLevelName(LevelName level)
    {
        foreach (LevelData data in levels)
        {
            if (data.levelName == level)
            {
                return data.sceneName;
            }
        }

        return "empty";
    }

    /// <summary>
    /// First HeroClassData with the requested class, or null when none is listed.
    /// </summary>
    private HeroClassData GetHeroClassDataByClassName(HeroClass newClass)
    {
        foreach (HeroClassData data in heroClasses)
        {
            if (data.heroClass == newClass)
            {
                return data;
            }
        }

        return null;
    }

    public PlayerController GetPlayerController()
    {
        return player;
    }
}
