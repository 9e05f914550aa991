// Stand-in for the Unity engine (UnityEngine.GameObject): see Object.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps its components in a list whose first entry is the Transform, and lists itself in
    /// EngineHost.objects so that the Find calls can see it. Activation, destruction and copying
    /// all walk the child transforms.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";

        /// <summary>
        /// A RectTransform among the components takes the place of the Transform, as on UI objects.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            EngineHost.objects.Add(this);
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                ActivateTree();
            else if (was && !activeInHierarchy)
                DeactivateTree();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
                Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                if (includeInactive || child.gameObject.activeSelf)
                    child.gameObject.Collect(found, includeInactive);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && activeInHierarchy)
                b.Activate();
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in EngineHost.objects.Where(o => o.transform.parent == null && o.name == path[0]))
                {
                    Transform found = path.Length == 1 ? root.transform : root.transform.Find(path[1]);
                    if (found != null && found.gameObject.activeInHierarchy)
                        return found.gameObject;
                }
                return null;
            }
            return EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// A tag that was never defined gives null here, unlike Unity, which throws a
        /// UnityException for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        /// <summary>
        /// A method name that no script on the object declares is skipped silently here, unlike
        /// Unity, whose default SendMessageOptions.RequireReceiver logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
                return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                b.Send(methodName, value);
        }

        internal void ActivateTree()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (activeInHierarchy)
                    b.Activate();
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy)
                    child.gameObject.ActivateTree();
            }
        }

        internal void DeactivateTree()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                b.Deactivate();
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DeactivateTree();
        }

        internal void RemoveComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
                b.Deactivate();
            components.Remove(c);
            c.destroyed = true;
            if (b != null && b.awoken)
                b.Send("OnDestroy");
        }

        /// <summary>
        /// Reached straight from Object.Destroy, so the object is gone and OnDestroy has run before
        /// Destroy returns, unlike Unity, which waits until after the current Update loop to
        /// destroy it.
        /// </summary>
        internal void DestroyTree()
        {
            if (destroyed)
                return;
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyTree();
            foreach (Component c in components.Skip(1).ToList())
                RemoveComponent(c);
            destroyed = true;
            transform.destroyed = true;
            if (transform.parent != null)
                transform.parent.children.Remove(transform);
            EngineHost.objects.Remove(this);
        }

        internal GameObject CopyTree(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = tag;
            copy.active = active;
            transform.CopyTo(copy.transform);
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component c in components.Skip(1))
            {
                Component clone = c.Clone();
                copy.Attach(clone);
                copies[c] = clone;
            }
            foreach (Transform child in transform.children)
                child.gameObject.CopyTree(copies).transform.SetParent(copy.transform);
            return copy;
        }
    }
}
