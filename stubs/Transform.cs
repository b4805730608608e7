// Stand-in for the Unity engine (not the real engine): the transform tree with real parent-child maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here; Unity
        /// throws a UnityException for a transform child out of bounds.
        /// </summary>
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Vector3 position
        {
            get { return parentRef == null ? localPosition : parentRef.TransformPoint(localPosition); }
            set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentRef == null ? localRotation : parentRef.rotation * localRotation; }
            set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }
        public Vector3 lossyScale
        {
            get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (parentRef != null) parentRef.children.Remove(this);
            parentRef = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
            }
        }
        public void SetAsLastSibling()
        {
            // A root transform is left in place here, while Unity also moves a root object to the
            // end of the scene's top-level objects.
            if (parentRef == null) return;
            parentRef.children.Remove(this);
            parentRef.children.Add(this);
        }
        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.SetParent(null, true);
        }

        /// <summary>Finds a direct child by name, or a path of names "a/b".</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform found = null;
                foreach (var c in t.children) if (c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public void SetPositionAndRotation(Vector3 pos, Quaternion rot) { position = pos; rotation = rot; }
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }
        /// <summary>Turns by Euler angles about the object's own axes.</summary>
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 t) { position += rotation * t; }
    }
}
