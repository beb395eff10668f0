// Stand-in for the Unity engine (UnityEngine): the object model, GameObject, Component, Transform,
// Behaviour, MonoBehaviour and the plain components the game's scripts use. Only what they call,
// working for real on the frame loop in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False for null or destroyed objects, as in Unity.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// This stub casts the original to GameObject, so a component or other object passed in
        /// throws InvalidCastException. Unity's Instantiate accepts any Object and clones a
        /// component along with its whole GameObject.
        /// </summary>
        public static Object Instantiate(Object original) => Host.Clone((GameObject)original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Host.Clone((GameObject)original, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Activate();
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Object =>
            Host.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.roots.Add(this);
        }

        /// <summary>The active object of that name in the scene, or null.</summary>
        public static GameObject Find(string name) => Host.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Activate();
            else Deactivate();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var found = GetComponent<T>();
            return found != null ? found : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (live) Host.Enable(c);
            return c;
        }

        /// <summary>Awake (once) and OnEnable for each component when the object becomes active in the scene.</summary>
        internal void Activate()
        {
            if (live || Host.building || !activeInHierarchy || !Host.InScene(this)) return;
            live = true;
            foreach (var c in components.ToArray()) Host.Enable(c);
            foreach (var child in transform.children.ToArray()) child.gameObject.Activate();
        }

        /// <summary>
        /// In this stub, going inactive only clears the live flag down the hierarchy and calls no
        /// OnDisable. Unity calls OnDisable on each enabled script when its object becomes
        /// inactive.
        /// </summary>
        void Deactivate()
        {
            live = false;
            foreach (var child in transform.children) child.gameObject.Deactivate();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 worldPosition;

        /// <summary>The world position; the children move along.</summary>
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                var delta = value - worldPosition;
                worldPosition = value;
                foreach (var child in children) child.position += delta;
            }
        }

        /// <summary>
        /// In this stub rotation is a plain field, so setting it turns neither the children nor
        /// their positions. In Unity, rotating a parent carries its children around with it.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Transform parent => parentTransform;

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Host.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Host.roots.Add(gameObject);
        }

        /// <summary>Turns the forward axis toward the target, keeping the object upright.</summary>
        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
            if (flat == 0 && d.y == 0) return;
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, flat) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.routines.Add(c);
            Host.Advance(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Send(this, methodName));

        public void StopAllCoroutines() => Host.routines.ForEach(c => c.done |= c.owner == this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.calls.Add(new Host.Call { owner = this, method = methodName, at = Host.time + time, repeat = repeatRate });
    }

    public class ScriptableObject : Object { }

    public class Camera : Behaviour
    {
        public float depth;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Host.All().Where(g => g.live && g.tag == "MainCamera")
            .SelectMany(g => g.components).OfType<Camera>().FirstOrDefault(c => c.enabled);
    }

    public class Collider : Component { }

    public class Rigidbody : Component { }

    public class AudioClip : Object { }
}
