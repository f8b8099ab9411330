// Stand-in for the Unity engine (UnityEngine.Object, GameObject, components and transforms):
// a plain headless object model that lets the game's scripts build and run on .NET. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        internal readonly int Id = ++_nextId;
        internal bool Destroyed;
        private string _name = "";

        public string name
        {
            get { return _name; }
            set { _name = value ?? ""; }
        }

        public override string ToString() => name;

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Destroyed;

        public static implicit operator bool(Object o) => Alive(o);

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = Alive(a), aliveB = Alive(b);
            if (!aliveA || !aliveB) return aliveA == aliveB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => Id;

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Clone(original, parent);

        public static void Destroy(Object obj)
        {
            if (Alive(obj)) Host.DestroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (GameObject go in Host.SceneObjects.ToArray())
            {
                if (!go.activeInHierarchy || go.Destroyed) continue;
                if (go is T g) result.Add(g);
                foreach (Component c in go.Components) if (c is T t && !c.Destroyed) result.Add(t);
            }
            return result.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool IsAsset;
        private bool _activeSelf = true;

        /// <summary>
        /// Any string is taken as a tag here, unlike Unity, where setting a tag that is not defined
        /// in the project throws.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            IsAsset = Host.BuildingAssets > 0;
            if (!IsAsset) Host.SceneObjects.Add(this);
            // Every GameObject gets a RectTransform here, unlike Unity, where objects outside the
            // UI carry a plain Transform.
            transform = new RectTransform();
            Attach(transform);
            foreach (Type type in components) AddComponent(type);
        }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject._activeSelf) return false;
                }
                return true;
            }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            component.name = name;
            Components.Add(component);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            Host.Wake(new[] { component });
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in Components) if (c is T t && !c.Destroyed) return t;
            return default(T);
        }

        public T[] GetComponents<T>() => Components.Where(c => !c.Destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(transform, result, includeInactive);
            return result.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> result, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.Components) if (c is T x && !c.Destroyed) result.Add(x);
            foreach (Transform child in t.Children.ToArray()) Collect(child, result, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            var before = Host.ActiveStates(this);
            _activeSelf = value;
            Host.ActivationChanged(before);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only, unlike Unity, which reads a name containing '/' as a
            // path through the hierarchy.
            return Host.SceneObjects.FirstOrDefault(g => !g.Destroyed && g.name == name && g.activeInHierarchy);
        }

        internal void SendMessage(string method, object argument = null)
        {
            foreach (Component c in Components.ToArray())
            {
                if (c is MonoBehaviour b && !c.Destroyed) Messages.Call(b, method, argument);
            }
        }
    }

    public class Component : Object
    {
        internal bool Awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string value) => gameObject.tag == value;
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;
        internal bool EnabledCalled;
        internal bool Started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (Awoken && gameObject.activeInHierarchy) CallEnabled(value);
            }
        }

        /// <summary>Sends OnEnable or OnDisable to a MonoBehaviour whose enabled state changes.</summary>
        internal void CallEnabled(bool value)
        {
            if (EnabledCalled == value || !(this is MonoBehaviour b)) return;
            EnabledCalled = value;
            Messages.Call(b, value ? "OnEnable" : "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.Coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => coroutine.Done = true;

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.Coroutines) if (c.Owner == this) c.Done = true;
        }
    }

    public class Transform : Component
    {
        [SerializeField] internal Vector3 LocalPosition;
        [SerializeField] internal Quaternion LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 LocalScale = Vector3.one;
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition
        {
            get { return LocalPosition; }
            set { LocalPosition = value; }
        }

        public Vector3 position
        {
            // World position here is just the sum of the parents' local positions; parent rotation
            // and scale are ignored, unlike Unity, which applies the full parent transform.
            get { return _parent == null ? LocalPosition : _parent.position + LocalPosition; }
            set { LocalPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion rotation
        {
            // Rotation here is the local rotation, unlike Unity, where rotation is the world
            // rotation that includes the parents' rotations.
            get { return LocalRotation; }
            set { LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return LocalScale; }
            set { LocalScale = value; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount => Children.Count;
        public Transform GetChild(int index) => Children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            var before = Host.ActiveStates(gameObject);
            _parent?.Children.Remove(this);
            _parent = newParent;
            newParent?.Children.Add(this);
            // Only the world position is kept here; unlike Unity, the world rotation and scale are
            // not kept.
            if (worldPositionStays) position = world;
            Host.ActivationChanged(before);
        }

        internal void Detach()
        {
            _parent?.Children.Remove(this);
            _parent = null;
        }

        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            _parent.Children.Remove(this);
            _parent.Children.Insert(Math.Max(0, Math.Min(index, _parent.Children.Count)), this);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>Screen area in pixels that the host gives a UI element (for taps and clicks).</summary>
        public Rect ScreenRect;
        /// <summary>
        /// A plain field that moves nothing here, unlike Unity, where setting anchoredPosition
        /// moves the element.
        /// </summary>
        public Vector2 anchoredPosition;
    }
}
