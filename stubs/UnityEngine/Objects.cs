// Stand-in for the Unity engine's objects and components: only the members that the game's scripts
// call, and a sphere radius on colliders for the stand-in contacts.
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

        /// <summary>A destroyed object compares equal to null, as the engine's does.</summary>
        public static bool operator ==(Object a, Object b) =>
            a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object FindObjectOfType(Type type) => Found(type).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Found(type).ToArray();
            var array = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return array;
        }

        static IEnumerable<Component> Found(Type type) =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.parts).Where(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> parts = new List<Component>();
        /// <summary>
        /// Any string is taken as a tag here, unlike Unity, which throws when a tag not defined in
        /// the project is set.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            parts.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake();
        }

        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => parts.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        Component Add(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in need.types)
                    if (!parts.Any(t.IsInstanceOfType)) Add(t);
            var part = (Component)Activator.CreateInstance(type);
            part.gameObject = this;
            parts.Add(part);
            // Awake and OnEnable wait for the next Engine.Wake here, unlike Unity, which calls
            // them inside AddComponent when the object is active.
            if (part is Behaviour b) Engine.Behaviours.Add(b);
            return part;
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        /// <summary>Itself first, then its active children.</summary>
        public T GetComponentInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.Where(c => c.gameObject.activeInHierarchy)
                .Select(c => c.GetComponentInChildren<T>()).Where(c => c != null)).FirstOrDefault();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform above;
        Vector3 offset;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>A child keeps its offset from its parent, in world axes, when the parent moves.</summary>
        public Transform parent
        {
            get => above;
            set
            {
                var at = position;
                above?.children.Remove(this);
                above = value;
                value?.children.Add(this);
                position = at;
            }
        }

        public Vector3 position
        {
            // The offset is never turned by the parent's rotation, and rotation is not inherited,
            // unlike Unity, where a child turns with its parent.
            get => above == null ? offset : above.position + offset;
            set => offset = above == null ? value : value - above.position;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake, on, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Begin(this, routine);
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public string state;

        /// <summary>
        /// Only records the name, with no animation played, unlike Unity's Animator, which switches
        /// to that state.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class RequireComponent : Attribute
    {
        public readonly Type[] types;

        public RequireComponent(params Type[] types)
        {
            this.types = types;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;

        /// <summary>Clamped to 0..1, as the engine's is.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            // Always returns true and needs no NavMesh, unlike Unity, whose agent must stand on a
            // baked NavMesh for this to succeed.
            destination = target;
            return true;
        }

        /// <summary>Walks straight towards the destination while enabled.</summary>
        void Update()
        {
            if (destination.HasValue)
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
        }
    }
}
