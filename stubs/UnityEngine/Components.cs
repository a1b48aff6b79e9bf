// Stand-in for the engine's built-in components (UnityEngine): colliders and physics queries, sound,
// animation, camera, GUI textures, renderers. Nothing is drawn or heard: each keeps the state the
// scripts set and read. Own code, written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Bounds: a box at its transform's position, sized by its scale.
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal Vector3 min { get { return transform.position - Half(); } }
        internal Vector3 max { get { return transform.position + Half(); } }

        Vector3 Half()
        {
            Vector3 s = transform.lossyScale;
            return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = min, b = max, c = other.min, d = other.max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }

        internal float DistanceTo(Vector3 p)
        {
            Vector3 a = min, b = max;
            Vector3 nearest = new Vector3(Mathf.Clamp(p.x, a.x, b.x), Mathf.Clamp(p.y, a.y, b.y), Mathf.Clamp(p.z, a.z, b.z));
            return Vector3.Distance(nearest, p);
        }

        // Distance along the ray to the box, or -1 when it misses.
        internal float Cast(Ray ray)
        {
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside the box hits at distance 0 here; Unity's raycasts don't
            // report a collider the ray starts inside.
            return near <= far ? near : -1;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Host.Colliders().Where(c => c.DistanceTo(position) <= radius).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float best = distance;
            foreach (Collider c in Host.Colliders())
            {
                float t = c.Cast(ray);
                if (t < 0 || t > best) continue;
                best = t;
                hitInfo.collider = c;
            }
            return hitInfo.collider != null;
        }
    }

    // Velocity only: nothing integrates it here.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        // Weaker with distance, none beyond radius; the blast centre is taken upwardsModifier lower.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius) return;
            Vector3 from = explosionPosition - new Vector3(0, upwardsModifier, 0);
            // The change goes straight into velocity, ignoring mass and the time step; in Unity
            // the default ForceMode.Force scales it by mass and the physics step.
            velocity = velocity + (transform.position - from).normalized * (explosionForce * (1 - distance / explosionRadius));
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        /// <summary>
        /// isPlaying stays true from here on; in Unity it turns false when the clip ends or Stop is
        /// called.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // The name of the clip playing, or null.
        public string playing { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                // Any name gets a fresh state here; Unity returns null for a name with no clip.
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        internal override Component CopyFor()
        {
            Animation copy = (Animation)base.CopyFor();
            copy.states = new Dictionary<string, AnimationState>();
            return copy;
        }

        public bool Play() { return clip && Play(clip.name); }
        public bool Play(string animation) { playing = animation; return true; }
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { playing = null; }
    }

    public enum TransparencySortMode { Default, Perspective, Orthographic }

    // One perspective projection with a 60° vertical field of view.
    public class Camera : Behaviour
    {
        public TransparencySortMode transparencySortMode;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.camera).FirstOrDefault(c => c && c.enabled); }
        }

        public static Camera mainCamera { get { return main; } }

        float Focal() { return Screen.height / 2f / (float)Math.Tan(Math.PI / 6); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.rotation.inverse * (position - transform.position);
            float f = Focal();
            return new Vector3(Screen.width / 2f + c.x / c.z * f, Screen.height / 2f + c.y / c.z * f, c.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float f = Focal();
            Vector3 d = new Vector3((position.x - Screen.width / 2f) / f, (position.y - Screen.height / 2f) / f, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Texture : Object { }

    // The inset, in pixels, placed at the transform's viewport position.
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            Rect r = pixelInset;
            r.x += transform.position.x * Screen.width;
            r.y += transform.position.y * Screen.height;
            return r.Contains(screenPosition);
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }

        /// <summary>
        /// The count is set straight to 1 and never grows; in Unity it follows the particles
        /// actually emitted.
        /// </summary>
        public void Play() { isPlaying = true; particleCount = 1; }
        public void Stop() { isPlaying = false; }
        public void Clear() { particleCount = 0; }
    }
}
