// Stand-in for the Unity engine (stubs/UnityEngine), not Unity's code: time, the keyboard and
// mouse, the screen, the console, the editor attributes, scene loading, and the host's part
// (Host: registering scenes and prefabs, stepping frames, pressing keys) that the Unity editor
// and player would do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Every frame is a fixed step of 1/60 s.</summary>
        private const float step = 1f / 60f;

        public static float timeScale = 1f;
        public static float deltaTime => step * timeScale;
        public static float unscaledDeltaTime => step;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }

        internal static void Advance()
        {
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = unscaledTime = 0f;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        LeftShift, RightShift, LeftControl, RightControl,
        Mouse0, Mouse1, Mouse2,
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>();
        private static HashSet<KeyCode> pendingUp = new HashSet<KeyCode>();
        private static Vector2 pendingScroll;

        public static Vector3 mousePosition { get; internal set; }
        public static Vector2 mouseScrollDelta { get; private set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        internal static void SetKeys(IEnumerable<KeyCode> keys)
        {
            HashSet<KeyCode> next = new HashSet<KeyCode>(keys);
            pendingUp.UnionWith(held.Except(next));
            pendingDown.UnionWith(next.Except(held));
            held = next;
        }

        internal static void Scroll(Vector2 delta) => pendingScroll += delta;

        internal static void BeginFrame()
        {
            down = pendingDown;
            up = pendingUp;
            pendingDown = new HashSet<KeyCode>();
            pendingUp = new HashSet<KeyCode>();
            mouseScrollDelta = pendingScroll;
            pendingScroll = Vector2.zero;
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            pendingDown.Clear();
            pendingUp.Clear();
            mousePosition = Vector3.zero;
            mouseScrollDelta = pendingScroll = Vector2.zero;
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>The host's part: what the Unity editor's scenes and prefabs and the player's loop do.</summary>
    public static class Host
    {
        public static bool QuitRequested { get; internal set; }

        /// <summary>Registers a scene under the next build index; build makes its objects.</summary>
        public static void RegisterScene(string name, Action build) => World.scenes.Add((name, build));

        /// <summary>Makes a prefab: a template that never runs and that Instantiate copies.</summary>
        public static GameObject Prefab(Func<GameObject> build) => World.Build(build, true);

        /// <summary>Makes live objects, holding every Awake back until all are made, as a scene does.</summary>
        public static void Build(Action build) => World.Build(() => { build(); return 0; }, false);

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                World.Step();
            }
        }

        /// <summary>The keys held from the next frame on; the others go up.</summary>
        public static void SetKeys(params KeyCode[] keys) => Input.SetKeys(keys);

        public static void SetMouse(Vector3 position, Vector2 scroll)
        {
            Input.mousePosition = position;
            Input.Scroll(scroll);
        }

        public static IEnumerable<GameObject> Objects => World.objects.ToList();

        /// <summary>Empties the world: no objects, scenes, keys or time.</summary>
        public static void Reset()
        {
            World.Clear();
            Input.Reset();
            Time.Reset();
            QuitRequested = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            int index = World.activeScene;
            return new Scene { name = index < 0 ? "" : World.scenes[index].name, buildIndex = index };
        }

        /// <summary>Destroys all but the kept objects and builds the scene; Awake runs in this call.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= World.scenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
                return;
            }
            World.LoadScene(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName) => LoadScene(World.scenes.FindIndex(s => s.name == sceneName));
    }
}
