// The host's part of the example: the scenes and prefabs that the Unity editor would hold, built
// in code from the game's own components with what their fields would hold in the editor. Art and
// sounds are blank placeholders with names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    /// <summary>
    /// Layer numbers for walls, heroes and enemies. Mask turns them into collision masks, and Wall,
    /// Hero and Enemy put objects on them.
    /// </summary>
    public const int Walls = 8;
    public const int Heroes = 9;
    public const int Enemies = 10;

    /// <summary>
    /// Filled by MakePrefabs and read by key in Hero, Gun and the Forest1 gunner, so a key used
    /// there must be added here first.
    /// </summary>
    private static Dictionary<string, GameObject> prefabs;
    /// <summary>
    /// One prefab per hero class. Preloader copies it into LevelService.heroClasses, so this must
    /// be filled before the Preloader scene is built.
    /// </summary>
    private static Dictionary<HeroClass, GameObject> heroPrefabs;

    /// <summary>Registers every scene by build index and makes the prefabs.</summary>
    public static void Register()
    {
        // The prefabs come first because the scene builders below read prefabs and heroPrefabs
        // when a scene is built.
        MakePrefabs();
        // Preloader is registered first. The BackToPreloader components in the later scenes send
        // the game to index 0.
        Host.RegisterScene("Preloader", () => Preloader(false));
        Host.RegisterScene("Title", Title);
        Host.RegisterScene("ClassSelect", ClassSelect);
        Host.RegisterScene("Forest1", Forest1);
        Host.RegisterScene("Forest2", Forest2);
        Host.RegisterScene("Victory", Victory);
        Host.RegisterScene("TestPreloader", () => Preloader(true));
    }

    /// <summary>One line of state: time, scene, camera, each hero and the living enemies.</summary>
    public static string Describe()
    {
        // Only objects with a Battler whose death component exists and reports alive are counted.
        // Dead heroes and enemies drop out of the line.
        List<Battler> battlers = Host.Objects.Select(o => o.GetComponent<Battler>()).Where(b => b != null && b.death != null && b.death.IsAlive()).ToList();
        // Each hero is shown as class:hp@x,y. The cast to Vector2 drops z, for example
        // Wizard:6@(-6.00, 0.00).
        string heroes = string.Join(" ", battlers.Where(b => b.battlerType == BattlerType.Hero)
            .Select(b => $"{b.heroClass}:{b.hp.GetCurrentHp()}@{(Vector2)b.transform.position}"));
        // ServiceLocator.Camera is null until a CameraService has woken, for instance when the
        // first scene is not a preloader. The line then shows camera=-.
        Camera cam = ServiceLocator.Camera?.GetCameraByType(CameraType.General);
        string camera = cam == null ? "-" : ((Vector2)cam.transform.position).ToString();
        // Enemies are counted, not listed. Projectiles use BattlerType.None, so they appear in
        // neither group.
        return $"t={Time.time:F2} scene={SceneManager.GetActiveScene().name} camera={camera} heroes=[{heroes}] enemies={battlers.Count(b => b.battlerType == BattlerType.Enemy)}";
    }

    #region Helpers
    private static GameObject Make(string name, Vector3 position, Transform parent = null, int layer = 0)
    {
        GameObject go = new GameObject(name);
        go.layer = layer;
        // The position is set before SetParent, and Unity keeps world position on SetParent by
        // default. Every position passed to Make is therefore a world position, even for children.
        go.transform.position = position;
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        return go;
    }

    private static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        // Unity runs Awake inside AddComponent, so values set through set are seen from Start on
        // but not in Awake.
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    /// <summary>
    /// Placeholders carry only a name. Art(n) called twice gives two distinct objects with the same
    /// name.
    /// </summary>
    private static Sprite Art(string name) => new Sprite { name = name };
    private static AudioClip Sound(string name) => new AudioClip { name = name };

    private static SpriteRenderer Picture(GameObject go, string sprite)
    {
        return Add<SpriteRenderer>(go, r => r.sprite = Art(sprite));
    }

    /// <summary>Each animation has two blank frames at 8 frames a second.</summary>
    private static SpriteAnimator Animator(GameObject go, SpriteRenderer renderer, params string[] names)
    {
        return Add<SpriteAnimator>(go, a =>
        {
            a.spriteRenderer = renderer;
            a.animations = names.Select(n => new SpriteAnimator.SpriteAnimation { name = n, framesPerSecond = 8, frames = new List<Sprite> { Art(n + "_0"), Art(n + "_1") } }).ToList();
        });
    }

    /// <summary>A Battler with a collider and a sprite child that BattlerSprite drives.</summary>
    private static Battler Body(string name, Vector3 position, BattlerType type, int layer, float size, params string[] animations)
    {
        GameObject go = Make(name, position, null, layer);
        Battler battler = Add<Battler>(go, b => { b.battlerName = name; b.battlerType = type; });
        Add<BoxCollider2D>(go, c => c.size = new Vector2(size, size));
        // The sprite child starts at the body's world position, so its local offset is zero. Only
        // its scale grows with size, matching the square collider.
        GameObject spriteObject = Make("Sprite", position, go.transform);
        spriteObject.transform.localScale = new Vector3(size, size, 1);
        SpriteRenderer renderer = Picture(spriteObject, name);
        // Each body gets its own material with white _Color and clear _Shine, so tinting one
        // battler leaves the others alone.
        renderer.sharedMaterial = new Material { name = name };
        renderer.sharedMaterial.SetColor("_Color", Color.white);
        renderer.sharedMaterial.SetColor("_Shine", Color.clear);
        SpriteAnimator animator = Animator(spriteObject, renderer, animations);
        // liveSprite is the renderer's first sprite, named after the body. The dead sprite is the
        // name plus "Dead", for example "FollowerDead".
        Add<BattlerSprite>(go, s => { s.sprite = renderer; s.animator = animator; s.liveSprite = renderer.sprite; s.deadSprite = Art(name + "Dead"); });
        return battler;
    }

    /// <summary>The renderer's object tells the AI when the camera first sees it.</summary>
    private static GameObject WakeWhenSeen(Battler battler)
    {
        // The wake-up component goes on the renderer's child object rather than the body, because
        // Unity sends visibility messages to objects that carry a renderer.
        GameObject spriteObject = battler.GetComponent<BattlerSprite>().sprite.gameObject;
        Add<WakeUpAiOnBecameVisible>(spriteObject, w => w.owner = battler);
        // The sprite object is returned so Projectile can hang DestroyOnBecameInvisible on the
        // same renderer.
        return spriteObject;
    }

    /// <summary>
    /// The layer bits are summed, so Mask(Enemies, Walls) is 1024 + 256 = 1280. Layers must be
    /// distinct: Mask(8, 8) gives 512, which is the Heroes bit.
    /// </summary>
    private static LayerMask Mask(params int[] layers) => layers.Sum(l => 1 << l);
    #endregion

    #region Prefabs
    private static void MakePrefabs()
    {
        // Shot prefabs are stored before heroPrefabs is built, because Hero reads
        // prefabs["HeroShot"] and prefabs["HeroShotBig"].
        prefabs = new Dictionary<string, GameObject>();
        prefabs["HeroShot"] = Host.Prefab(() => HeroShot("HeroShot", 0.3f, 1));
        prefabs["HeroShotBig"] = Host.Prefab(() => HeroShot("HeroShotBig", 0.6f, 2));
        prefabs["EnemyShot"] = Host.Prefab(EnemyShot);
        prefabs["ArtilleryShell"] = Host.Prefab(ArtilleryShell);
        prefabs["PopupText"] = Host.Prefab(() =>
        {
            GameObject go = Make("PopupText", Vector3.zero);
            SuperTextMesh text = Add<SuperTextMesh>(go);
            Add<PopupText>(go, p => { p.text = text; p.unreadLifetime = 0.3f; });
            return go;
        });
        // Maximum hp per class is 12, 16, 8 and 6. Only the Rogue (true) gets popup hp.
        heroPrefabs = new Dictionary<HeroClass, GameObject>
        {
            { HeroClass.Fighter, Host.Prefab(() => Hero(HeroClass.Fighter, 12, false)) },
            { HeroClass.Barbarian, Host.Prefab(() => Hero(HeroClass.Barbarian, 16, false)) },
            { HeroClass.Rogue, Host.Prefab(() => Hero(HeroClass.Rogue, 8, true)) },
            { HeroClass.Wizard, Host.Prefab(() => Hero(HeroClass.Wizard, 6, false)) },
        };
    }

    /// <summary>A projectile flies on with BattlerAiSimpleMove once seen and goes when it leaves the screen.</summary>
    private static Battler Projectile(string name, float size, Vector2 direction, float speed)
    {
        // A projectile has layer 0, BattlerType.None and no animations, so Describe neither lists
        // nor counts it.
        Battler shot = Body(name, Vector3.zero, BattlerType.None, 0, size);
        Add<BattlerAiSimpleMove>(shot.gameObject, a => { a.direction = direction; a.speed = speed; a.activeLifetime = 3f; });
        Add<BattlerDeathEnemy>(shot.gameObject);
        Add<DestroyOnBecameInvisible>(WakeWhenSeen(shot), d => d.objectToDestroy = shot.gameObject);
        // The Battler's box collider is turned off. The move component's own boxSize and masks
        // decide what the shot hits.
        shot.GetComponent<BoxCollider2D>().enabled = false;
        return shot;
    }

    private static GameObject HeroShot(string name, float size, int damage)
    {
        // Hero shots fly right at 12, twice the speed of the enemy shot's 6 going left.
        Battler shot = Projectile(name, size, Vector2.right, 12f);
        Add<BattlerMoveHitWalls>(shot.gameObject, m =>
        {
            m.boxSize = new Vector2(size, size);
            m.collisionDamage = damage;
            m.stopOnCollision = Mask(Walls);
            // Walls both stop the shot and take its damage; enemies only take damage.
            m.damageOnCollision = Mask(Enemies, Walls);
        });
        return shot.gameObject;
    }

    private static GameObject EnemyShot()
    {
        Battler shot = Projectile("EnemyShot", 0.3f, Vector2.left, 6f);
        Add<BattlerMoveEnemyDamageBody>(shot.gameObject, m =>
        {
            m.damage = 1;
            m.boxSize = new Vector2(0.3f, 0.3f);
            m.damageOnCollision = Mask(Heroes);
            // An enemy shot damages heroes and dies on walls. The tint and shine colours are set
            // here and flash for 0.2 s.
            m.dieOnCollision = Mask(Walls);
            m.tintColor = Color.red;
            m.shineColor = Color.white;
            m.flashTime = 0.2f;
        });
        return shot.gameObject;
    }

    /// <summary>Lands where the leader stood, winds up, then hurts every hero under it.</summary>
    private static GameObject ArtilleryShell()
    {
        // The Fall and Blast animations are what DangerZone below expects for its three phases.
        Battler shell = Body("ArtilleryShell", Vector3.zero, BattlerType.None, 0, 1f, "Fall", "Blast");
        shell.GetComponent<BoxCollider2D>().enabled = false;
        Add<BattlerMoveNoCollision>(shell.gameObject);
        // The shell has no initial delay and no idle time. It winds up for 0.6 s, then stays
        // active for 0.2 s and deals 2 damage.
        DangerZone(shell, new Vector2(1f, 1f), 2, 0f, 0f, 0.6f, 0.2f, "Fall", "Fall", "Blast");
        // 0 + 0 + 0.6 + 0.2 = 0.8, so the shell is removed as its active phase ends.
        Add<DestroyAfterLifetime>(shell.gameObject, d => d.lifetime = 0.8f);
        return shell.gameObject;
    }

    /// <summary>Hurts the heroes in its box while active; the animations are for idle, windup and active.</summary>
    private static void DangerZone(Battler owner, Vector2 box, int damage, float initialDelay, float idle, float windup, float active, params string[] animations)
    {
        // The owner must have been built by Body, since the animator is taken from its
        // BattlerSprite.
        Add<BattlerAiDangerZone>(owner.gameObject, a =>
        {
            a.boxSize = box;
            a.damageLayerMask = Mask(Heroes);
            a.damage = damage;
            a.initialDelay = initialDelay;
            a.idleDuration = idle;
            a.windupDuration = windup;
            a.activeDuration = active;
            a.tintColor = Color.red;
            a.flashTime = 0.2f;
            a.spriteAnimators = new List<SpriteAnimator> { owner.GetComponent<BattlerSprite>().animator };
            // animations needs at least three entries in the order idle, windup, active; fewer
            // throws when the component is set up.
            a.idleAnim = animations[0];
            a.windupAnim = animations[1];
            a.activeAnim = animations[2];
        });
    }

    /// <summary>A hero class: the Rogue shows its hp in popups, the Wizard cycles two shots.</summary>
    private static GameObject Hero(HeroClass heroClass, int maxHp, bool popup)
    {
        // Heroes sit on the Heroes layer with a 0.8 box, and the move box below uses the same
        // size.
        Battler hero = Body(heroClass.ToString(), Vector3.zero, BattlerType.Hero, Heroes, 0.8f, "Idle", "Die");
        hero.heroClass = heroClass;
        GameObject go = hero.gameObject;
        // The mercy particles sit on a child of the hero and are handed to the hp component.
        ParticleSystem mercy = Add<ParticleSystem>(Make("Mercy", Vector3.zero, go.transform));
        Add<BattlerMoveHero>(go, m => { m.boxSize = new Vector2(0.8f, 0.8f); m.collidesWith = Mask(Walls); });
        Add<BattlerHpHero>(go, h =>
        {
            h.uiType = popup ? BattlerHpHero.UiType.Popup : BattlerHpHero.UiType.StaticUi;
            h.maxHp = maxHp;
            h.hurtSfx = Sound("Hurt");
            h.mercyDuration = 1f;
            h.mercyPFX = mercy;
        });
        Add<BattlerDeathHero>(go, d => { d.deathSfx = Sound("HeroDeath"); d.deathAnimation = "Die"; d.disappearDelay = 0.5f; });
        // The Wizard's cycling gun gets no shot sound. Every other class fires the small HeroShot
        // with the "Shot" sound.
        if (heroClass == HeroClass.Wizard)
        {
            // The list order gives the cycle: HeroShot first, then HeroShotBig.
            Add<BattlerGunCycling>(go, g => { g.spawnOffset = new Vector3(0.6f, 0); g.projectiles = new List<GameObject> { prefabs["HeroShot"], prefabs["HeroShotBig"] }; });
        }
        else
        {
            Add<BattlerGun>(go, g => { g.projectile = prefabs["HeroShot"]; g.spawnOffset = new Vector3(0.6f, 0); g.shotSfx = Sound("Shot"); });
        }
        if (popup)
        {
            // The popup start and target sit 0.8 and 1.6 above the hero. The prefab is built at
            // the origin, so these world positions equal the local offsets.
            Transform start = Make("PopupStart", new Vector3(0, 0.8f), go.transform).transform;
            Transform target = Make("PopupTarget", new Vector3(0, 1.6f), go.transform).transform;
            Add<BattlerPopupText>(go, p =>
            {
                p.popupStartPosition = start;
                p.popupTarget = target;
                p.popupObject = prefabs["PopupText"];
                p.color = Color.white;
                p.lifetime = 0.6f;
                p.size = 1f;
                p.speed = 2f;
            });
        }
        return go;
    }
    #endregion

    #region Scenes
    /// <summary>The services and the player, kept across scenes; the test preloader starts Forest1 with a preset party.</summary>
    private static void Preloader(bool test)
    {
        GameObject services = Make("Services", Vector3.zero);
        // The Services object is tagged "Services" and kept across scene loads together with the
        // Player object below.
        services.tag = "Services";
        Add<PersistentBetweenScenes>(services);
        StatusService status = Add<StatusService>(services);
        LevelService level = Add<LevelService>(services);
        Add<SceneService>(services);
        Add<InputService>(services);
        Add<CoordinateService>(services);
        // The sound and music players each get their own AudioSource child, so music and effects
        // do not share a source.
        Add<SoundService>(services, s => s.audioSource = Add<AudioSource>(Make("Sound", Vector3.zero, services.transform)));
        Add<MusicService>(services, m =>
        {
            m.audioSource = Add<AudioSource>(Make("Music", Vector3.zero, services.transform));
            // These clip names are the same strings that Title, ClassSelect and the two forest
            // scenes pass to PlayMusicOnStart.
            m.songs = new[] { "TitleTheme", "SelectTheme", "ForestTheme", "BossTheme" }.Select(Sound).ToList();
        });

        // Both cameras are children of Services, so they persist with it. The general camera sits
        // 10 units in front of the z = 0 play plane.
        GameObject general = Make("GeneralCamera", new Vector3(0, 0, -10), services.transform);
        CameraScroller scroller = Add<CameraScroller>(general);
        Camera generalCamera = Add<Camera>(general, c => c.orthographicSize = 5f);
        // The UI camera is 100 units below the play area, with the same orthographic size of 5, so
        // it spans y from -105 to -95.
        GameObject ui = Make("UICamera", new Vector3(0, -100, -10), services.transform);
        Camera uiCamera = Add<Camera>(ui, c => c.orthographicSize = 5f);

        GameObject fade = Make("Fade", new Vector3(0, 0, 1), general.transform);
        SpriteRenderer fadeSprite = Picture(fade, "Blank");
        Add<CameraTransitionObject_Fade>(fade, f => { f.sprite = fadeSprite; f.idleColor = Color.clear; f.activeColor = Color.black; });
        GameObject wipe = Make("Wipe", new Vector3(0, 0, 1), general.transform);
        SpriteRenderer wipeSprite = Picture(wipe, "Wipe");
        // The wipe renderer starts hidden; only the fade is drawn while idle, as clear.
        wipeSprite.enabled = false;
        SpriteAnimator wipeAnimator = Animator(wipe, wipeSprite, "WipeIn", "WipeOut");
        Add<CameraTransitionObject_SpriteAnimation>(wipe, w => { w.sprite = wipeSprite; w.animation = wipeAnimator; w.activateAnimation = "WipeIn"; w.deactivateAnimation = "WipeOut"; });
        // The transitions are listed fade first, then wipe.
        Add<TransitionService>(services, t => t.transitionObjects = new List<CameraTransitionObject> { fade.GetComponent<CameraTransitionObject>(), wipe.GetComponent<CameraTransitionObject>() });

        GameObject flash = Make("Flash", new Vector3(0, 0, 2), general.transform);
        SpriteRenderer flashSprite = Picture(flash, "Blank");
        Add<CameraService>(services, c =>
        {
            c.cameraControllers = new List<CameraController>
            {
                Add<CameraController>(general, cc => { cc.type = CameraType.General; cc.cam = generalCamera; }),
                Add<CameraController>(ui, cc => { cc.type = CameraType.UI; cc.cam = uiCamera; }),
            };
            // Shake lives on Services itself, while flash uses a renderer parented to the general
            // camera.
            c.cameraShake = Add<CameraShake>(services, sh => { sh.basePower = 1f; sh.baseTime = 0.3f; });
            c.cameraFlash = Add<CameraFlash>(flash, f => { f.sprite = flashSprite; f.baseColor = Color.clear; });
        });

        GameObject playerObject = Make("Player", Vector3.zero);
        playerObject.tag = "Player";
        Add<PersistentBetweenScenes>(playerObject);
        PlayerController player = Add<PlayerController>(playerObject, p =>
        {
            p.inputUp = "Up";
            p.inputDown = "Down";
            p.inputLeft = "Left";
            p.inputRight = "Right";
            p.inputFire = "Fire";
            p.speed = 5f;
            // The bars at y -97, -98 and -99 fall inside the UI camera's range from -105 to -95.
            // The first bar is chunked and the other two are simple.
            p.hpBars = new List<GameObject> { ChunkedBar(playerObject, -97), SimpleBar(playerObject, -98), SimpleBar(playerObject, -99) };
        });

        // LevelService is given the player, both scrollers and the class prefabs here. The
        // persistent objects are only created in this scene.
        level.player = player;
        level.cameraScroller = scroller;
        level.scroller = Add<ScrollController>(playerObject);
        // Each class entry is named after its enum value, for example "Fighter", the same name
        // Hero gives its body.
        level.heroClasses = heroPrefabs.Select(h => new LevelService.HeroClassData { name = h.Key.ToString(), heroClass = h.Key, heroClassPrefab = h.Value }).ToList();
        // Each sceneName must equal a name passed to Host.RegisterScene in Register. Forest1
        // scrolls 30 units, while Forest2 is a short 4-unit boss stage.
        level.levels = new List<LevelService.LevelData>
        {
            new LevelService.LevelData
            {
                sceneName = "Forest1", levelName = LevelName.Forest1,
                heroStartingPosition = new Vector3(-6, 0), cameraStartingPosition = new Vector3(0, 0, -10),
                scrollDirection = Vector2.right, scrollDistance = 30f, scrollSpeed = 1.5f,
                playerScreenMax = new Vector2(7.5f, 4f), playerScreenMin = new Vector2(-8f, -4f),
            },
            new LevelService.LevelData
            {
                sceneName = "Forest2", levelName = LevelName.Forest2,
                heroStartingPosition = new Vector3(-6, 0), cameraStartingPosition = new Vector3(0, 0, -10),
                scrollDirection = Vector2.right, scrollDistance = 4f, scrollSpeed = 1f,
                playerScreenMax = new Vector2(7.5f, 4f), playerScreenMin = new Vector2(-8f, -4f),
            },
        };

        if (test)
        {
            // The test party is Barbarian, Wizard and Rogue, in slots hero1 to hero3, so Forest1
            // can start without passing through ClassSelect.
            status.playerStatus.hero1.SetHeroData(HeroClass.Barbarian, 9);
            status.playerStatus.hero2.SetHeroData(HeroClass.Wizard, 6);
            status.playerStatus.hero3.SetHeroData(HeroClass.Rogue, 5);
            Add<TEST_LoadTestLevelWithPresetData>(Make("TestLevel", Vector3.zero), t => t.level = LevelName.Forest1);
        }
        else
        {
            // The normal start waits 0.5 s after the services exist, then loads Title.
            Add<AutoloadNextScene>(Make("Autoload", Vector3.zero), a => { a.nextScene = "Title"; a.delay = 0.5f; });
        }
    }

    private static GameObject SimpleBar(GameObject player, float y)
    {
        // A simple bar is a single scaled sprite 3 wide and 0.3 tall, starting at x -6.
        GameObject bar = Make("HpBar", new Vector3(-6, y), player.transform);
        bar.transform.localScale = new Vector3(3, 0.3f, 1);
        Picture(bar, "Bar");
        Add<ResizingBarSimple>(bar, b => { b.animationSpeed = 130; b.localFullSize = Vector3.zero; });
        return bar;
    }

    private static GameObject ChunkedBar(GameObject player, float y)
    {
        GameObject bar = Make("HpBarChunked", new Vector3(-6, y), player.transform);
        // Back and front are laid over each other at the bar's own position. The back is created
        // first, and the chunked bar gets both renderers.
        GameObject back = Make("Back", new Vector3(-6, y), bar.transform);
        GameObject front = Make("Front", new Vector3(-6, y), bar.transform);
        back.transform.localScale = front.transform.localScale = new Vector3(3, 0.3f, 1);
        SpriteRenderer backSprite = Picture(back, "BarBack");
        SpriteRenderer frontSprite = Picture(front, "Bar");
        Add<ResizingBarChunked>(bar, b => { b.frontBarSprite = frontSprite; b.backBarSprite = backSprite; b.localFullSize = Vector3.zero; });
        return bar;
    }

    private static void Title()
    {
        // Every menu and level scene has this, pointing at build index 0, the preloader.
        Add<BackToPreloader>(Make("BackToPreloader", Vector3.zero), b => b.sceneIndexToLoad = 0);
        GameObject title = Make("Title", Vector3.zero);
        // Submit on the title moves to class selection.
        Add<LoadSceneOnInput>(title, l => { l.input = "Submit"; l.sceneToLoad = "ClassSelect"; });
        Add<PlayMusicOnStart>(title, m => m.music = "TitleTheme");
        Add<PlaySoundOnStart>(title, s => { s.sfx = Sound("TitleJingle"); s.delay = 0.2f; });
        Add<ForceCameraToPositionOnStart>(title, f => f.camPos = new Vector3(0, 0, -10));
        // The camera is fetched while the scene is built, so this is null unless a CameraService
        // registered in an earlier scene.
        Add<ChangeCameraSizeByAspectRatio>(title, c => { c.cam = ServiceLocator.Camera?.GetCameraByType(CameraType.General); c.sixteenNineSize = 5f; c.sixteenTenSize = 5.6f; });
        // Escape on the title screen quits, which ends Program's read loop through
        // Host.QuitRequested.
        Add<QuitOnInput>(title, q => q.quit = KeyCode.Escape);

        GameObject logo = Make("Logo", Vector3.zero);
        Picture(logo, "Logo");
        Add<MoveBasedOnResolution>(logo, m => { m.sixteenNinePosition = new Vector3(0, 2); m.sixteenTenPosition = new Vector3(0, 2.5f); });
        Add<ObjectBounce>(logo, b => { b.speed = 0.5f; b.distance = new Vector3(0, 0.3f); });

        GameObject prompt = Make("Prompt", new Vector3(0, -2));
        SuperTextMesh text = Add<SuperTextMesh>(prompt);
        // The prompt text only appears after 1 s, and the torch animation starts after 0.5 s.
        Add<ReadSupertextAfterDelay>(prompt, r => { r.supertext = text; r.text = "Press Enter"; r.delay = 1f; });

        GameObject torch = Make("Torch", new Vector3(4, -1));
        SpriteAnimator torchAnimator = Animator(torch, Picture(torch, "Torch"), "Burn");
        Add<AniKicker_PlaySpriteAnimation>(torch, a => { a.animator = torchAnimator; a.delay = 0.5f; a.animationName = "Burn"; a.loop = true; a.hideSpriteOnStart = true; });
    }

    private static void ClassSelect()
    {
        Add<BackToPreloader>(Make("BackToPreloader", Vector3.zero), b => b.sceneIndexToLoad = 0);
        Add<PlayMusicOnStart>(Make("Music", Vector3.zero), m => m.music = "SelectTheme");
        GameObject classArrow = Make("ClassArrow", Vector3.zero);
        GameObject confirmArrow = Make("ConfirmArrow", Vector3.zero);
        // The class order here decides each option's column.
        HeroClass[] classes = { HeroClass.Fighter, HeroClass.Barbarian, HeroClass.Rogue, HeroClass.Wizard };
        Add<ClassSelectSceneController>(Make("ClassSelect", Vector3.zero), c =>
        {
            c.inputUp = "Up";
            c.inputDown = "Down";
            c.inputLeft = "Left";
            c.inputRight = "Right";
            c.inputConfirm = "Submit";
            c.classSelectionArrow = Picture(classArrow, "Arrow");
            c.classSelectionArrowBouncer = Add<ObjectBounce>(classArrow, b => { b.speed = 1f; b.distance = new Vector3(0, 0.2f); });
            c.confirmSelectionArrow = Picture(confirmArrow, "Arrow");
            c.confirmSelectionArrowBouncer = Add<ObjectBounce>(confirmArrow, b => { b.speed = 1f; b.distance = new Vector3(0.2f, 0); });
            c.idleAnimationName = "Idle";
            c.highlightAnimationName = "Highlight";
            c.selectSfx = Sound("Select");
            c.highlightSfx = Sound("Highlight");
            c.finalConfirmSfx = Sound("Confirm");
            c.cancelSfx = Sound("Cancel");
            c.classOptions = classes.Select((heroClass, i) =>
            {
                // Columns are 3 apart starting at -4.5, so x is -4.5, -1.5, 1.5 and 4.5. Each
                // arrow sits 1.5 above its option, at y 2.5.
                GameObject option = Make(heroClass + "Option", new Vector3(-4.5f + i * 3, 1));
                return new ClassSelectSceneController.ClassOption
                {
                    heroClass = heroClass,
                    selectArrowPosition = new Vector3(-4.5f + i * 3, 2.5f),
                    animator = Animator(option, Picture(option, heroClass.ToString()), "Idle", "Highlight"),
                    classSprite = Art(heroClass.ToString()),
                };
            }).ToList();
            // Cancel sits above Start; the arrow moves between y -3.5 and -4.2.
            c.confirmOptions = new List<ClassSelectSceneController.ConfirmOption>
            {
                new ClassSelectSceneController.ConfirmOption { optionType = ClassSelectSceneController.ConfirmOptionType.Cancel, selectArrowPosition = new Vector3(-2, -3.5f) },
                new ClassSelectSceneController.ConfirmOption { optionType = ClassSelectSceneController.ConfirmOptionType.Start, selectArrowPosition = new Vector3(-2, -4.2f) },
            };
            // Three chosen-hero slots at x -2, 0 and 2 start with the "Empty" sprite, matching the
            // three hero slots of the player status.
            c.chosenHeroes = Enumerable.Range(0, 3).Select(i => new ClassSelectSceneController.ChosenHero
            {
                sprite = Picture(Make("Chosen" + (i + 1), new Vector3(-2 + i * 2, -1.5f)), "Empty"),
                emptySprite = Art("Empty"),
            }).ToList();
            // Confirming loads Forest1, which goes through LevelService.levels rather than a scene
            // name.
            c.levelToLoad = LevelName.Forest1;
        });
    }

    private static void LevelStart(string music)
    {
        Add<BackToPreloader>(Make("BackToPreloader", Vector3.zero), b => b.sceneIndexToLoad = 0);
        // Both forest scenes share this start: a way back to the preloader, level data set up on
        // load, and the level's music.
        Add<InitializePreloadedLevelDataOnSceneLoad>(Make("LevelStart", Vector3.zero));
        Add<PlayMusicOnStart>(Make("Music", Vector3.zero), m => m.music = music);
    }

    private static void Wall(Vector3 position, Vector2 size)
    {
        GameObject wall = Make("Wall", position, null, Walls);
        // The wall is scaled rather than sized, so the default-sized collider added next grows
        // with the scale.
        wall.transform.localScale = new Vector3(size.x, size.y, 1);
        Picture(wall, "Rock");
        Add<BoxCollider2D>(wall);
    }

    private static Battler Enemy(string name, Vector3 position, int maxHp, params string[] animations)
    {
        // Enemies are 1 unit square on the Enemies layer, which is the layer hero shots damage.
        Battler enemy = Body(name, position, BattlerType.Enemy, Enemies, 1f, animations);
        Add<BattlerHp>(enemy.gameObject, h => h.maxHp = maxHp);
        Add<BattlerDeathEnemy>(enemy.gameObject, d => d.deathSfx = Sound("EnemyDeath"));
        // Every enemy built here gets the wake-up component; the boss in Forest2 adds it
        // separately.
        WakeWhenSeen(enemy);
        return enemy;
    }

    private static void Gun(Battler enemy)
    {
        // Enemy guns spawn 0.6 to the left, the mirror of the heroes' offset of 0.6 to the right.
        Add<BattlerGun>(enemy.gameObject, g => { g.projectile = prefabs["EnemyShot"]; g.spawnOffset = new Vector3(-0.6f, 0); g.shotSfx = Sound("EnemyShot"); });
    }

    /// <summary>Walks between the points, stopped by walls, and fires an enemy shot after each walk.</summary>
    private static void MoveBetweenPoints(Battler enemy, float size, float recovery, params Vector3[] points)
    {
        Add<BattlerMoveHitWalls>(enemy.gameObject, m => { m.boxSize = new Vector2(size, size); m.stopOnCollision = Mask(Walls); });
        Gun(enemy);
        Add<BattlerAiMoveBetweenPoints>(enemy.gameObject, a =>
        {
            a.moveSpeed = 2f;
            // Each target point becomes its own root object at the given world position. The
            // points do not move with the enemy.
            a.moveTargets = points.Select(p => Make("Point", p).transform).ToList();
            a.walkBaseDuration = 1f; a.walkExtraDuration = 0.5f; a.fireWindupDuration = 0.3f; a.fireRecoveryDuration = recovery;
            a.walkAnimation = "Walk"; a.shootAnimation = "Shoot";
        });
    }

    private static void Forest1()
    {
        LevelStart("ForestTheme");
        // The walls at x 8 and 18 are the only obstacles, and both stop the enemies'
        // BattlerMoveHitWalls.
        Wall(new Vector3(8, 0), new Vector2(1, 1));
        Wall(new Vector3(18, 2.5f), new Vector2(1, 2));
        GameObject ground = Make("Ground", new Vector3(0, -4.5f));
        Picture(ground, "Ground");
        // The ground slides from x 0 to x -10 at speed 0.5.
        Add<TerrainController>(ground, t => { t.terrainTransform = ground.transform; t.startPos = new Vector3(0, -4.5f); t.finalPos = new Vector3(-10, -4.5f); t.terrainSpeed = 0.5f; });
        GameObject bird = Make("Bird", new Vector3(2, 4));
        Picture(bird, "Bird");
        Add<MoveObjectAlongCurve>(bird, m =>
        {
            m.moveObject = bird;
            m.playOnStart = true;
            // The second curve starts at a new object placed where the first ends, at (10, 4). It
            // has no mid point and waits 1 s before it starts.
            m.curves = new[]
            {
                new MoveObjectAlongCurve.BezierCurve { duration = 3f, start = Make("BirdStart", new Vector3(2, 4)).transform, mid = Make("BirdMid", new Vector3(6, 2)).transform, end = Make("BirdEnd", new Vector3(10, 4)).transform },
                new MoveObjectAlongCurve.BezierCurve { startDelay = 1f, duration = 2f, start = Make("BirdEnd", new Vector3(10, 4)).transform, end = Make("BirdAway", new Vector3(14, 5)).transform },
            };
        });

        // Enemies are placed in rising x order (12, 14, 16, 17, 22, 26, 30), so the scrolling
        // camera reveals them one at a time.
        Battler zone = Enemy("DangerZone", new Vector3(12, -2), 4, "Idle", "Windup", "Active");
        // The zone waits 0.5 s, idles for 1 s, winds up for 0.5 s, then is active for 0.5 s,
        // dealing 1 damage per hit to heroes in its 2 by 1.2 box.
        DangerZone(zone, new Vector2(2, 1.2f), 1, 0.5f, 1f, 0.5f, 0.5f, "Idle", "Windup", "Active");

        // The follower walks left and up, shoots, and stops after a lifetime of 20 s.
        Battler follower = Enemy("Follower", new Vector3(14, 3), 3, "Walk", "Shoot");
        Add<BattlerMoveHitWalls>(follower.gameObject, m => { m.boxSize = Vector2.one; m.stopOnCollision = Mask(Walls); });
        Gun(follower);
        Add<BattlerAiFollowLeaderAndShoot>(follower.gameObject, a =>
        {
            a.xMove = -1f; a.yMove = 1f; a.moveSpeed = 1.5f;
            a.walkAnim = "Walk"; a.shootAnim = "Shoot";
            a.baseWalkDuration = 1.5f; a.extraWalkDurationMax = 0.5f; a.checkLeaderCooldown = 0.5f;
            a.shootWindupDuration = 0.4f; a.shootRecoverDuration = 0.4f; a.lifetime = 20f;
        });

        // The flyer ignores walls and flies two curves, dipping from (16, 4) to (10, 1) and then
        // rising to (4, 4) after a 0.5 s pause.
        Battler flyer = Enemy("Flyer", new Vector3(16, 4), 2, "Fly", "Hover");
        Add<BattlerMoveNoCollision>(flyer.gameObject);
        Add<BattlerAiMoveAlongCurve>(flyer.gameObject, a =>
        {
            a.moveAnim = "Fly"; a.pauseAnim = "Hover"; a.speed = 3f;
            a.curves = new[]
            {
                new BattlerAiMoveAlongCurve.BezierCurve { start = Make("FlyStart", new Vector3(16, 4)).transform, end = Make("FlyDip", new Vector3(10, 1)).transform },
                new BattlerAiMoveAlongCurve.BezierCurve { startDelay = 0.5f, start = Make("FlyDip", new Vector3(10, 1)).transform, end = Make("FlyAway", new Vector3(4, 4)).transform },
            };
        });

        // The bomber hurts heroes by touch and dies on walls.
        Battler bomber = Enemy("Bomber", new Vector3(17, 0), 2, "Walk", "Fuse");
        Add<BattlerMoveEnemyDamageBody>(bomber.gameObject, m => { m.damage = 1; m.boxSize = Vector2.one; m.damageOnCollision = Mask(Heroes); m.dieOnCollision = Mask(Walls); m.tintColor = Color.red; m.flashTime = 0.2f; });
        Gun(bomber);
        // Its shoot animation is "Fuse", which matches the animation names given when the bomber
        // was built.
        Add<BattlerAiMoveAndExplode>(bomber.gameObject, a => { a.xMove = -1f; a.moveSpeed = 2f; a.walkAnim = "Walk"; a.shootAnim = "Fuse"; a.baseWalkDuration = 2f; a.shootWindupDuration = 0.5f; a.lifetime = 20f; });

        Battler gunner = Enemy("Gunner", new Vector3(22, 1), 3, "Hide", "Shoot");
        Add<BattlerMoveHitWalls>(gunner.gameObject, m => { m.boxSize = Vector2.one; m.stopOnCollision = Mask(Walls); });
        // The gunner fires three ArtilleryShell prefabs, spread up to 1 unit on each axis, 0.3 s
        // apart.
        Add<BattlerGunArtillery>(gunner.gameObject, g => { g.projectile = prefabs["ArtilleryShell"]; g.numberOfShots = 3; g.shotSpread = new Vector2(1, 1); g.shotDelay = 0.3f; g.shotSfx = Sound("Mortar"); });
        Add<BattlerAiHideAndShoot>(gunner.gameObject, a =>
        {
            a.boxCollider = gunner.GetComponent<BoxCollider2D>();
            a.hideAnim = "Hide"; a.shootAnim = "Shoot";
            a.initialDelay = 0.5f; a.baseHideDuration = 1f; a.extraHideDurationMax = 0.5f;
            a.shootWindupDuration = 0.5f; a.shootRecoverDuration = 0.5f; a.lifetime = 30f;
        });

        Battler walker = Enemy("Walker", new Vector3(26, 0), 4, "Walk", "Shoot");
        // The walker visits three points around x 25 to 29 and recovers for 0.5 s after each shot;
        // the boss recovers for 0.3 s.
        MoveBetweenPoints(walker, 1f, 0.5f, new Vector3(25, 2.5f), new Vector3(27, -2.5f), new Vector3(29, 0));

        Battler charger = Enemy("Charger", new Vector3(30, -2), 2, "Run");
        Add<BattlerMoveEnemyDamageBody>(charger.gameObject, m => { m.damage = 1; m.boxSize = Vector2.one; m.damageOnCollision = Mask(Heroes); m.dieOnCollision = Mask(Walls); m.tintColor = Color.red; m.flashTime = 0.2f; });
        // The charger runs left at 2.5 for up to 12 s and dies on walls, like the bomber.
        Add<BattlerAiSimpleMove>(charger.gameObject, a => { a.moveAnim = "Run"; a.direction = Vector2.left; a.speed = 2.5f; a.activeLifetime = 12f; });

        // The win zone at x 38 spans 10 units tall, so any hero passing it loads Forest2.
        Add<WinZone>(Make("WinZone", new Vector3(38, 0)), w => { w.nextLevel = LevelName.Forest2; w.boxSize = new Vector2(1, 10); w.winCollisionMask = Mask(Heroes); });
    }

    private static void Forest2()
    {
        LevelStart("BossTheme");
        // The boss is built with Body directly, not Enemy: it is 2 units wide, has 20 hp and uses
        // its own death component.
        Battler boss = Body("Boss", new Vector3(5, 0), BattlerType.Enemy, Enemies, 2f, "Walk", "Shoot");
        Add<BattlerHp>(boss.gameObject, h => h.maxHp = 20);
        // With LevelName.Manual, the death loads manualSceneName, which must equal the registered
        // "Victory" scene.
        Add<BattlerDeathEnemyLoadLevel>(boss.gameObject, d => { d.deathLoadDelay = 1f; d.nextLevel = LevelName.Manual; d.manualSceneName = "Victory"; d.deathSfx = Sound("BossDeath"); });
        MoveBetweenPoints(boss, 2f, 0.3f, new Vector3(8, 2.5f), new Vector3(8, -2.5f), new Vector3(10, 0));
        // This gives the boss the wake-up that Enemy would have added.
        WakeWhenSeen(boss);
    }

    private static void Victory()
    {
        GameObject text = Make("VictoryText", Vector3.zero);
        SuperTextMesh supertext = Add<SuperTextMesh>(text);
        Add<ReadSupertextAfterDelay>(text, r => { r.supertext = supertext; r.text = "Victory!"; r.delay = 0.5f; });
        // The text appears after 0.5 s and the scene returns to Title after 2 s. Victory has no
        // BackToPreloader.
        Add<AutoloadNextScene>(text, a => { a.nextScene = "Title"; a.delay = 2f; });
    }
    #endregion
}
