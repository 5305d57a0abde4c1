// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) and coroutines. Lifecycle and timing live in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object, or a component of one, compares equal to null, as in Unity.
        static bool IsNull(Object o) => o is null || o.destroyed || (o is Component c && c.gameObject.destroyed);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(GameObject obj, float t = 0f) => Engine.Destroy(obj, t);
        /// <summary>
        /// The rotation argument is ignored in this stub, whereas Unity gives the clone that
        /// rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position);
        public static void DontDestroyOnLoad(GameObject target) => target.dontDestroy = true;
        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => Engine.All<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy, prefab;

        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!prefab) Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && !prefab && !Engine.loading) Engine.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour m && !prefab && !Engine.loading && activeInHierarchy) Engine.Wake(m);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null && child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Active objects by a path of names, such as "HealthUI/Heart1".</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            return Engine.All<Transform>().FirstOrDefault(t =>
            {
                for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != names[i]) return false;
                return true;
            })?.gameObject;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.All<Transform>().FirstOrDefault(t => t.CompareTag(tag))?.gameObject;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal virtual Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) Engine.Send(m, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// In this stub right and up are fixed world axes, whereas Unity turns them with the
        /// transform's rotation.
        /// </summary>
        public Vector3 right => Vector3.right;
        public Vector3 up => Vector3.up;

        public Vector3 position
        {
            // World position here is just the sum of local positions up the parent chain, whereas
            // Unity also applies each parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// This stub always moves in world space, whereas Unity's Translate(Vector3) moves along
        /// the transform's own axes by default.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
