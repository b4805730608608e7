// Stand-in for the Unity engine (not the real engine): colliders, bodies, renderers, camera, sound and
// agents kept as values. Nothing renders, plays, simulates or navigates; ray tests and the camera's
// projection are real maths.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture() { }
    }
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }
    public class Material : Object
    {
        public Texture mainTexture;
        internal Material Copy() { return new Material { name = name, mainTexture = mainTexture }; }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>Distance along the ray to where it enters this collider; false when the origin is inside.</summary>
        internal abstract bool Intersect(Ray ray, out float distance);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool Intersect(Ray ray, out float distance)
        {
            distance = 0;
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            Vector3 c = t.position + t.rotation * Vector3.Scale(center, s);
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 o = inv * (ray.origin - c), d = inv * ray.direction;
            if (Math.Abs(o.x) <= half.x && Math.Abs(o.y) <= half.y && Math.Abs(o.z) <= half.z) return false;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i]) > half[i]) return false; continue; }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmin < 0) return false;
            distance = tmin;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override bool Intersect(Ray ray, out float distance)
        {
            distance = 0;
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 c = transform.position + transform.rotation * Vector3.Scale(center, s);
            Vector3 oc = ray.origin - c;
            if (oc.magnitude <= r) return false;
            float b = Vector3.Dot(oc, ray.direction);
            float disc = b * b - (oc.sqrMagnitude - r * r);
            if (disc < 0) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0) return false;
            distance = t;
            return true;
        }
    }

    /// <summary>Keeps velocity and spin; a force changes them by force / mass. Nothing moves it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool useGravity = true;

        public void AddForce(Vector3 force) { velocity += force / mass; }
        public void AddTorque(Vector3 torque) { angularVelocity += torque / mass; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        internal override void ResetCopy() { material = material?.Copy(); }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { if (index >= points.Length) Array.Resize(ref points, index + 1); points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
        internal override void ResetCopy() { base.ResetCopy(); points = (Vector3[])points.Clone(); }
    }
    public class TrailRenderer : Renderer { }

    /// <summary>A legacy screen picture: its pixel rectangle is pixelInset around its viewport position.</summary>
    public class GUITexture : Behaviour
    {
        public Rect pixelInset = new Rect(-50, -50, 100, 100);

        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
        }
    }

    /// <summary>Holds its field of view and projects points; draws nothing.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        static Camera mainCache;
        internal static void ResetMain() { mainCache = null; }
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                if (mainCache != null && mainCache.enabled && mainCache.gameObject.activeInHierarchy && mainCache.tag == "MainCamera") return mainCache;
                mainCache = null;
                foreach (var g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return mainCache = c;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = (float)Screen.width / Screen.height;
            float z = local.z == 0 ? 1e-6f : local.z;
            float nx = local.x * f / aspect / z, ny = local.y * f / z;
            return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, local.z);
        }
    }

    /// <summary>Counts plays; isPlaying stays true until the end of the frame after a Play.</summary>
    public class AudioSource : Behaviour
    {
        public int playCount;
        internal int playingUntilFrame = -1;
        public bool isPlaying { get { return playingUntilFrame >= Time.frameCount; } }
        public void Play() { playCount++; playingUntilFrame = Time.frameCount + 1; }
        internal override void ResetCopy() { playCount = 0; playingUntilFrame = -1; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}

namespace UnityEngine.AI
{
    /// <summary>Keeps its destination and speed; it does not walk. Warp puts the object at a point.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public bool Warp(Vector3 position) { transform.position = position; return true; }
    }
}
