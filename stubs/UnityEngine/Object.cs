// Stand-in for the Unity engine, written for this project's build and tests: only the members that
// the project's code calls, each doing what the engine does in its plainest form.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = ((GameObject)(Object)original).CopyTree(copies);
            copy.name = original.name + "(Clone)";
            // References inside the copied hierarchy point at the copies, as the engine does.
            foreach (Object o in copies.Values)
            {
                for (System.Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(o) as Object;
                        if (value != null && copies.ContainsKey(value))
                            f.SetValue(o, copies[value]);
                    }
                }
            }
            if (copy.activeInHierarchy)
                copy.ActivateTree();
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
                go.DestroyTree();
            else
                ((Component)obj).gameObject.RemoveComponent((Component)obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }
}
