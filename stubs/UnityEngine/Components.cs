// Stand-in for the Unity engine: the built-in components the scripts use (renderers, sprites and
// textures, colliders, Rigidbody2D, Animator, Camera, audio, particles). Nothing is drawn or heard;
// sizes, timings and motion are real. There is no collision detection: the host reports contacts.
using System;
using System.IO;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>World bounds from the sprite's rect, its pixels per unit and the object's scale.</summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                var scale = transform.lossyScale;
                var size = new Vector3(sprite.rect.width / sprite.pixelsPerUnit * Math.Abs(scale.x), sprite.rect.height / sprite.pixelsPerUnit * Math.Abs(scale.y), 0);
                var offset = new Vector3((0.5f - sprite.pivot.x) * size.x, (0.5f - sprite.pivot.y) * size.y, 0);
                return new Bounds(transform.position + offset, size);
            }
        }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>Pivot as a fraction of the rect (0.5, 0.5 is the centre).</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>Refuses (logs an error and gives null) a rect outside the texture, as Unity does.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            if (texture == null || rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                Debug.LogError("Could not create sprite: the rect is outside the texture");
                return null;
            }
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name };
        }
    }

    public static class Resources
    {
        /// <summary>Loads a PNG texture from the Resources folder beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (typeof(T) != typeof(Texture2D) || !File.Exists(file)) return null;
            var header = new byte[24];
            using (var s = File.OpenRead(file)) s.ReadExactly(header, 0, 24);
            int w = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
            int h = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
            return (T)(Object)new Texture2D(w, h) { name = Path.GetFileName(path) };
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>Gravity and forces change the velocity, the velocity moves the object, each frame.</summary>
    public class Rigidbody2D : Component
    {
        public const float Gravity = -9.81f;
        public bool isKinematic;
        public float mass = 1, gravityScale = 1;
        public Vector2 velocity;
        Vector2 force;

        public void AddForce(Vector2 f) { if (gameObject.activeInHierarchy) force += f; }

        internal void Step(float dt)
        {
            if (isKinematic) { force = Vector2.zero; return; }
            velocity = velocity + (force * (1 / mass) + new Vector2(0, Gravity * gravityScale)) * dt;
            force = Vector2.zero;
            transform.position = transform.position + (Vector3)(velocity * dt);
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last asked for with Play.</summary>
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    /// <summary>An orthographic camera over a screen of Camera.ScreenWidth x ScreenHeight pixels.</summary>
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 1920, ScreenHeight = 1080;
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = orthographicSize * 2 / ScreenHeight;
            var c = transform.position;
            return new Vector3(c.x + (p.x - ScreenWidth / 2) * unitsPerPixel, c.y + (p.y - ScreenHeight / 2) * unitsPerPixel, p.z);
        }

        /// <summary>Where a world point shows on screen, through the first active camera.</summary>
        internal static Vector3 WorldToScreen(Vector3 w)
        {
            Vector3 c = Vector3.zero;
            float size = 5;
            foreach (var go in Host.AllObjects())
            {
                var cam = go.GetComponent<Camera>();
                if (cam != null && cam.enabled && go.activeInHierarchy) { c = go.transform.position; size = cam.orthographicSize; break; }
            }
            float pixelsPerUnit = ScreenHeight / (size * 2);
            return new Vector3(ScreenWidth / 2 + (w.x - c.x) * pixelsPerUnit, ScreenHeight / 2 + (w.y - c.y) * pixelsPerUnit, 0);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays a clip for its length (for ever when looping); nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float startedAt;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); }
        }

        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
    }

    /// <summary>Plays on waking and is alive for its duration.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float startedAt = float.MaxValue;
        internal override void EngineAwake() { startedAt = Time.time; }
        public bool IsAlive() { return Time.time - startedAt < duration; }
    }
}
