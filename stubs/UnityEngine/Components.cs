// Stand-in for Unity 3's built-in components: drawing kept as values, animation states with
// placeholder clip lengths, audio that keeps what plays, colliders for ray tests, the camera's
// projection, and GUI / GUILayout calls that draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // ---- drawing, kept as values
    public class Shader : Object
    {
        /// <summary>
        /// Shader.Find here always returns a new shader with the asked-for name, while Unity
        /// returns null for a shader it cannot find. Work that Unity would compute or render is
        /// kept in plain fields instead. Materials keep named properties in a dictionary, and
        /// animation and audio time moves only when their internal Advance is called. Ray and
        /// sphere queries test the axis-aligned bounds of live colliders, and GUI calls hand back
        /// their inputs unless the host lists a button's text in GUI.pressed.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Texture : Object
    {
        public int width = 64, height = 64;
        public TextureWrapMode wrapMode;
    }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, DXT1 = 10 }
    public class Texture2D : Texture
    {
        [NonSerialized] internal byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Unlike Unity, which decodes PNG or JPG data and resizes the texture, this keeps the raw
        /// bytes and leaves width and height as they were. It returns true for any non-empty array.
        /// </summary>
        public bool LoadImage(byte[] bytes) { data = bytes; return bytes != null && bytes.Length > 0; }
        public void Apply() { }
    }
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        [NonSerialized] Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source)
        {
            shader = source.shader; color = source.color; mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
            props = new Dictionary<string, object>(source.props); name = source.name;
        }
        public Material(Shader s) { shader = s; }
        public void SetColor(string p, Color c) { if (p == "_Color") color = c; props[p] = c; }
        public Color GetColor(string p) { object v; return p == "_Color" ? color : props.TryGetValue(p, out v) ? (Color)v : Color.white; }
        public void SetTexture(string p, Texture t) { if (p == "_MainTex") mainTexture = t; props[p] = t; }
        public Texture GetTexture(string p) { object v; return p == "_MainTex" ? mainTexture : props.TryGetValue(p, out v) ? (Texture)v : null; }
        public void SetFloat(string p, float f) { props[p] = f; }
        public float GetFloat(string p) { object v; return props.TryGetValue(p, out v) ? (float)v : 0f; }
        public bool HasProperty(string p) { return p == "_Color" || p == "_MainTex" || props.ContainsKey(p); }
        public void SetTextureOffset(string p, Vector2 o) { if (p == "_MainTex") mainTextureOffset = o; props[p + "_ST.o"] = o; }
        public Vector2 GetTextureOffset(string p) { object v; return p == "_MainTex" ? mainTextureOffset : props.TryGetValue(p + "_ST.o", out v) ? (Vector2)v : Vector2.zero; }
        public void SetTextureScale(string p, Vector2 s) { if (p == "_MainTex") mainTextureScale = s; props[p + "_ST.s"] = s; }
        public Vector2 GetTextureScale(string p) { object v; return p == "_MainTex" ? mainTextureScale : props.TryGetValue(p + "_ST.s", out v) ? (Vector2)v : Vector2.one; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows, receiveShadows;
        public Material sharedMaterial;
        public Material[] sharedMaterials = new Material[0];
        [NonSerialized] bool instanced;
        public Material material
        {
            get
            {
                if (!instanced) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            get { if (sharedMaterials.Length == 0) sharedMaterials = new[] { material }; return sharedMaterials; }
            set { sharedMaterials = value; if (value.Length > 0) material = value[0]; }
        }
        /// <summary>
        /// Unity counts a renderer visible only when some camera sees it; here it is enough to be
        /// enabled on an active object.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.active; } }
        /// <summary>
        /// Unity gives the world bounds of the drawn mesh; here the box is centred on the transform
        /// and sized by its lossy scale.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 1f, startWidth = 1f, endWidth = 1f; public bool autodestruct; }
    public class LineRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }
    public class ParticleEmitter : Component
    {
        public bool enabled = true, emit = true;
        public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
        public Vector3 worldVelocity, localVelocity;
        [NonSerialized] public int emitted;
        /// <summary>
        /// No particles exist here: emitting only adds to the count that particleCount returns.
        /// </summary>
        public void Emit() { emitted++; }
        public void Emit(int count) { emitted += count; }
        public void ClearParticles() { emitted = 0; }
        public int particleCount { get { return emitted; } }
    }
    public class ParticleAnimator : Component { public bool autodestruct; }
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        /// <summary>
        /// Unity's Clear also empties normals; this stub leaves normals as they were, and
        /// RecalculateNormals does nothing.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [NonSerialized] bool instanced;
        public Mesh mesh
        {
            get { if (!instanced) { sharedMesh = sharedMesh == null ? new Mesh() : Object.Instantiate(sharedMesh); instanced = true; } return sharedMesh; }
            set { sharedMesh = value; instanced = true; }
        }
    }
    public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f, range = 10f; }
    public class Projector : Behaviour { }
    public class Skybox : Behaviour { }
    public class Font : Object { }

    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPosition) { return enabled && gameObject.active && GetScreenRect().Contains(screenPosition); }
        public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
        public virtual Rect GetScreenRect() { return new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0, 0); }
        public Rect GetScreenRect(Camera camera) { return GetScreenRect(); }
    }
    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public int border;
        // pixelInset, offset by the transform's position times the screen size.
        public override Rect GetScreenRect()
        {
            var p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }
    public class GUIText : GUIElement
    {
        public string text = "";
        public Material material;
        public Font font;
        public Vector2 pixelOffset;
    }

    // ---- animation: a state per clip name, made on first use with a placeholder length
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        public float frameRate = 30f;
    }

    public class AnimationState
    {
        internal Animation owner;
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float speed = 1f, weight, time;
        public int layer;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public float length { get { return clip != null ? clip.length : Animation.PlaceholderLength; } }
        public float normalizedSpeed { get { return length > 0 ? speed / length : 0f; } set { speed = value * length; } }
        public static implicit operator bool(AnimationState s) { return s != null; }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }
        internal WrapMode EffectiveWrap { get { return wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip != null ? clip.wrapMode : WrapMode.Default; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        // The clips are art, which is missing: a state made on first use lasts this long.
        public static float PlaceholderLength = 1f;
        public AnimationClip clip;
        public bool playAutomatically = true, animatePhysics;
        public WrapMode wrapMode;
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip[] clips = new AnimationClip[0];

        /// <summary>
        /// Any name makes and stores a state on first lookup, so a reader such as GetClip or Rewind
        /// creates entries too; Unity returns null for an unknown name.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                {
                    var c = clips.FirstOrDefault(k => k != null && k.name == name) ?? (clip != null && clip.name == name ? clip : null);
                    states[name] = s = new AnimationState { owner = this, name = name, clip = c };
                }
                return s;
            }
        }
        public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
        /// <summary>
        /// This counts the states made so far, including those made only by a lookup, where Unity
        /// counts the clips.
        /// </summary>
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { return this[name].clip; }
        public void AddClip(AnimationClip c, string name) { var s = this[name]; s.clip = c; }
        public void RemoveClip(string name) { states.Remove(name); }

        public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }
        /// <summary>
        /// Unity returns false when the name has no clip; here a state is made if needed and true
        /// is always returned.
        /// </summary>
        public bool Play(string name, PlayMode mode)
        {
            var s = this[name];
            foreach (var o in states.Values)
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.weight = 0; }
            if (!s.enabled) s.time = 0;
            s.enabled = true; s.weight = 1f;
            return true;
        }
        public void CrossFade(string name) { CrossFade(name, 0.3f, PlayMode.StopSameLayer); }
        public void CrossFade(string name, float fadeLength) { CrossFade(name, fadeLength, PlayMode.StopSameLayer); }
        /// <summary>
        /// There is no fade: the named state starts at once at full weight, as Play would.
        /// </summary>
        public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
        public AnimationState CrossFadeQueued(string name) { return CrossFadeQueued(name, 0.3f, QueueMode.CompleteOthers); }
        public AnimationState CrossFadeQueued(string name, float fade) { return CrossFadeQueued(name, fade, QueueMode.CompleteOthers); }
        public AnimationState CrossFadeQueued(string name, float fade, QueueMode q) { Play(name); return this[name]; }
        /// <summary>
        /// Nothing is queued: the state plays at once and stops the others on its layer.
        /// </summary>
        public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
        public AnimationState PlayQueued(string name, QueueMode q) { Play(name); return this[name]; }
        public void Blend(string name) { Blend(name, 1f, 0.3f); }
        public void Blend(string name, float targetWeight) { Blend(name, targetWeight, 0.3f); }
        /// <summary>
        /// The target weight is set at once rather than over fadeLength, and a weight of zero or
        /// less disables the state.
        /// </summary>
        public void Blend(string name, float targetWeight, float fadeLength)
        {
            var s = this[name];
            if (!s.enabled) s.time = 0;
            s.weight = targetWeight;
            s.enabled = targetWeight > 0f;
        }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (var s in states.Values) s.time = 0; }
        public void Rewind(string name) { this[name].time = 0; }
        public void Sample() { }
        public void SyncLayer(int layer) { }

        internal void Advance(float dt)
        {
            if (!enabled) return;
            foreach (var s in states.Values.ToList())
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                var w = s.EffectiveWrap;
                if ((w == WrapMode.Default || w == WrapMode.Once) && (s.speed >= 0 ? s.time >= s.length : s.time <= 0))
                { s.enabled = false; s.time = 0; }
            }
        }
    }

    // ---- audio: kept, not heard
    public class AudioClip : Object
    {
        public float length = 1f;
        public int samples, frequency = 44100, channels = 1;
        public bool isReadyToPlay = true;
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, time;
        public bool loop, mute, playOnAwake = true, ignoreListenerVolume;
        [NonSerialized] bool playing;
        [NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; time = 0; }
        /// <summary>
        /// The delay is ignored and playback starts at once; like every call here, nothing is
        /// heard.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; time = 0; }
        /// <summary>
        /// Unity plays the clip over whatever else sounds; here it is only added to oneShots, and
        /// the volume scale is dropped.
        /// </summary>
        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
        public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
        /// <summary>
        /// Unity plays the clip from a temporary object at that point; this stub does nothing.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
        internal void Advance(float dt)
        {
            if (!playing || clip == null) return;
            time += dt * pitch;
            if (time >= clip.length) { if (loop) time -= clip.length; else { playing = false; time = 0; } }
        }
    }
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    // ---- colliders, rigidbodies, the character controller and ray tests
    public class PhysicMaterial : Object { }
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material, sharedMaterial;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
        /// <summary>
        /// Colliders are tested only as axis-aligned boxes. Spheres and capsules use their
        /// enclosing box, and a mesh collider uses a unit cube. Rotation is ignored because bounds
        /// scales the local box by the absolute lossy scale.
        /// </summary>
        internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
        public Bounds bounds
        {
            get
            {
                var b = LocalBounds; var s = transform.lossyScale;
                var size = Vector3.Scale(b.size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(b.center), size);
            }
        }
        public bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            float d;
            hit = new RaycastHit();
            // Unity reports the hit on the collider's real shape with a surface normal. Here the
            // hit is where the ray enters the bounds, and the normal is just the reversed ray
            // direction.
            if (!bounds.IntersectRay(ray, out d) || d > distance) return false;
            hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
            return true;
        }
        public Vector3 ClosestPointOnBounds(Vector3 p) { var b = bounds; return Vector3.Min(Vector3.Max(p, b.min), b.max); }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override Bounds LocalBounds { get { return new Bounds(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2)); } }
    }
    public class MeshCollider : Collider { public Mesh sharedMesh; }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
        public Vector3 center;
        public bool detectCollisions = true;
        [NonSerialized] Vector3 vel;
        // No terrain: the ground is flat at the height the controller last stood on.
        [NonSerialized] bool inAir;
        [NonSerialized] float ground;
        internal override Bounds LocalBounds { get { return new Bounds(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2)); } }
        public Vector3 velocity { get { return vel; } }
        public bool isGrounded { get { return !inAir; } }
        public CollisionFlags collisionFlags { get { return inAir ? CollisionFlags.None : CollisionFlags.Below; } }
        /// <summary>
        /// Unity stops the motion at other colliders; this stub moves freely. The one limit is a
        /// floor at the height held at the start of a grounded move. For example, grounded at y =
        /// 2, a move of (1, -0.5, 0) ends at y = 2 and stays grounded.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            if (!inAir) { ground = p.y; inAir = motion.y > 0; }
            p += motion;
            if (p.y <= ground) { p.y = ground; inAir = false; }
            transform.position = p;
            vel = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            return collisionFlags;
        }
        /// <summary>
        /// Unity adds gravity here and returns whether the controller is grounded. This stub drops
        /// the vertical speed, adds no gravity and always returns true.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            speed.y = 0;
            Move(speed * Time.deltaTime);
            vel = speed;
            return true;
        }
    }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true, freezeRotation, detectCollisions = true;
        public RigidbodyConstraints constraints;
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        /// <summary>
        /// Unity applies the force at the next physics step; here the velocity changes at once,
        /// using the fixed time step for Force and Acceleration.
        /// </summary>
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += f * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                default: velocity += f; break;
            }
        }
        public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f)); }
        public void AddRelativeForce(Vector3 f, ForceMode m) { AddForce(transform.TransformDirection(f), m); }
        /// <summary>
        /// Torque is ignored, and angularVelocity does not change.
        /// </summary>
        public void AddTorque(Vector3 t) { }
        public void AddExplosionForce(float force, Vector3 position, float radius) { AddExplosionForce(force, position, radius, 0f); }
        /// <summary>
        /// The upwards modifier is ignored, and the distance is measured to the body's position
        /// rather than to its collider. For example, at 5 from the centre with radius 10, the body
        /// gets half the force.
        /// </summary>
        public void AddExplosionForce(float force, Vector3 position, float radius, float up)
        {
            var d = transform.position - position;
            if (d.magnitude <= radius) AddForce(d.normalized * force * (1f - d.magnitude / radius));
        }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void Sleep() { }
        public void WakeUp() { }
    }
    public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static class Physics
    {
        public const int kDefaultRaycastLayers = -5;
        public const int DefaultRaycastLayers = -5;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            var k = (Math.Min(a.GetInstanceID(), b.GetInstanceID()), Math.Max(a.GetInstanceID(), b.GetInstanceID()));
            if (ignore) ignored.Add(k); else ignored.Remove(k);
        }
        public static bool IsIgnored(Collider a, Collider b)
        {
            return ignored.Contains((Math.Min(a.GetInstanceID(), b.GetInstanceID()), Math.Max(a.GetInstanceID(), b.GetInstanceID())));
        }

        public static bool Raycast(Ray r) { RaycastHit h; return Raycast(r.origin, r.direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray r, float distance) { RaycastHit h; return Raycast(r.origin, r.direction, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray r, float distance, int mask) { RaycastHit h; return Raycast(r.origin, r.direction, out h, distance, mask); }
        public static bool Raycast(Ray r, out RaycastHit hit) { return Raycast(r.origin, r.direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray r, out RaycastHit hit, float distance) { return Raycast(r.origin, r.direction, out hit, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray r, out RaycastHit hit, float distance, int mask) { return Raycast(r.origin, r.direction, out hit, distance, mask); }
        public static bool Raycast(Vector3 o, Vector3 d) { RaycastHit h; return Raycast(o, d, out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 o, Vector3 d, float distance) { RaycastHit h; return Raycast(o, d, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 o, Vector3 d, float distance, int mask) { RaycastHit h; return Raycast(o, d, out h, distance, mask); }
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit) { return Raycast(o, d, out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float distance) { return Raycast(o, d, out hit, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float distance, int mask)
        {
            var all = RaycastAll(new Ray(o, d), distance, mask);
            hit = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }
        public static RaycastHit[] RaycastAll(Ray r) { return RaycastAll(r, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray r, float distance) { return RaycastAll(r, distance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Vector3 o, Vector3 d, float distance, int mask) { return RaycastAll(new Ray(o, d), distance, mask); }
        public static RaycastHit[] RaycastAll(Ray r, float distance, int mask)
        {
            var hits = new List<RaycastHit>();
            foreach (var g in Scene.Live())
            {
                if (!g.active || (mask & (1 << g.layer)) == 0) continue;
                foreach (var c in g.GetComponents<Collider>())
                {
                    RaycastHit h;
                    if (c.enabled && !c.isTrigger && c.Raycast(r, out h, distance)) hits.Add(h);
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Linecast(Vector3 a, Vector3 b) { RaycastHit h; return Linecast(a, b, out h, DefaultRaycastLayers); }
        public static bool Linecast(Vector3 a, Vector3 b, int mask) { RaycastHit h; return Linecast(a, b, out h, mask); }
        public static bool Linecast(Vector3 a, Vector3 b, out RaycastHit hit) { return Linecast(a, b, out hit, DefaultRaycastLayers); }
        public static bool Linecast(Vector3 a, Vector3 b, out RaycastHit hit, int mask) { return Raycast(a, b - a, out hit, (b - a).magnitude, mask); }
        public static Collider[] OverlapSphere(Vector3 p, float radius) { return OverlapSphere(p, radius, DefaultRaycastLayers); }
        public static Collider[] OverlapSphere(Vector3 p, float radius, int mask)
        {
            return Scene.Live().Where(g => g.active && (mask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider>())
                .Where(c => c.enabled && (c.ClosestPointOnBounds(p) - p).magnitude <= radius).ToArray();
        }
        public static bool CheckSphere(Vector3 p, float radius) { return OverlapSphere(p, radius).Length > 0; }
        internal static void Reset() { ignored.Clear(); }
    }

    // ---- the camera: a plain perspective or orthographic projection
    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main
        {
            get { return Scene.Live().Where(g => g.active && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Scene.FindAll(typeof(Camera)).Cast<Camera>().ToArray(); } }
        public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }
        float HalfHeightAt(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        /// <summary>
        /// The projection always fills the whole screen and ignores the camera's rect, unlike
        /// Unity.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = transform.InverseTransformPoint(p);
            float h = HalfHeightAt(orthographic ? 1f : v.z);
            if (h == 0) h = 1e-6f;
            float sx = (v.x / (h * aspect) + 1f) * 0.5f * Screen.width;
            float sy = (v.y / h + 1f) * 0.5f * Screen.height;
            return new Vector3(sx, sy, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float h = HalfHeightAt(orthographic ? 1f : s.z);
            var v = new Vector3((s.x / Screen.width * 2f - 1f) * h * aspect, (s.y / Screen.height * 2f - 1f) * h, s.z);
            return transform.TransformPoint(v);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Ray ScreenPointToRay(Vector3 s)
        {
            if (orthographic)
            {
                var o = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
                return new Ray(o, transform.forward);
            }
            var near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
        public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(new Vector3(v.x * Screen.width, v.y * Screen.height, 0)); }
    }

    // ---- GUI and GUILayout in OnGUI: nothing is drawn; a button answers what the host set
    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyle() { }
        /// <summary>
        /// Unity copies the other style; this constructor copies nothing and leaves the defaults.
        /// </summary>
        public GUIStyle(GUIStyle other) { }
        /// <summary>
        /// Unity looks the name up in the current skin; here any name gives a new default style.
        /// </summary>
        public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
    }
    public class GUIStyleState { public Color textColor = Color.white; public Texture2D background; }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle();
    }
    public class GUIContent
    {
        public string text; public Texture image; public string tooltip;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }
    public sealed class GUILayoutOption { }
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static bool enabled = true, changed;
        public static int depth;
        // The buttons that the host makes answer true (by their text), as a player's click would.
        public static readonly HashSet<string> pressed = new HashSet<string>();
        internal static bool Pressed(string text) { return text != null && pressed.Contains(text); }

        public static void Label(Rect r, string text) { }
        public static void Label(Rect r, string text, GUIStyle s) { }
        public static void Label(Rect r, Texture t) { }
        public static void Label(Rect r, GUIContent c) { }
        public static void Label(Rect r, GUIContent c, GUIStyle s) { }
        public static void Box(Rect r, string text) { }
        public static void Box(Rect r, string text, GUIStyle s) { }
        public static void Box(Rect r, GUIContent c) { }
        public static void DrawTexture(Rect r, Texture t) { }
        public static void DrawTexture(Rect r, Texture t, ScaleMode m) { }
        public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha) { }
        public static bool Button(Rect r, string text) { return Pressed(text); }
        public static bool Button(Rect r, string text, GUIStyle s) { return Pressed(text); }
        /// <summary>
        /// Image buttons never report a press, since GUI.pressed is matched by text.
        /// </summary>
        public static bool Button(Rect r, Texture t) { return false; }
        public static bool Button(Rect r, Texture t, GUIStyle s) { return false; }
        public static bool Button(Rect r, GUIContent c) { return Pressed(c.text); }
        public static bool Toggle(Rect r, bool v, string text) { return v; }
        public static string TextField(Rect r, string text) { return text; }
        public static string TextField(Rect r, string text, int max) { return text; }
        public static string PasswordField(Rect r, string text, char mask) { return text; }
        public static float HorizontalSlider(Rect r, float v, float a, float b) { return v; }
        /// <summary>
        /// The window function runs at once, and the rectangle comes back unchanged, so a window
        /// cannot be dragged.
        /// </summary>
        public static Rect Window(int id, Rect r, WindowFunction f, string title) { f(id); return r; }
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }
        public static void BeginGroup(Rect r) { }
        public static void EndGroup() { }
    }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool e) { return new GUILayoutOption(); }
        public static void Label(string text, params GUILayoutOption[] o) { }
        public static void Label(string text, GUIStyle s, params GUILayoutOption[] o) { }
        public static void Label(Texture t, params GUILayoutOption[] o) { }
        public static void Box(string text, params GUILayoutOption[] o) { }
        public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Pressed(text); }
        public static bool Button(string text, GUIStyle s, params GUILayoutOption[] o) { return GUI.Pressed(text); }
        public static bool Toggle(bool v, string text, params GUILayoutOption[] o) { return v; }
        public static string TextField(string text, params GUILayoutOption[] o) { return text; }
        public static string TextField(string text, int max, params GUILayoutOption[] o) { return text; }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void BeginHorizontal(GUIStyle s, params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] o) { }
        public static void BeginVertical(GUIStyle s, params GUILayoutOption[] o) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 p, params GUILayoutOption[] o) { return p; }
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect r, GUI.WindowFunction f, string title, params GUILayoutOption[] o) { f(id); return r; }
    }
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 c, float r) { }
        public static void DrawSphere(Vector3 c, float r) { }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawIcon(Vector3 c, string name) { }
        public static void DrawCube(Vector3 c, Vector3 s) { }
        public static void DrawWireCube(Vector3 c, Vector3 s) { }
    }
    public static class Resources
    {
        /// <summary>
        /// Resources.Load always returns null here, so no asset is ever loaded from a path, unlike
        /// Unity.
        /// </summary>
        public static Object Load(string path) { return null; }
        public static Object Load(string path, Type t) { return null; }
        public static void UnloadUnusedAssets() { }
    }
}
