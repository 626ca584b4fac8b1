// Stand-in for Unity's engine (not Unity's code): objects, components and transforms, only the
// members that the game's scripts and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the frame's end.
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);

        /// <summary>
        /// Only the components are copied here, not child objects; Unity's Instantiate clones the
        /// whole hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => Engine.Instantiate(original);

        // Active scene objects and their components of type T.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
    }

    public class MissingReferenceException : System.Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new();
        readonly Transform _transform;

        public GameObject(string name)
        {
            this.name = name;
            _transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => destroyed
            ? throw new MissingReferenceException($"The GameObject '{name}' has been destroyed but is still used.")
            : _transform;

        public bool activeInHierarchy => activeSelf && (_transform.parent is null || _transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unlike Unity, changing the active state sends no OnEnable or OnDisable here.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => FindObjectsOfType<GameObject>().FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform _parent;
        readonly List<Transform> children = new();

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => _parent;
            set
            {
                var (p, r) = (position, rotation);
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                (position, rotation) = (p, r);
            }
        }

        internal IEnumerable<Transform> Children => children;

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Transform GetChild(int index) => children[index];

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? new Vector3(x, y, z) : rotation * new Vector3(x, y, z);

        // Euler angles in degrees, about the object's own axes unless Space.World is given.
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) =>
            rotation = relativeTo == Space.World ? Quaternion.Euler(x, y, z) * rotation : rotation * Quaternion.Euler(x, y, z);
    }
}
