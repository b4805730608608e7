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
        public Texture(string name) { this.name = name; }
    }
    public class Texture2D : Texture { }
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }
    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        internal Material Copy() { return new Material { name = name, mainTexture = mainTexture, color = color }; }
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

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>Keeps velocity and spin; a force changes them by force / mass. Nothing moves it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public float drag;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? force : force / mass;
        }
        public void AddTorque(Vector3 torque) { angularVelocity += torque / mass; }
        public void AddTorque(Vector3 torque, ForceMode mode) { AddTorque(torque); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        internal override void ResetCopy() { material = material?.Copy(); }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public bool useWorldSpace = true;
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
        public void SetPosition(int index, Vector3 position) { if (index >= points.Length) positionCount = index + 1; points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
        public void SetVertexCount(int n) { positionCount = n; }
        internal override void ResetCopy() { base.ResetCopy(); points = (Vector3[])points.Clone(); }
    }
    public class TrailRenderer : Renderer
    {
        public float time = 1f;
        public void Clear() { }
    }

    /// <summary>A legacy screen picture: its pixel rectangle is pixelInset around its viewport position.</summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = Color.white;
        public Rect pixelInset = new Rect(-50, -50, 100, 100);

        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
    }

    /// <summary>Holds its field of view and projects points; draws nothing.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float orthographicSize = 5f;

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
        public Ray ScreenPointToRay(Vector3 s)
        {
            float f = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = (float)Screen.width / Screen.height;
            var d = new Vector3((s.x / Screen.width * 2f - 1f) * f * aspect, (s.y / Screen.height * 2f - 1f) * f, 1f);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float range = 10f;
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    /// <summary>Counts plays; isPlaying stays true until the end of the frame after a Play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public int playCount;
        internal int playingUntilFrame = -1;
        public bool isPlaying { get { return playingUntilFrame >= Time.frameCount; } }
        public void Play() { playCount++; playingUntilFrame = Time.frameCount + 1; }
        public void PlayOneShot(AudioClip c) { Play(); }
        public void Stop() { playingUntilFrame = -1; }
        internal override void ResetCopy() { playCount = 0; playingUntilFrame = -1; }
    }

    internal static class Audio { internal static void EndFrame() { } }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
}

namespace UnityEngine.AI
{
    /// <summary>Keeps its destination and speed; it does not walk. Warp puts the object at a point.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public Vector3 destination;
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public bool Warp(Vector3 position) { transform.position = position; return true; }
        public void ResetPath() { }
    }
}
