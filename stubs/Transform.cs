// Stand-in for the Unity engine (not the real engine): the transform tree with real parent-child maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount { get { return children.Count; } }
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
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void SetParent(Transform p) { SetParent(p, true); }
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
            if (parentRef == null) return;
            parentRef.children.Remove(this);
            parentRef.children.Add(this);
        }
        public void SetAsFirstSibling()
        {
            if (parentRef == null) return;
            parentRef.children.Remove(this);
            parentRef.children.Insert(0, this);
        }
        public int GetSiblingIndex() { return parentRef == null ? 0 : parentRef.children.IndexOf(this); }
        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.SetParent(null, true);
        }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentRef) if (t == p) return true; return false; }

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
        public Transform FindChild(string n) { return Find(n); }

        public void SetPositionAndRotation(Vector3 pos, Quaternion rot) { position = pos; rotation = rot; }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
        public void LookAt(Vector3 target, Vector3 worldUp)
        {
            Vector3 d = target - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space space) { Rotate(new Vector3(x, y, z), space); }
        public void Rotate(Vector3 euler, Space space)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (space == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space space)
        {
            if (space == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(Vector3 t, Space space)
        {
            position += space == Space.Self ? rotation * t : t;
        }
    }
}
