// Stands in for the Unity engine (no renderer): scene objects, components and the messages
// that the player loop sends them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool Dead => false;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Clone();
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
        }

        // Deferred to the end of the frame, as the engine does.
        public static void Destroy(Object obj) => PlayerLoop.destroyed.Add((GameObject)obj);

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        public string name, tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed, prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        /// <summary>Stand-in only: a prefab is kept out of the scene; Instantiate puts copies in.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        internal override bool Dead => destroyed;

        internal bool InScene
        {
            get
            {
                Transform root = transform;
                while (root.parent is not null) root = root.parent;
                return !destroyed && !root.gameObject.prefab;
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// Any tag string is searched here, giving an empty array where Unity throws for a tag that
        /// is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            PlayerLoop.objects.Where(o => o.tag == tag && o.InScene).ToArray();

        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name) { tag = tag };
            // Field values are copied as they are, so a reference to another object in the copied
            // hierarchy still points at the original. Unity points such references at the copies.
            copy.components = components.Select(c => c.Copy(copy)).ToList();
            copy.transform = (Transform)copy.components[0];
            foreach (Transform child in transform.children)
            {
                Transform kid = child.gameObject.Clone().transform;
                kid.parentTransform = copy.transform;
                copy.transform.children.Add(kid);
            }
            return copy;
        }
    }

    public class MissingReferenceException : System.Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// Here a component counts as destroyed only with its object. Destroy casts to GameObject
        /// and throws on a component, whereas Unity can destroy a component alone.
        /// </summary>
        internal override bool Dead => gameObject.destroyed;

        // A new instance with this one's field values, pointing at its new object.
        internal virtual Component Copy(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        // No rotation or scale is applied: the world position is the parent's plus the local one.
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        // Keeps the world position and adds this transform as the last child.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => localPosition += translation;

        internal override Component Copy(GameObject owner)
        {
            Transform copy = (Transform)base.Copy(owner);
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        // Switching a destroyed component throws, as in the engine.
        public bool enabled { get => on; set => on = Dead ? throw new MissingReferenceException(GetType().Name + " has been destroyed") : value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);

        // Messages are called by name, whatever their access, as the engine does.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        internal override Component Copy(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy(owner);
            copy.started = false;
            return copy;
        }
    }
}
