// Stand-in for Unity (UnityEngine): objects, game objects, components, transforms and the script
// base class, with plain behaviour and nothing drawn. The player loop that drives them is Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// Copies a game object, its children and their components; a field or array item that
        /// points into the copied tree points at the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied here, and a Component throws InvalidCastException,
            // whereas Unity copies its game object and returns the copied component. Components
            // are shallow clones that keep non-serialized field values, where Unity copies only
            // serialized fields.
            var source = (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(source, map, null);
            foreach (var c in map.Values.OfType<Component>())
                Remap(c, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(source.activeSelf);
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject g, Dictionary<Object, Object> map, Transform parent)
        {
            var n = new GameObject(g.name) { tag = g.tag };
            n.transform.parent = parent;
            n.self = parent != null && g.self;
            n.transform.localPosition = g.transform.localPosition;
            n.transform.lr = g.transform.lr;
            map[g] = n;
            map[g.transform] = n.transform;
            foreach (var c in g.comps)
            {
                var k = (Component)c.MemberwiseClone();
                k.go = n;
                k.awoken = k.started = false;
                n.comps.Add(k);
                map[c] = k;
            }
            foreach (var child in g.transform.children.ToList())
                Copy(child.go, map, n.transform);
            return n;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Only fields that hold an Object or an Object[] are pointed at the copies here, and
            // lists keep the originals, while Unity also remaps references inside serialized
            // lists.
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var copy))
                        f.SetValue(c, copy);
                    else if (value is Object[] items)
                    {
                        items = (Object[])items.Clone();
                        for (int i = 0; i < items.Length; i++)
                            if (items[i] is not null && map.TryGetValue(items[i], out copy))
                                items[i] = copy;
                        f.SetValue(c, items);
                    }
                }
        }

        /// <summary>
        /// A Component here throws InvalidCastException, unlike Unity, where Destroy removes just
        /// that component.
        /// </summary>
        public static void Destroy(Object obj) => Host.Destroy((GameObject)obj);

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();

        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal bool self = true, kept;
        internal readonly List<Component> comps = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            Host.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == self)
                return;
            bool was = activeInHierarchy;
            self = value;
            Host.ActiveChanged(this, was);
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T));
            c.go = this;
            comps.Add(c);
            if (!Host.building && activeInHierarchy)
                Host.Awaken(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var c in comps.ToList())
                received |= Host.Send(c, methodName, value);
            if (!received)
                Console.WriteLine($"SendMessage {methodName} has no receiver!");
        }

        /// <summary>
        /// Only an exact name matches here, while Unity also accepts a path of names joined by
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        /// <summary>
        /// Read-only here, while Unity also lets a component set its game object's tag.
        /// </summary>
        public string tag => go.tag;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                if (awoken && go.activeInHierarchy)
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(this, routine);

        public void StopCoroutine(IEnumerator routine) => Host.coroutines.RemoveAll(c => c.routine == routine);

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        public static void print(object message) => Console.WriteLine(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float at;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>A local pose under the parent; children move with their parent. No scale.</summary>
    public sealed class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion lr = Quaternion.identity;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? lr : up.rotation * lr;
            set => lr = up == null ? value.normalized : Quaternion.Inverse(up.rotation) * value.normalized;
        }

        public Quaternion localRotation { get => lr; set => lr = value.normalized; }

        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value.x, value.y, value.z); }

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class SerializeField : Attribute { }
}
