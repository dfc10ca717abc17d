// Plain stand-in for the engine's object model: objects, game objects, components, behaviours,
// transforms and coroutines. Messages are sent by the Engine class; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public Object() { }

        // Named placeholder for art and sound (textures, sprites, clips) made by the example.
        public Object(string name) { objectName = name; }

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return Alive(o); }

        public override bool Equals(object o) { return o is Object x ? this == x : o == null && !Alive(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj)) Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Unity only honours DontDestroyOnLoad for root GameObjects and warns otherwise; this
            // stub instead marks the root of whatever hierarchy the object is in.
            if (go) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Copy(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy(original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) return t;
            return null;
        }

        internal Object CloneShallow() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool keep;
        internal bool asset;
        internal List<Component> components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : base(name)
        {
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (!Engine.building && !asset && activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        // This object first, then its children depth first; children that are switched off are
        // skipped.
        public T GetComponentInChildren<T>()
        {
            // Unity returns a component only from an active GameObject, so an inactive caller
            // yields nothing there. Here the caller's own components are checked whatever its
            // state, and a child is skipped only when its own flag is off.
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.active) continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's GameObject.Find also accepts a '/'-separated
            // path.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        // Engine components deep-copy their own state here when a hierarchy is instantiated.
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy && !gameObject.asset)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal override void Cloned()
        {
            awoken = false;
            started = false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Pending p = new Engine.Pending { owner = this, routine = routine };
            Engine.Step(p);
            return new Coroutine();
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Coroutine { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        public Vector3 position
        {
            // localScale plays no part in position or in the position setter; in Unity a parent's
            // scale also scales its children's local positions.
            get { return parentT == null ? localPos : parentT.position + parentT.rotation * localPos; }
            set { localPos = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }

        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir);
        }

        public Transform parent { get { return parentT; } set { SetParent(value); } }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            if (parentT != null) parentT.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
        }

        public Transform root { get { return parentT == null ? this : parentT.root; } }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is ignored, so nothing is added; Unity adds the required component
        /// when the behaviour is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
