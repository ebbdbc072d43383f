// Stand-in for the Unity engine (not Unity's code): the player loop that the host drives. It keeps
// the scene's objects, calls Awake/Start/Update/OnTriggerEnter2D by reflection, steps coroutines on
// game time, clones objects for Instantiate, destroys at the end of the frame and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> ToDestroy = new List<Object>();
        internal static int Building;
        internal static int FrameCount;
        static long yields;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Every live GameObject of the scene, in creation order.</summary>
        public static IReadOnlyList<GameObject> AllObjects { get { return Objects; } }

        /// <summary>Builds a scene: Awake waits until the builder has wired every field.</summary>
        public static void Build(Action builder)
        {
            Building++;
            try { builder(); }
            finally { Building--; }
            if (Building == 0)
                foreach (var go in Objects.ToList())
                    if (go.activeInHierarchy) AwakeObject(go);
        }

        internal static void AwakeTree(GameObject root)
        {
            if (Building > 0) return;
            foreach (var go in Objects.ToList())
                if (go.activeInHierarchy && IsUnder(go.transform, root.transform)) AwakeObject(go);
        }

        static bool IsUnder(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        static void AwakeObject(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken && go.activeInHierarchy) CallAwake(mb);
        }

        internal static void CallAwake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
        }

        static object Call(MonoBehaviour mb, string method, params object[] args)
        {
            for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, Any | BindingFlags.DeclaredOnly);
                if (m != null && m.GetParameters().Length == args.Length)
                {
                    try { return m.Invoke(mb, args); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
                }
            }
            return null;
        }

        /// <summary>Runs one frame of deltaTime seconds: Start, Update, coroutines, triggers, then destroys and scene loads.</summary>
        public static void Frame(float deltaTime)
        {
            // This frame never calls FixedUpdate or LateUpdate, unlike Unity, whose frame runs
            // both.
            FrameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = Live();
            foreach (var mb in behaviours)
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    var result = Call(mb, "Start");
                    if (result is IEnumerator routine) mb.StartCoroutine(routine);
                }
            foreach (var mb in behaviours)
                if (mb.started && Runs(mb)) Call(mb, "Update");
            // waiting coroutines resume in the order they began to wait
            foreach (var (mb, co) in Live().SelectMany(m => m.coroutines.Select(c => (m, c))).OrderBy(p => p.c.seq).ToList())
                if (!co.done && co.frame < FrameCount && Ready(co) && mb.gameObject.activeInHierarchy) Step(mb, co);
            // Here trigger messages come after Update and coroutines, while Unity sends them in
            // its physics step, which runs before Update.
            Triggers();
            EndOfFrame();
        }

        static List<MonoBehaviour> Live()
        {
            return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList();
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static bool Ready(Coroutine co)
        {
            if (co.waitFor != null) return co.waitFor.done;
            return Time.time >= co.resumeAt;
        }

        internal static void Step(MonoBehaviour mb, Coroutine co)
        {
            co.frame = FrameCount;
            co.waitFor = null;
            co.resumeAt = 0;
            while (co.stack.Count > 0 && !co.done)
            {
                var e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; co.stack.Clear(); }
                if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
                var y = e.Current;
                co.seq = ++yields;
                if (y is WaitForSeconds w) { co.resumeAt = Time.time + w.seconds - 1e-4f; return; }
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is Coroutine other) { co.waitFor = other; return; }
                return; // null or anything else: next frame
            }
            co.done = true;
            mb.coroutines.Remove(co);
        }

        /// <summary>
        /// Only OnTriggerEnter2D is sent, once when a pair starts overlapping. Unity also sends
        /// OnTriggerStay2D while the pair overlaps and OnTriggerExit2D when it parts.
        /// </summary>
        static void Triggers()
        {
            var colliders = Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var bodies = colliders.Where(c => c.GetComponent<Rigidbody2D>() != null).ToList();
            foreach (var a in bodies)
                foreach (var b in colliders)
                {
                    if (a == b || a.gameObject == b.gameObject) continue;
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    if (now.Contains(key) || !a.Overlaps(b)) continue;
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Runs(mb)) Call(mb, "OnTriggerEnter2D", b);
                    foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Runs(mb)) Call(mb, "OnTriggerEnter2D", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void EndOfFrame()
        {
            var list = ToDestroy.ToList();
            ToDestroy.Clear();
            foreach (var o in list) DestroyNow(o);
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>
        /// Destroying a Transform here destroys its GameObject, whereas Unity refuses and logs an
        /// error. This method also calls no OnDestroy or OnDisable, which Unity calls on the
        /// behaviours it destroys.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (var c in go.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
                go.destroyed = true;
                Objects.Remove(go);
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        internal static void ClearScene()
        {
            foreach (var go in Objects.ToList()) DestroyNow(go);
            Objects.Clear();
            ToDestroy.Clear();
            touching.Clear();
        }

        // ---- Instantiate ----
        internal static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType());
                CopyFields(so, copy, new Dictionary<Object, Object>(), false);
                copy.name = so.name + "(Clone)";
                return (T)(Object)copy;
            }
            var srcRoot = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Building++;
            GameObject root;
            try { root = CloneTree(srcRoot, map); }
            finally { Building--; }
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map, true);
            root.name = srcRoot.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            if (place) { root.transform.position = position; root.transform.rotation = rotation; }
            else if (parent == null) root.transform.position = srcRoot.transform.position;
            if (Building == 0 && root.activeInHierarchy) AwakeTree(root);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.activeSelf_ = src.activeSelf_;
            map[src] = dst;
            map[src.transform] = dst.transform;
            var st = src.transform; var dt = dst.transform;
            dt.localPosition = st.localPosition; dt.localScale = st.localScale; dt.rotation = st.rotation;
            if (st is RectTransform sr && dt is RectTransform dr)
            {
                dr.sizeDelta = sr.sizeDelta; dr.offsetMin = sr.offsetMin; dr.offsetMax = sr.offsetMax;
            }
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = dst;
                copy.name = dst.name;
                dst.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent_ = dt;
                dt.children.Add(childCopy.transform);
            }
            return dst;
        }

        static readonly Assembly Stub = typeof(Engine).Assembly;

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map, bool isComponent)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == Stub;
                foreach (var f in t.GetFields(Any | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || f.IsInitOnly && !engineType) continue;
                    bool serialized = engineType || (f.IsPublic && !f.Attributes.HasFlag(FieldAttributes.NotSerialized)) || f.IsDefined(typeof(SerializeField));
                    if (!serialized) continue;
                    f.SetValue(dst, MapValue(f.GetValue(src), map));
                }
            }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array arr:
                    var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                    for (int i = 0; i < arr.Length; i++) copy.SetValue(MapValue(arr.GetValue(i), map), i);
                    return copy;
                case IList list when v.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) newList.Add(MapValue(item, map));
                    return newList;
                case Events.UnityEventBase ev: return ev.CloneMapped(o => (Object)MapValue(o, map));
                // Any other value, such as an instance of a plain [Serializable] class, is shared
                // between the original and the clone here. Unity's Instantiate copies such fields
                // by value instead.
                default: return v;
            }
        }
    }
}
