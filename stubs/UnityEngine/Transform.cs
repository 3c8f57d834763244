// Stand-in for the Unity engine (UnityEngine): Transform, a position and rotation in its parent's
// space, with children. Scale is not kept. Not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Read-only here, so SetParent is the only way to change it; Unity's parent property can
        /// also be set.
        /// </summary>
        public Transform parent { get { return parentValue; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Matches direct children by exact name only. Unity's Find also accepts paths such as a/b
        /// through grandchildren.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

        // Keeps the world position and rotation, as Unity's SetParent does by default.
        public void SetParent(Transform p)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = p;
            if (p != null) p.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
