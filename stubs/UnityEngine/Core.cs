// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, coroutines): the members the game's scripts call. Host runs the life
// cycle (Awake, OnEnable, Start, Update, OnDisable) as Unity's player does.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Gone => destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        static Object Live(Object o) => (o is null || o.Gone) ? null : o;

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, ((GameObject)original).transform.localPosition, ((GameObject)original).transform.localRotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            Host.Enable(copy);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only GameObjects are destroyed here. Passing a component does nothing, unlike Unity,
            // which removes that component.
            if (obj is GameObject go && go != null)
                Host.DestroyLater(go, t);
        }

        // One scene is ever loaded, so every object already survives.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        public int layer;
        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.roots.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent is null ? !asset : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was == activeInHierarchy || Host.loading)
                return;
            if (value)
                Host.Enable(this);
            else
                Host.Disable(this);
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (activeInHierarchy && !Host.loading)
                Host.Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default;
        }

        /// <summary>The active object with that name, or at the path "Root/child/...".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject go in Host.Objects())
            {
                if (go.name != parts[0])
                    continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.FindChild(parts[i]);
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { layer = layer, tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
                if (!(c is Transform))
                    copy.Attach(c.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Gone => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The components of this object and its active children.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.Objects(transform))
                foreach (Component c in go.components)
                    if (c is T t)
                        found.Add(t);
            return found.ToArray();
        }

        /// <summary>
        /// A shallow copy: fields that point at objects in the original hierarchy still point
        /// there. Unity's Instantiate redirects such references to the matching objects in the
        /// copy.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps localPosition.</summary>
        public Transform parent
        {
            get => parentTransform;
            // Unlike Unity, whose parent setter keeps the world position, this keeps
            // localPosition, so reparenting moves the object by the new parent's position.
            set
            {
                if (parentTransform is null)
                    Host.roots.Remove(gameObject);
                else
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value is null)
                    Host.roots.Add(gameObject);
                else
                    value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only the parents' positions are added. Parent rotation and scale are ignored, unlike
            // in Unity.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>The child at the path "a/b", inactive ones too.</summary>
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles = localEulerAngles + eulers;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = copy.onEnabled = false;
            return copy;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
