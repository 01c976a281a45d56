// Stand-in for the Unity engine: the built-in components. Visual and audio parts hold the values
// set on them; nothing is drawn or heard. Clips and meshes are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every texture reports 64 by 64 until a size is assigned, where Unity reports the size of the
    /// loaded image.
    /// </summary>
    public class Texture : Object
    {
        public int width = 64;
        public int height = 64;
    }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
            properties = new Dictionary<string, object>(source.properties);
        }

        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color") color = value;
            else properties[propertyName] = value;
        }

        public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
    }

    public class Mesh : Object
    {
        private Vector2[] uvs = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);

        /// <summary>As in Unity, reading gives a copy; it must be written back to change.</summary>
        public Vector2[] uv
        {
            get { return (Vector2[])uvs.Clone(); }
            set { uvs = (Vector2[])value.Clone(); }
        }

        internal Mesh Copy()
        {
            return new Mesh { name = name, uvs = (Vector2[])uvs.Clone(), bounds = bounds };
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh = new Mesh();
        [NonSerialized] private bool ownsMesh;

        /// <summary>As in Unity, the first read gives this filter its own copy of the mesh.</summary>
        public Mesh mesh
        {
            get
            {
                if (!ownsMesh) { sharedMesh = sharedMesh.Copy(); ownsMesh = true; }
                return sharedMesh;
            }
            set { sharedMesh = value; ownsMesh = false; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        internal Material[] sharedMaterials = { new Material() };
        [NonSerialized] private bool ownsMaterials;
        /// <summary>As in Unity, shown when some enabled camera has its bounds in view.</summary>
        public bool isVisible
        {
            get { return enabled && gameObject.activeInHierarchy && Engine.AllObjects().Any(go => go.GetComponent<Camera>() is Camera c && c.enabled && c.Sees(bounds)); }
        }

        /// <summary>As in Unity, the first read gives this renderer its own copies of its materials.</summary>
        public Material[] materials
        {
            get
            {
                if (!ownsMaterials)
                {
                    sharedMaterials = Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m));
                    ownsMaterials = true;
                }
                return (Material[])sharedMaterials.Clone();
            }
            set { sharedMaterials = (Material[])value.Clone(); ownsMaterials = false; }
        }

        public Material material
        {
            get { return sharedMaterials.Length == 0 ? null : materials[0]; }
            set
            {
                if (sharedMaterials.Length == 0) sharedMaterials = new Material[1];
                sharedMaterials[0] = value;
                ownsMaterials = false;
            }
        }

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length == 0 ? null : sharedMaterials[0]; }
            set { material = value; }
        }

        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Bounds b = filter != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, Abs(transform.lossyScale)));
            }
        }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public TextAlignment alignment;
        public TextAnchor anchor;
    }

    public enum TextAlignment { Left, Center, Right }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;
        public bool orthographic;
        /// <summary>
        /// Fixed here, while Unity's nearClipPlane is a public property that can be set and only
        /// defaults to this value.
        /// </summary>
        private const float nearClipPlane = 0.3f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllObjects())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        /// <summary>
        /// Always the whole screen's ratio; Unity's camera has its own aspect and viewport rect,
        /// which this camera lacks.
        /// </summary>
        private static float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            if (halfHeight == 0) return new Vector3(Screen.width / 2f, Screen.height / 2f, v.z);
            float nx = v.x / (halfHeight * Aspect), ny = v.y / halfHeight;
            return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, v.z);
        }

        /// <summary>Whether a box lies at least partly on the screen, in front of the camera.</summary>
        internal bool Sees(Bounds b)
        {
            Vector3 lo = WorldToScreenPoint(b.min), hi = WorldToScreenPoint(b.max);
            return Math.Max(lo.x, hi.x) >= 0 && Math.Min(lo.x, hi.x) <= Screen.width && Math.Max(lo.y, hi.y) >= 0
                && Math.Min(lo.y, hi.y) <= Screen.height && Math.Max(lo.z, hi.z) > 0;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            if (orthographic)
            {
                Vector3 origin = transform.position + transform.rotation * new Vector3(nx * orthographicSize * Aspect, ny * orthographicSize, nearClipPlane);
                return new Ray(origin, transform.forward);
            }
            float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 dir = transform.rotation * new Vector3(nx * t * Aspect, ny * t, 1);
            // A perspective ray starts at the camera's own position here, unlike Unity, where the
            // ray's origin lies on the near clip plane.
            return new Ray(transform.position, dir);
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        [NonSerialized] private float startedAt = float.NegativeInfinity;
        [NonSerialized] private bool awoken;

        /// <summary>As in Unity, a source set to play on awake starts when its object first becomes live.</summary>
        internal void Awake()
        {
            if (awoken) return;
            awoken = true;
            // Every enabled source with a clip starts here, since there is no playOnAwake setting
            // as in Unity, where that flag can keep the source silent.
            if (enabled && clip != null) Play();
        }

        public void Play() { startedAt = Time.unscaledTime; }
        public void Stop() { startedAt = float.NegativeInfinity; }

        public float time
        {
            // Time runs at one second per second whatever the pitch, unlike Unity, where pitch
            // changes the playback speed.
            get { return isPlaying ? (Time.unscaledTime - startedAt) % Length : 0; }
            set { startedAt = Time.unscaledTime - value; }
        }

        private float Length { get { return clip != null && clip.length > 0 ? clip.length : 1; } }

        public bool isPlaying
        {
            get { return clip != null && Time.unscaledTime - startedAt < Length; }
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public string name;
        public float length;
    }

    /// <summary>Clips are placeholders: a clip not set up beforehand is made with a length of one second.</summary>
    public class Animation : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized] private readonly List<AnimationState> queue = new List<AnimationState>();
        [NonSerialized] private float playingUntil = float.NegativeInfinity;

        public AnimationClip GetClip(string name)
        {
            foreach (AnimationClip c in clips) if (c.name == name) return c;
            var clip = new AnimationClip { name = name };
            clips.Add(clip);
            return clip;
        }

        public bool Play(string animation)
        {
            queue.Clear();
            playingUntil = Time.time + GetClip(animation).length;
            // Always true, unlike Unity, which returns false when no clip of that name exists.
            return true;
        }

        public AnimationState PlayQueued(string animation)
        {
            AnimationClip clip = GetClip(animation);
            var state = new AnimationState { name = animation, length = clip.length };
            playingUntil = Math.Max(playingUntil, Time.time) + clip.length;
            queue.Add(state);
            return state;
        }

        public bool isPlaying { get { return Time.time < playingUntil; } }
    }

    public class ParticleSystem : Component
    {
        public float startSpeed = 5;
        public float startLifetime = 5;
        [NonSerialized] private Particle[] particles = new Particle[0];

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Color32 color { get; set; }
            public float size { get; set; }
        }

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles = new Particle[size];
            Array.Copy(particles, this.particles, size);
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Mass is taken as one: Unity divides the force by the body's mass in both of these
            // modes.
            velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    /// <summary>A box of size times the object's scale around its centre.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Renderer.Abs(transform.lossyScale))); }
        }
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        public override Bounds bounds
        {
            // Each axis of the scale stretches the box, unlike Unity, where a sphere's radius
            // follows the largest axis of the scale only.
            get { return new Bounds(transform.TransformPoint(center), Renderer.Abs(transform.lossyScale) * (radius * 2)); }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        public override Bounds bounds
        {
            get
            {
                if (sharedMesh == null) return base.bounds;
                Bounds b = sharedMesh.bounds;
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, Renderer.Abs(transform.lossyScale)));
            }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.GetComponent<Rigidbody>(); } }
    }
}
