// Stand-in for the Unity engine (not the real engine): objects, components, the fake null, search,
// Instantiate and Destroy. It keeps the values the game's scripts set and read back; nothing renders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed;
            bool bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Host.QueueDestroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Host.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Host.Clone(original, position, rotation); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool inScene;
        internal bool awoken;
        public string tag = "Untagged";
        Transform _transform;

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            _transform = new Transform();
            _transform.gameObjectRef = this;
            components.Add(_transform);
            if (scene) Host.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            if (value && inScene && activeInHierarchy) Host.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObjectRef = this;
            components.Add(c);
            if (inScene && Host.awakeOnAdd && activeInHierarchy) { awoken = true; Host.RunAwake(c); }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type t)
        {
            foreach (var c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        /// <summary>
        /// Children are searched whatever their active state, unlike Unity, whose
        /// GetComponentsInChildren&lt;T&gt;() skips inactive objects unless includeInactive is
        /// true.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var l = new List<T>(GetComponents<T>());
            foreach (var ch in transform.children) l.AddRange(ch.gameObject.GetComponentsInChildren<T>());
            return l.ToArray();
        }

        /// <summary>
        /// Components with no matching method are skipped silently here; Unity's SendMessage, with
        /// its default RequireReceiver option, logs an error when no component handles the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                var m = Host.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var g in Host.SceneObjects())
                    if (g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy)
                    {
                        var t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var g in Host.SceneObjects()) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject FindWithTag(string tag)
        {
            // Any string can be stored as a tag, and a tag no object carries simply gives null
            // here; Unity throws when asked for a tag that is not defined.
            foreach (var g in Host.SceneObjects()) if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public void SendMessage(string methodName, object value) { gameObjectRef.SendMessage(methodName, value); }

        /// <summary>Called on a copy made by Instantiate: drop the original's engine bookkeeping.</summary>
        internal virtual void ResetCopy() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal System.Collections.IEnumerator routine;
        internal float wait;
        internal bool done;
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Timer { public string method; public float left; public float repeat; public bool repeating; }
        internal List<Timer> timers = new List<Timer>();
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal bool started;

        internal override void ResetCopy()
        {
            timers = new List<Timer>();
            coroutines = new List<Coroutine>();
            started = false;
        }

        public void Invoke(string methodName, float time)
        {
            timers.Add(new Timer { method = methodName, left = time });
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            timers.Add(new Timer { method = methodName, left = time, repeat = repeatRate, repeating = true });
        }
        public void CancelInvoke() { timers.Clear(); }
        public void CancelInvoke(string methodName) { timers.RemoveAll(t => t.method == methodName); }

        /// <summary>
        /// The coroutine starts whether or not the game object is active; Unity refuses, with an
        /// error, to start a coroutine on an inactive game object.
        /// </summary>
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            var co = new Coroutine { routine = routine };
            coroutines.Add(co);
            Host.StepCoroutine(this, co);
            return co;
        }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }

        public static void print(object message) { Console.WriteLine(message); }
    }
}
