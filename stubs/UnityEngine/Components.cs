// Stand-in for the Unity engine (stubs/UnityEngine), not Unity's code: renderers, cameras, audio,
// particles and colliders. Nothing is drawn or heard; each keeps its state for code and tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A placeholder picture: only its name.</summary>
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color GetColor(string property) => colors.TryGetValue(property, out Color value) ? value : Color.clear;
        public void SetColor(string property, Color value) => colors[property] = value;
    }

    public class Renderer : Component
    {
        [NonSerialized]
        private Material instance;

        public bool enabled = true;
        public Material sharedMaterial;

        public bool isVisible { get; internal set; }

        /// <summary>As in the engine, the first read gives this renderer its own copy.</summary>
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    sharedMaterial = instance;
                }
                return instance;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Unity also lets a camera's aspect be assigned; here it is always the screen's width over
        /// height, about 1.78 for the default 1920 by 1080.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

        internal bool Sees(Transform target)
        {
            Vector3 center = transform.position;
            Vector3 size = target.lossyScale;
            float halfWidth = orthographicSize * aspect + Mathf.Abs(size.x) / 2f;
            float halfHeight = orthographicSize + Mathf.Abs(size.y) / 2f;
            Vector3 position = target.position;
            return Mathf.Abs(position.x - center.x) < halfWidth && Mathf.Abs(position.y - center.y) < halfHeight;
        }
    }

    /// <summary>A placeholder sound: only its name.</summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized]
        public readonly List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip, float)>();
        [SerializeField]
        private AudioClip currentClip;

        public float volume = 1f;
        public bool mute;
        public float time;

        public bool isPlaying { get; private set; }

        public AudioClip clip
        {
            get => currentClip;
            set
            {
                currentClip = value;
                time = 0f;
            }
        }

        public void Play() => isPlaying = clip != null;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => oneShots.Add((oneShot, volumeScale));

        internal void Advance(float seconds)
        {
            if (isPlaying)
            {
                time += seconds;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>No particles are made here, so there are none to clear.</summary>
        public void Clear() { }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }
}
