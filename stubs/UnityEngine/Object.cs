// Stand-in for Unity's object model (not Unity's code): objects, components and transforms, with only the
// members the game's scripts call. Positions stay in world space; a parent only decides what is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Destruction happens at once here, while Unity waits until the end of the frame. Passing
        /// a Component destroys nothing here, while Unity removes that component.
        /// </summary>
        public static void Destroy(Object o)
        {
            foreach (GameObject go in GameObject.all.Where(g => g.within(o as GameObject)).ToArray())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(go);
            }
        }

        /// <summary>Copies a prefab's components into a new root object.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only the root's components are copied, not its children, and copied fields still
            // point at the prefab's objects; Unity clones the whole hierarchy and repoints
            // references within it.
            GameObject source = original as GameObject, clone = new GameObject(source.name + "(Clone)");
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)c.MemberwiseClone();
                if (copy is MonoBehaviour b)
                    b.awoken = b.started = false;
                clone.add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        /// <summary>The components of type T on objects active in the hierarchy, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>();
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool kept => keep || (transform.parent != null && transform.parent.gameObject.kept);
        internal bool within(GameObject root) => this == root || (transform.parent != null && transform.parent.gameObject.within(root));

        public void SetActive(bool value)
        {
            active = value;
            Engine.awake();
        }

        public T AddComponent<T>() where T : Component, new() => (T)add(new T());

        internal Component add(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform)
                    t.parent = transform.parent;
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            Engine.awake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that was never defined gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.resume(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Transform target)
        {
            Vector3 to = target.position - position;
            if (to.magnitude > 0)
                rotation = Quaternion.Euler(-MathF.Asin(to.y / to.magnitude) * Mathf.Rad2Deg, MathF.Atan2(to.x, to.z) * Mathf.Rad2Deg, 0);
        }

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>Bottom left, top left, top right, bottom right, about a centred pivot.</summary>
        public void GetLocalCorners(Vector3[] corners)
        {
            float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
            corners[0] = new Vector3(-w, -h, 0);
            corners[1] = new Vector3(-w, h, 0);
            corners[2] = new Vector3(w, h, 0);
            corners[3] = new Vector3(w, -h, 0);
        }
    }

    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so adding a script with this attribute adds nothing else, unlike
        /// Unity, which adds the required component.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
