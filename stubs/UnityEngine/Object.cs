// Stand-in for the game engine (UnityEngine, version-4 API), not the engine: objects, components and
// transforms, with only the members that src/ and the start call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool dead;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.dead;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj) Engine.doomed.Add((obj, Time.time + t));
        }

        public static Object Instantiate(Object original) => Engine.Clone(original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var o = Instantiate(original);
            var t = o is GameObject g ? g.transform : ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
            return o;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so asking for GameObject finds nothing; Unity returns
            // the scene's game objects.
            var found = Engine.Scene<Component>().Where(type.IsInstanceOfType).ToArray();
            var all = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, all, found.Length);
            return all;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            comps.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)comps[0];
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider2D collider2D => GetComponent<Collider2D>();

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the engine's next wake-up pass, at the next Frame, Load or
            // Instantiate; Unity calls it inside AddComponent.
            var c = new T { gameObject = this };
            comps.Add(c);
            if (c is MonoBehaviour b) Engine.waking.Add(b);
            return c;
        }

        public T GetComponent<T>() where T : Component => comps.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
        public AudioSource audio => gameObject.audio;
        public Renderer renderer => gameObject.renderer;
        public Collider2D collider2D => gameObject.collider2D;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get;
            // Setting parent keeps localPosition, so the world position moves; Unity keeps the
            // world position.
            set { field?.children.Remove(this); field = value; value?.children.Add(this); }
        }

        /// <summary>In the world: a child moves with its parent and is mirrored by its scale.</summary>
        public Vector3 position
        {
            // Rotation plays no part, as if every parent were unrotated; Unity rotates the child's
            // offset with its parent.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.localScale);
            set => localPosition = parent == null ? value
                : Vector3.Scale(value - parent.position, new Vector3(1 / parent.localScale.x, 1 / parent.localScale.y, 1 / parent.localScale.z));
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
