// Plain stand-in for the engine's built-in components: camera, rigidbody, colliders and rays,
// animation, animator, sound, renderer, particles and the navigation agent. No rendering, no physics
// solver, no real sound: what the scripts' results rest on is computed, the rest is recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum PlayMode { StopSameLayer, StopAll }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14
    }

    public class Texture : Object
    {
        public Texture(string name) : base(name) { }
    }

    public class Texture2D : Texture
    {
        public Texture2D(string name) : base(name) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) : base(name) { }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) : base(name) { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                // Only the object's activity is checked, not whether the Camera itself is enabled;
                // Unity's Camera.main takes the first enabled camera tagged MainCamera.
                GameObject go = Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        // A plain perspective projection of the point in front of the camera, in pixels.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            // Depth is floored at 0.01 before the divide, so a point at or behind the camera is
            // scaled by 100 rather than projected as Unity does.
            float scale = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f) / Mathf.Max(local.z, 0.01f);
            return new Vector3(Screen.width / 2f + local.x * scale, Screen.height / 2f + local.y * scale, local.z);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        internal void Move(float dt)
        {
            // Only gravity and velocity move the body, once per frame step; nothing collides or
            // pushes back, unlike Unity's physics.
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            Vector3 step = velocity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) step.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) step.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) step.z = 0f;
            transform.position += step;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public ContactPoint[] contacts;

        public Transform transform { get { return gameObject.transform; } }

        // What the other object (hit) reports to self: the contact at the middle of the two.
        internal Collision(GameObject hit, GameObject self)
        {
            gameObject = hit;
            collider = hit.GetComponentInChildren<Collider>();
            // The contact is the midpoint of the two object origins, and the collider is the first
            // found under the other object, not the touching surface Unity reports.
            contacts = new[] { new ContactPoint { point = (hit.transform.position + self.transform.position) / 2f } };
        }
    }

    public abstract class Collider : Behaviour
    {
        public Vector3 center;

        protected Vector3 WorldCenter { get { return transform.position + transform.rotation * center; } }

        // Distance along the ray (unit direction) to the surface, or -1 on a miss.
        internal abstract float Intersect(Vector3 origin, Vector3 dir);

        internal static float Sphere(Vector3 origin, Vector3 dir, Vector3 c, float r)
        {
            Vector3 m = origin - c;
            float b = Vector3.Dot(m, dir), q = Vector3.Dot(m, m) - r * r;
            if (q > 0f && b > 0f) return -1f;
            float disc = b * b - q;
            if (disc < 0f) return -1f;
            // A ray starting inside the sphere hits at distance 0; Unity's raycasts skip colliders
            // that contain the origin. The capsule and box tests do the same.
            return Mathf.Max(0f, -b - Mathf.Sqrt(disc));
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Intersect(Vector3 origin, Vector3 dir) { return Sphere(origin, dir, WorldCenter, radius); }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override float Intersect(Vector3 origin, Vector3 dir)
        {
            Vector3 axis = transform.rotation * (direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward);
            float half = Mathf.Max(0f, height / 2f - radius);
            Vector3 a = WorldCenter - axis * half, b = WorldCenter + axis * half;
            float best = -1f;
            foreach (float t in new[] { Sphere(origin, dir, a, radius), Sphere(origin, dir, b, radius), Cylinder(origin, dir, a, axis, half * 2f) })
                if (t >= 0f && (best < 0f || t < best)) best = t;
            return best;
        }

        float Cylinder(Vector3 origin, Vector3 dir, Vector3 a, Vector3 axis, float length)
        {
            Vector3 m = origin - a;
            Vector3 d = dir - axis * Vector3.Dot(dir, axis), mp = m - axis * Vector3.Dot(m, axis);
            float qa = Vector3.Dot(d, d), qb = 2f * Vector3.Dot(d, mp), qc = Vector3.Dot(mp, mp) - radius * radius;
            if (qa < 1e-8f) return -1f;
            float disc = qb * qb - 4f * qa * qc;
            if (disc < 0f) return -1f;
            float t = (-qb - Mathf.Sqrt(disc)) / (2f * qa);
            if (t < 0f) t = qc <= 0f ? 0f : -1f;
            if (t < 0f) return -1f;
            float along = Vector3.Dot(m + dir * t, axis);
            return along >= 0f && along <= length ? t : -1f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override float Intersect(Vector3 origin, Vector3 dir)
        {
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (origin - WorldCenter), d = inv * dir;
            float near = 0f, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2f, size.y / 2f, size.z / 2f };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < -hs[i] || os[i] > hs[i]) return -1f;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return -1f;
            }
            return near;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>
        /// The default mask includes every layer, Ignore Raycast too, where Unity defaults to
        /// Physics.DefaultRaycastLayers, which leaves that layer out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.MaxValue, int layerMask = ~0)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.MaxValue, int layerMask = ~0)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider c in go.components.OfType<Collider>())
                {
                    if (!c.enabled) continue;
                    float t = c.Intersect(origin, dir);
                    if (t >= 0f && t <= maxDistance && t < best)
                    {
                        best = t;
                        hitInfo = new RaycastHit { point = origin + dir * t, distance = t, collider = c };
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1f;

        public AnimationClip(string name, float length) : base(name) { this.length = length; }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float normalizedTime;
        public bool enabled;

        public float length { get { return clip.length; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string animation)
        {
            CrossFade(animation, 0f, PlayMode.StopAll);
            return this[animation] != null;
        }

        // The other clips stop and rewind; the chosen one plays on from its current time.
        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            // fadeLength and mode are ignored, so the switch is instant and every other clip
            // stops, where Unity blends and by default stops only the same layer.
            AnimationState target = this[animation];
            if (target == null) return;
            foreach (AnimationState s in states)
                if (s != target && s.enabled)
                {
                    s.enabled = false;
                    s.normalizedTime = 0f;
                }
            target.enabled = true;
        }

        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in states.Where(s => s.enabled))
            {
                // Every clip stops at its end as if none loops; Unity follows the state's wrap
                // mode.
                s.normalizedTime += dt * s.speed / s.length;
                if (s.normalizedTime >= 1f || s.normalizedTime < 0f)
                {
                    s.enabled = false;
                    s.normalizedTime = 0f;
                }
            }
        }

        internal override void Cloned()
        {
            base.Cloned();
            states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, normalizedTime = s.normalizedTime, enabled = s.enabled }).ToList();
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

        public IEnumerable<KeyValuePair<string, bool>> Bools { get { return bools.OrderBy(p => p.Key); } }

        internal override void Cloned()
        {
            base.Cloned();
            bools = new Dictionary<string, bool>(bools);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
            // Nothing is heard, and isPlaying stays true until Stop, while Unity clears it when a
            // non-looping clip ends.
            if (clip != null) Engine.Played.Add(clip.name);
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Engine.Played.Add(clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) Engine.Played.Add(clip.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override void Cloned() { material = new Material { color = material.color }; }
    }

    public class ParticleSystem : Component
    {
        public int emitted;

        public void Emit(int count) { emitted += count; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public bool hasPath;
        public bool isStopped;

        public bool isOnNavMesh { get { return enabled && gameObject.activeInHierarchy; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void Stop() { isStopped = true; }

        public void Resume() { isStopped = false; }

        // Straight toward the destination at speed, facing the way it goes.
        internal void Move(float dt)
        {
            // The agent moves in a straight line at full speed and snaps to its heading, with none
            // of Unity's avoidance, acceleration or turn rate.
            if (!enabled || !hasPath || isStopped || speed <= 0f) return;
            Vector3 to = destination - transform.position;
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * dt);
        }
    }
}
