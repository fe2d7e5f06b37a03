// Stands in for Unity's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour,
// coroutines, Instantiate/Destroy), Time and the player loop, which the host steps through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object a, Object b) => (object)a == null ? !Alive(b) : (object)b == null ? !Alive(a) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Takes effect at the end of the frame, or once t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t = 0) => EngineHost.destroys.Add((obj, Time.time + t));

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject g)
                g.Kill();
            else if (obj is Component c)
                c.Kill();
            else if ((object)obj != null)
                obj.destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Clone(original, parent, (position, rotation));

        static T Clone<T>(T original, Transform parent, (Vector3 pos, Quaternion rot)? pose) where T : Object
        {
            // Only a GameObject or a Component can be cloned here, and any other Object, such as a
            // ScriptableObject, fails this cast with an InvalidCastException, whereas Unity's
            // Instantiate clones any Object.
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, null, map);
            foreach (var kv in map)
            {
                if (kv.Key is Component c && !(c is Transform))
                    CopyFields(c, kv.Value, map);
            }
            copy.name = src.name + "(Clone)";
            Transform t = copy.transform;
            if (parent == null && pose == null)
            {
                t.localPosition = src.transform.position;
                t.localRotation = src.transform.rotation;
            }
            t.SetParent(parent, false);
            if (pose != null)
            {
                t.position = pose.Value.pos;
                t.rotation = pose.Value.rot;
            }
            copy.SetActive(src.activeSelf);
            return (T)map[original];
        }

        // Builds the copy detached and not live (its root inactive), so no script runs before every field is set.
        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { layer = s.layer, tag = s.tag, live = false, self = parent != null && s.self };
            map[s] = g;
            foreach (var c in s.comps)
                map[c] = c is Transform st ? g.transform.CopyPose(st) : g.Add(c.GetType());
            if (parent != null)
                g.transform.Attach(parent);
            foreach (var ch in s.transform.children)
                CopyTree(ch.gameObject, g.transform, map);
            return g;
        }

        // Scripts copy their public and [SerializeField] fields, as Unity serializes them; built-in parts copy all their state.
        static void CopyFields(Component src, Object dst, Dictionary<Object, Object> map)
        {
            bool script = src.GetType().Assembly != typeof(Object).Assembly;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, a public script field marked [NonSerialized] is still copied
                    // here. A field holding a [Serializable] class, or a list or array of one, is
                    // not copied here, though Unity copies it. Any struct is copied here, while
                    // Unity copies only [Serializable] structs.
                    if (!script || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
            if (src is Behaviour b)
                ((Behaviour)dst).enabled = b.enabled;
        }

        static bool Serializable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray ? Serializable(t.GetElementType())
                : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]));

        // References into the copied hierarchy (also in lists, arrays and listeners) are pointed at the copies.
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null:
                case string _:
                case ValueType _:
                    return v;
                case Object o:
                    return map.TryGetValue(o, out var c) ? c : o;
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(x => x.Target is Object t && map.TryGetValue(t, out var tc)
                        ? Delegate.CreateDelegate(x.GetType(), tc, x.Method) : x).ToArray());
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++)
                        arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l)
                        list.Add(CopyValue(x, map));
                    return list;
            }
            object n = RuntimeHelpers.GetUninitializedObject(v.GetType());
            for (Type t = v.GetType(); t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(n, CopyValue(f.GetValue(v), map));
            }
            return n;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> comps = new List<Component>();
        // activeInHierarchy as last applied to the components.
        internal bool live = true;
        internal bool self = true;
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity rejects a tag that is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // In Unity, new GameObject gets a plain Transform. Here every object gets a
            // RectTransform, so a cast or a GetComponent<RectTransform>() succeeds on objects
            // where Unity would give null.
            transform = new RectTransform();
            transform.gameObject = this;
            comps.Add(transform);
            all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => !destroyed && self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (destroyed)
                return;
            self = value;
            Refresh();
        }

        // Parent before children, in child order; each component gets Awake then OnEnable (or OnDisable).
        internal void Refresh()
        {
            bool now = activeInHierarchy;
            if (now == live)
                return;
            live = now;
            if (!now)
                EngineHost.coroutines.ForEach(c => c.done |= c.owner.gameObject == this);
            foreach (var c in comps.ToArray())
                c.Sync();
            foreach (var t in transform.children.ToArray())
                t.gameObject.Refresh();
        }

        internal void Kill()
        {
            if (destroyed)
                return;
            foreach (var c in comps.ToArray())
                c.Kill();
            foreach (var t in transform.children.ToArray())
                t.gameObject.Kill();
            transform.Attach(null);
            destroyed = transform.destroyed = true;
            live = false;
            all.Remove(this);
        }

        internal Component Add(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            comps.Add(c);
            if (c is MonoBehaviour m)
                EngineHost.behaviours.Add(m);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type need in r.types)
                {
                    if (GetComponent(need) == null)
                        AddComponent(need);
                }
            }
            var c = Add(t);
            c.Sync();
            return c;
        }

        public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        void Collect(Type t, bool inactive, List<Component> found)
        {
            if (!inactive && !activeInHierarchy)
                return;
            found.AddRange(comps.Where(t.IsInstanceOfType));
            foreach (var c in transform.children)
                c.gameObject.Collect(t, inactive, found);
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(typeof(T), includeInactive, found);
            return found.Cast<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        internal virtual void Sync()
        {
        }

        internal virtual void Kill()
        {
            destroyed = true;
            gameObject.comps.Remove(this);
        }

        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    /// <summary>Poses compose through the parents; world setters convert back to the local pose.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => up;
            set => SetParent(value);
        }

        public Vector3 position
        {
            get => up == null ? localPosition : up.TransformPoint(localPosition);
            set => localPosition = up == null ? value : up.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return up == null ? v : up.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(localRotation) * ((up == null ? p : up.InverseTransformPoint(p)) - localPosition);
            return Divide(v, localScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public void Rotate(Vector3 euler, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
                localRotation = localRotation * Quaternion.Euler(euler);
            else
                rotation = Quaternion.Euler(euler) * rotation;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (parent == up)
                return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(parent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = parent == null ? scale : Divide(scale, parent.lossyScale);
            }
            gameObject.Refresh();
        }

        internal void Attach(Transform parent)
        {
            up?.children.Remove(this);
            up = parent;
            parent?.children.Add(this);
        }

        internal Transform CopyPose(Transform src)
        {
            localPosition = src.localPosition;
            localRotation = src.localRotation;
            localScale = src.localScale;
            ((RectTransform)this).sizeDelta = ((RectTransform)src).sizeDelta;
            return this;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        /// <summary>
        /// A root always reports 0 here, while in Unity root objects have their own order among the
        /// scene's roots.
        /// </summary>
        public int GetSiblingIndex() => up == null ? 0 : up.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            // A root is left where it is here, while Unity reorders it among the scene's roots.
            if (up == null)
                return;
            up.children.Remove(this);
            up.children.Insert(Math.Clamp(index, 0, up.children.Count), this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>
        /// Destroying a Transform on its own does nothing here and reports nothing, while Unity
        /// refuses it with an error telling the caller to destroy the GameObject.
        /// </summary>
        internal override void Kill()
        {
        }
    }

    /// <summary>Every Transform is one of these.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                Sync();
            }
        }
    }

    /// <summary>Scripts' messages are found by name (private ones too) and sent as the lifecycle asks.</summary>
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, isOn, started;

        internal override void Sync()
        {
            if (destroyed)
                return;
            if (gameObject.live && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            bool want = gameObject.live && enabled && !destroyed;
            if (want != isOn)
            {
                isOn = want;
                Send(want ? "OnEnable" : "OnDisable");
            }
        }

        internal override void Kill()
        {
            if (destroyed)
                return;
            if (isOn)
            {
                isOn = false;
                Send("OnDisable");
            }
            if (awoken)
                Send("OnDestroy");
            StopAllCoroutines();
            CancelInvoke();
            EngineHost.behaviours.Remove(this);
            base.Kill();
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal void Send(string name, object arg = null)
        {
            var m = Method(GetType(), name);
            if (m == null || EngineHost.resetting)
                return;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(Method(GetType(), methodName).Invoke(this, null) as IEnumerator);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.live)
            {
                Debug.LogError("StartCoroutine on inactive object " + name);
                return null;
            }
            var c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Run();
            return c;
        }

        public void StopAllCoroutines() => EngineHost.coroutines.ForEach(c => c.done |= c.owner == this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.owner == this && i.name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Runs to its first yield at once; null (or any other value) waits a frame, WaitForSeconds game time, an IEnumerator nests.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int frame;
        float until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready => wait switch
        {
            WaitForSeconds _ => Time.time >= until,
            Coroutine c => c.done,
            WWW w => w.isDone,
            _ => Time.frameCount > frame
        };

        internal void Run()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        done = stack.Count == 0;
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (top.Current is IEnumerator inner)
                {
                    stack.Push(inner);
                    continue;
                }
                wait = top.Current;
                frame = Time.frameCount;
                if (wait is WaitForSeconds w)
                    until = Time.time + w.seconds;
                return;
            }
        }
    }

    public static class Time
    {
        static double now, unscaledNow;

        public static float time => (float)now;
        public static float deltaTime { get; private set; }
        public static float unscaledTime => (float)unscaledNow;
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // Each frame advances by exactly FrameTime. Wall-clock time plays no part, unlike
            // Unity, which measures how long the frame really took.
            unscaledDeltaTime = EngineHost.FrameTime;
            unscaledNow += unscaledDeltaTime;
            deltaTime = unscaledDeltaTime * timeScale;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = unscaledNow = deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    /// <summary>The player loop, stepped by the host one frame (1/60 s) at a time.</summary>
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public float due, rate;
        }

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static bool resetting;
        static double fixedPending;

        public static bool QuitRequested { get; internal set; }

        static void Each(string message, bool starting = false)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.isOn && b.started != starting)
                {
                    b.started = true;
                    b.Send(message);
                }
            }
        }

        public static void Step()
        {
            Time.Advance();
            Each("Start", true);
            for (fixedPending += Time.deltaTime; fixedPending >= Time.fixedDeltaTime - 1e-6; fixedPending -= Time.fixedDeltaTime)
            {
                Each("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Each("Start", true);
            Each("Update");
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.due > Time.time)
                    continue;
                if (i.rate > 0)
                    i.due += i.rate;
                else
                    invokes.Remove(i);
                i.owner.Send(i.name);
            }
            foreach (var c in coroutines.ToArray())
            {
                if (!c.done && c.Ready)
                    c.Run();
            }
            coroutines.RemoveAll(c => c.done);
            Each("LateUpdate");
            DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime);
            for (int n; (n = destroys.FindIndex(d => d.due <= Time.time)) >= 0;)
            {
                Object o = destroys[n].obj;
                destroys.RemoveAt(n);
                Object.DestroyImmediate(o);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-4f && !QuitRequested)
                Step();
        }

        /// <summary>Destroys every object without running scripts, and sets time, input, physics and quit back.</summary>
        public static void Reset()
        {
            resetting = true;
            foreach (var g in GameObject.all.ToArray())
                g.Kill();
            resetting = false;
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            DG.Tweening.DOTween.KillAll();
            Time.Reset();
            Input.Reset();
            Physics2D.Reset();
            AudioListener.volume = 1;
            fixedPending = 0;
            QuitRequested = false;
        }
    }
}
