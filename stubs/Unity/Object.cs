// A plain stand-in for the Unity engine: objects, components and behaviours, no hierarchy.
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj, Host.time + t));

        /// <summary>
        /// Only a GameObject is accepted here, and a component throws on the cast. Unity keeps the
        /// component's object instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // Clones tag, layer, active state and a member-wise copy of each component.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            foreach (var component in original.components)
            {
                // This is a shallow copy, so references to the original's components still point
                // there, where Unity redirects them to the clone. Awake also waits for the next
                // frame, not Instantiate as in Unity.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // A destroyed object is false and equal to null, as in Unity.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object obj ? this == obj : other is null && !this;

        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public Transform transform => (Transform)components[0];

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Adding a RectTransform replaces the transform, as on a UI object.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is RectTransform rect)
            {
                rect.position = transform.position;
                components[0] = rect;
            }
            else
            {
                components.Add(component);
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
