// Stand-in for the engine's own side of Unity 3: the object list, the frame loop, coroutines,
// invokes, messages, cloning and level loading. StandIn.Host (Host.cs) is how a host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        class InvokeEntry { public MonoBehaviour mb; public string name; public float at, rate; }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        internal static bool cloning, inFrame;
        static object pendingLoad;

        internal static void Reset()
        {
            objects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); pendingLoad = null; inFrame = false;
        }

        internal static List<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static IEnumerable<Object> FindAll(Type t)
        {
            foreach (var g in Live())
            {
                if (!g.active) continue;
                if (t.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.components.ToArray())
                    if (!c.destroyed && t.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static Type TypeByName(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                var t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) return t;
            }
            return null;
        }

        // ---- methods by name, as the engine finds them
        internal static MethodInfo[] Methods(Type t, string name)
        {
            string key = t.AssemblyQualifiedName + "/" + name;
            MethodInfo[] found;
            if (methods.TryGetValue(key, out found)) return found;
            var list = new List<MethodInfo>();
            for (var x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                foreach (var m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && !list.Any(k => k.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            return methods[key] = list.ToArray();
        }

        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            var ms = Methods(t, name);
            return ms.FirstOrDefault(m => m.GetParameters().Length == argc) ?? ms.FirstOrDefault();
        }

        static readonly object NoValue = new object();
        internal static object Convert(object v, Type p)
        {
            if (v == null) return p.IsValueType ? Activator.CreateInstance(p) : null;
            if (p.IsInstanceOfType(v)) return v;
            if (v is int i)
            {
                if (p == typeof(float)) return (float)i;
                if (p == typeof(double)) return (double)i;
                if (p == typeof(long)) return (long)i;
            }
            if (v is float f && p == typeof(double)) return (double)f;
            return NoValue;
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e) return Start(mb, e, m.Name);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            var m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m == null ? null : Invoke(mb, m, null);
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object v, SendMessageOptions o)
        {
            bool received = false;
            foreach (var g in targets.ToList())
            {
                if (g.destroyed || !g.active) continue;
                foreach (var c in g.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    var ms = Methods(mb.GetType(), name);
                    if (ms.Length == 0) continue;
                    received = true;
                    MethodInfo pick = null; object[] args = null;
                    foreach (var m in ms.OrderByDescending(m => m.GetParameters().Length))
                    {
                        var ps = m.GetParameters();
                        if (ps.Length == 0) { pick = m; args = null; break; }
                        if (v == null && ps[0].ParameterType.IsValueType) continue;
                        var a = Convert(v, ps[0].ParameterType);
                        if (a == NoValue) continue;
                        pick = m; args = new[] { a }; break;
                    }
                    if (pick == null)
                    {
                        var p = ms[0].GetParameters()[0].ParameterType;
                        Debug.LogError(v == null
                            ? "Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1."
                            : "Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + " with 1 parameter of type " + v.GetType().Name + " but the function requires a " + p.Name + ".");
                        continue;
                    }
                    Invoke(mb, pick, args);
                }
            }
            if (!received && o == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- life cycle
        internal static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.active) Call(mb, "OnEnable");
        }

        internal static void Activated(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (!mb.awoken) Awaken(mb);
                    else if (mb.enabled) Call(mb, "OnEnable");
                }
        }

        internal static void Deactivated(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.destroyed) Call(mb, "OnDisable");
            coroutines.RemoveAll(k => k.owner.go == g);
        }

        internal static void QueueDestroy(Object o, float at) { doomed.Add(new KeyValuePair<Object, float>(o, at)); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform ch in g.transform.Children().ToList()) DestroyNow(ch.gameObject);
                foreach (var c in g.components.ToArray()) DestroyComponent(c);
                g.destroyed = true;
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.enabled && mb.go.active) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
            coroutines.RemoveAll(k => k.owner == c);
            invokes.RemoveAll(k => k.mb == c);
        }

        // ---- coroutines and invokes
        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = mb, methodName = name, root = routine };
            co.stack.Push(routine);
            co.steppedFrame = Time.frameCount;
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            while (true)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.steppedFrame >= Time.frameCount) return false;
            var w = co.wait;
            if (w is WaitForSeconds) return Time.time >= co.until;
            if (w is Coroutine c) return c.done;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation a) return a.isDone;
            // Any other yielded value, null included, resumes on the next frame after the invokes,
            // so Unity's waits for the end of the frame or for the next fixed step get no timing
            // of their own here.
            return true;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (var c in coroutines.Where(k => k.owner == mb && (name == null || k.methodName == name))) c.done = true;
            coroutines.RemoveAll(k => k.owner == mb && (name == null || k.methodName == name));
        }
        internal static void StopCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            foreach (var c in coroutines.Where(k => k.owner == mb && k.root == routine)) c.done = true;
            coroutines.RemoveAll(k => k.owner == mb && k.root == routine);
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float t, float rate)
        {
            invokes.Add(new InvokeEntry { mb = mb, name = name, at = Time.time + t, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name) { invokes.RemoveAll(k => k.mb == mb && (name == null || k.name == name)); }
        internal static bool IsInvoking(MonoBehaviour mb, string name) { return invokes.Any(k => k.mb == mb && k.name == name); }

        // ---- cloning
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            cloning = true;
            GameObject root;
            try
            {
                root = CloneTree(src, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            }
            finally { cloning = false; }
            root.name = src.name + "(Clone)";
            root.transform.position = pos ?? src.transform.position;
            root.transform.rotation = rot ?? src.transform.rotation;
            root.transform.localScale = src.transform.localScale;
            foreach (var g in root.Tree(false).ToList())
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && g.active) Awaken(mb);
            return original is GameObject ? root : map[original];
        }

        static Object CloneAsset(Object o)
        {
            var copy = (Object)RuntimeHelpers.GetUninitializedObject(o.GetType());
            foreach (var f in AllFields(o.GetType())) if (!f.IsInitOnly) f.SetValue(copy, f.GetValue(o));
            copy.destroyed = false;
            copy.name = o.name + "(Clone)";
            return copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.active) { tag = src.tag, layer = src.layer };
            map[src] = g;
            map[src.transform] = g.transform;
            var st = src.transform;
            g.transform.localPosition = st.localPosition;
            g.transform.localRotation = st.localRotation;
            g.transform.localScale = st.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType());
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform ch in st.Children())
            {
                var cg = CloneTree(ch.gameObject, map);
                cg.transform.SetParentLocal(g.transform);
            }
            return g;
        }

        static IEnumerable<FieldInfo> AllFields(Type t)
        {
            for (var x = t; x != null && x != typeof(object); x = x.BaseType)
                foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized) return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in AllFields(src.GetType()))
            {
                if (!Serialized(f)) continue;
                bool skip;
                var v = CopyValue(f.GetValue(src), map, 0, out skip);
                if (!skip) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth, out bool skip)
        {
            skip = false;
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (v is System.Array a)
            {
                var n = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { bool s; var e = CopyValue(a.GetValue(i), map, depth + 1, out s); n.SetValue(s ? a.GetValue(i) : e, i); }
                return n;
            }
            var t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { bool s; var x = CopyValue(e, map, depth + 1, out s); l.Add(s ? e : x); }
                return l;
            }
            if (t.IsSerializable && !(v is Delegate) && depth < 7 && t.Assembly != typeof(object).Assembly)
            {
                var n = RuntimeHelpers.GetUninitializedObject(t);
                foreach (var f in AllFields(t))
                {
                    bool s;
                    var x = CopyValue(f.GetValue(v), map, depth + 1, out s);
                    f.SetValue(n, s ? f.GetValue(v) : x);
                }
                return n;
            }
            skip = true;
            return null;
        }

        // ---- the frame
        internal static void Frame(float dt)
        {
            // Time advances by the dt that the host passes in rather than by measured wall-clock
            // time as in Unity, so a run gives the same timings every time.
            Time.Advance(dt);
            Input.BeginFrame();
            inFrame = true;
            try
            {
                var all = Behaviours();
                foreach (var mb in all)
                    if (Runs(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
                // FixedUpdate runs exactly once per frame here, whatever Time.fixedDeltaTime is,
                // unlike Unity, which runs it zero or more times a frame to keep a fixed step.
                foreach (var mb in all) if (Runs(mb) && mb.started) Call(mb, "FixedUpdate");
                foreach (var mb in all) if (Runs(mb) && mb.started) Call(mb, "Update");
                foreach (var inv in invokes.ToList())
                {
                    if (!invokes.Contains(inv) || Time.time < inv.at) continue;
                    if (inv.rate < 0) invokes.Remove(inv); else inv.at += Math.Max(inv.rate, 0.0001f);
                    if (!inv.mb.destroyed) Call(inv.mb, inv.name);
                }
                foreach (var co in coroutines.ToList())
                {
                    if (co.done || !Ready(co)) continue;
                    Step(co);
                }
                coroutines.RemoveAll(c => c.done);
                foreach (var mb in all) if (Runs(mb) && mb.started) Call(mb, "LateUpdate");
                foreach (var g in Live())
                    foreach (var c in g.components.ToArray())
                        if (c is Animation an && !c.destroyed) an.Advance(Time.deltaTime);
                        else if (c is AudioSource au && !c.destroyed) au.Advance(Time.deltaTime);
                var due = doomed.Where(d => d.Value <= Time.time).ToList();
                doomed.RemoveAll(d => d.Value <= Time.time);
                foreach (var d in due) DestroyNow(d.Key);
            }
            finally { inFrame = false; }
            if (pendingLoad != null) { var l = pendingLoad; pendingLoad = null; Load(l); }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.active && mb.awoken; }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in Live())
                if (g.active)
                    foreach (var c in g.components)
                        if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
            return list;
        }

        // ---- levels
        internal static readonly Dictionary<int, string> levelNames = new Dictionary<int, string>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        internal static void RequestLoad(object level)
        {
            if (inFrame) pendingLoad = level; else Load(level);
        }

        internal static void Load(object level)
        {
            int index; string name;
            if (level is int i) { index = i; levelNames.TryGetValue(i, out name); name = name ?? ""; }
            else { name = (string)level; index = levelNames.FirstOrDefault(k => k.Value == name).Key; if (!levelNames.ContainsValue(name)) index = -1; }
            foreach (var g in Live().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
            coroutines.RemoveAll(c => c.owner.destroyed);
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            StandIn.Host.OnLevelLoaded(index, name);
            Action build;
            if (builders.TryGetValue(index >= 0 ? "#" + index : name, out build) || builders.TryGetValue(name, out build)) build();
            Send(Live().Where(g => g.keep || g.transform.root.gameObject.keep), "OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
        }
    }
}
