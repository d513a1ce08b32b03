// Stand-in for the Unity engine: GameObject, Component and Transform.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        /// <summary>
        /// Set by the host on a prefab's root: a template that never wakes or updates and that
        /// nothing finds; Instantiate makes live copies of it.
        /// </summary>
        public bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            all.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool Live => !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.Live);

        internal static IEnumerable<GameObject> Active() => all.Where(g => g.Live && g.activeInHierarchy).ToList();

        /// <summary>
        /// Matches the object's own name only; Unity's GameObject.Find also accepts a
        /// slash-separated path and walks the hierarchy, which this stub does not.
        /// </summary>
        public static GameObject Find(string name) => Active().FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(g => g.tag == tag).ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (var behaviour in GetComponentsInChildren<MonoBehaviour>())
            {
                if (value) PlayerLoop.Enable(behaviour);
                else behaviour.enabledCalled = false;
            }
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<T> GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>()));

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) MonoBehaviour.all.Add(behaviour);
            if (component is Collider2D collider) Collider2D.all.Add(collider);
            return component;
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (var component in components.Skip(1))
            {
                copies[component] = copy.Attach((Component)System.Activator.CreateInstance(component.GetType(), true));
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copy.transform, copies);
            }
            return copy;
        }

        internal void Kill()
        {
            foreach (var child in transform.children.ToList()) child.gameObject.Kill();
            transform.SetParent(null);
            destroyed = true;
            foreach (var component in components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour behaviour) MonoBehaviour.all.Remove(behaviour);
                if (component is Collider2D collider) Collider2D.all.Remove(collider);
            }
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// Positions add up through the parents; scale and rotation are kept for whoever draws them.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.GetEnumerator();

        /// <summary>
        /// The object keeps its place in the world, as the engine's default does.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }

        public void Rotate(Vector3 eulers)
        {
            // Angles add without wrapping, so turning 270 then 180 degrees leaves z at 450;
            // Unity's eulerAngles reads back within 0 to 360.
            eulerAngles += eulers;
        }
    }
}
