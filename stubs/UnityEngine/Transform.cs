// Stand-in for the Unity engine (UnityEngine.Transform): see Object.cs. It holds a world position and
// rotation and a local scale; a parent's move does not carry its children.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Parent and child links drive activation in the stubs. Positions are never converted between
    /// local and world space.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 right
        {
            get { return rotation * new Vector3(1, 0, 0); }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        /// <summary>
        /// worldPositionStays is ignored, and position stays as it was either way, unlike Unity,
        /// where false keeps the local position and so moves the object in the world.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            if (!was && gameObject.activeInHierarchy)
                gameObject.ActivateTree();
            else if (was && !gameObject.activeInHierarchy)
                gameObject.DeactivateTree();
        }

        /// <summary>
        /// A path of names below this transform; inactive children are found too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        internal void CopyTo(Transform copy)
        {
            copy.position = position;
            copy.rotation = rotation;
            copy.localScale = localScale;
            RectTransform rect = this as RectTransform;
            if (rect != null)
            {
                ((RectTransform)copy).anchoredPosition = rect.anchoredPosition;
                ((RectTransform)copy).sizeDelta = rect.sizeDelta;
            }
        }
    }
}
