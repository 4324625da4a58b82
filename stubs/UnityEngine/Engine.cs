// Stand-in for the game engine's runtime: the host's side of it. It keeps the objects, runs the
// life cycle and the frame loop, loads scenes by name through builders the host registers, and
// clones objects for Instantiate. Not the real engine: no renderer, no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const string DontDestroySceneName = "DontDestroyOnLoad";
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int suspended;
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<Action> later = new List<Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static string ActiveSceneName = "";
        internal static (string name, LoadSceneMode mode)? pendingLoad;
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();

        // What Debug printed and which exceptions the scripts threw, for the host to read.
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool EchoLog = true;

        public static event Action AfterLateUpdate;
        public static event Action Resetting;

        public static void RegisterScene(string name, Action builder) => sceneBuilders[name] = builder;

        // A prefab: an object made outside any scene, with no life cycle of its own. Children
        // parented to it before their components are added belong to it too.
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        public static void Later(Action action) => later.Add(action);

        public static void Step()
        {
            var now = later;
            later = new List<Action>();
            foreach (var action in now)
            {
                Guard(action);
            }
            Input.BeginFrame();
            RunStarts();
            // One fixed step runs per frame whenever timeScale is above zero; Unity runs as many
            // as the elapsed scaled time needs, which may be none or several.
            if (Time.timeScale > 0)
            {
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
                RunStarts();
            }
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            AfterLateUpdate?.Invoke();
            ProcessDestroys();
            ProcessSceneLoads();
            Time.time += Time.deltaTime;
            Time.frameCount++;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Step();
            }
        }

        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                Step();
            }
            return condition();
        }

        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            destroyQueue.Clear();
            sceneBuilders.Clear();
            coroutines.Clear();
            later.Clear();
            asyncLoads.Clear();
            pendingLoad = null;
            ActiveSceneName = "";
            suspended = 0;
            Time.timeScale = 1;
            Time.time = 0;
            Time.frameCount = 0;
            Input.Clear();
            Physics.Clear();
            Log.Clear();
            Errors.Clear();
            Resetting?.Invoke();
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // ---- life cycle ----

        internal static MethodInfo Method(Type type, string name, bool withArgument)
        {
            var key = (type, name, withArgument);
            if (!methods.TryGetValue(key, out var found))
            {
                for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == (withArgument ? 1 : 0))
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void Call(MonoBehaviour mb, string name, object argument = null, bool withArgument = false)
        {
            var m = Method(mb.GetType(), name, withArgument);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, withArgument ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.inAwake = true;
                Call(mb, "Awake");
                mb.inAwake = false;
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                SetEnabledState(mb, true);
            }
        }

        internal static void SetEnabledState(MonoBehaviour mb, bool on)
        {
            if (mb.onEnableCalled != on)
            {
                mb.onEnableCalled = on;
                Call(mb, on ? "OnEnable" : "OnDisable");
            }
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.active || go.destroyed)
            {
                return;
            }
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                ActivateTree(child.gameObject);
            }
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    SetEnabledState(mb, false);
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                DeactivateTree(child.gameObject);
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.IsLive || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.destroyed)
                    {
                        yield return mb;
                    }
                }
            }
        }

        static void RunStarts()
        {
            foreach (var mb in Running())
            {
                if (!mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        static void Broadcast(string name)
        {
            foreach (var mb in Running())
            {
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, name);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (Advance(co))
            {
                coroutines.Add(co);
            }
            return co;
        }

        static bool Advance(Coroutine co)
        {
            try
            {
                return co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Yielded values are never read, so a WaitForSeconds or a nested coroutine waits just one
        /// step here, not as in Unity; and a routine started in this frame's Update is advanced
        /// again now, where Unity would wait for the next frame.
        /// </summary>
        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy || !Advance(co))
                {
                    coroutines.Remove(co);
                }
            }
        }

        // ---- destroy and scenes ----

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var obj in queued)
                {
                    if (obj is GameObject go)
                    {
                        DestroyNow(go);
                    }
                    else if (obj is Component c && !c.destroyed)
                    {
                        DestroyComponent(c);
                    }
                    else
                    {
                        obj.destroyed = true;
                    }
                }
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                SetEnabledState(mb, false);
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.IsLive && go.activeInHierarchy)
            {
                DeactivateTree(go);
            }
            DestroyTree(go);
            go.transform.parentTransform?.children.Remove(go.transform);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void ProcessSceneLoads()
        {
            foreach (var op in asyncLoads.ToArray())
            {
                // Progress here is only a frame count, 0.1 more each frame up to 0.9; Unity's
                // reflects the real loading.
                op.progress = Math.Min(0.9f, op.progress + 0.1f);
                if (op.progress >= 0.9f && op.allowSceneActivation && pendingLoad == null)
                {
                    asyncLoads.Remove(op);
                    LoadScene(op.sceneName, op.mode);
                    op.progress = 1f;
                }
            }
            if (pendingLoad != null)
            {
                var load = pendingLoad.Value;
                pendingLoad = null;
                LoadScene(load.name, load.mode);
            }
        }

        static void LoadScene(string name, LoadSceneMode mode)
        {
            if (!sceneBuilders.TryGetValue(name, out var builder))
            {
                throw new UnityException("Scene '" + name + "' is not registered by the host");
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in objects.ToArray())
                {
                    if (go.transform.parent == null && go.IsLive && go.sceneName != DontDestroySceneName)
                    {
                        DestroyNow(go);
                    }
                }
                ActiveSceneName = name;
            }
            int first = objects.Count;
            suspended++;
            try
            {
                builder();
            }
            finally
            {
                suspended--;
            }
            foreach (var go in objects.GetRange(first, objects.Count - first))
            {
                go.sceneName = name;
            }
            foreach (var go in objects.GetRange(first, objects.Count - first))
            {
                if (go.transform.parent == null && go.IsLive)
                {
                    ActivateTree(go);
                }
            }
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Transform parent, bool placed, Vector3 position) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                throw new ArgumentException("Instantiate needs a GameObject or a Component");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            suspended++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                {
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, pair.Value, c.GetType(), typeof(Component), map);
                    }
                }
                copy.name = source.name + "(Clone)";
                copy.sceneName = ActiveSceneName;
                if (parent != null)
                {
                    copy.transform.SetParent(parent, false);
                }
                if (placed)
                {
                    copy.transform.position = position;
                }
            }
            finally
            {
                suspended--;
            }
            if (suspended == 0 && copy.IsLive && copy.activeInHierarchy)
            {
                ActivateTree(copy);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.active = source.active;
            map[source] = copy;
            var from = source.transform;
            var to = (RectTransform)copy.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.eulerAngles = from.eulerAngles;
            to.localScale = from.localScale;
            to.sizeDelta = ((RectTransform)from).sizeDelta;
            foreach (var c in source.components)
            {
                if (!(c is Transform))
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.AttachComponent(cc);
                    map[c] = cc;
                }
            }
            foreach (var child in from.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(to, false);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Type stop, Dictionary<object, object> map)
        {
            for (var t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every field not marked NonSerialized or readonly is copied, private ones
                    // included; Unity's Instantiate copies only serialized fields, public or
                    // marked SerializeField, and the rest are not copied.
                    if (!f.IsNotSerialized && !f.IsInitOnly)
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            // Anything already copied is reused, so two fields sharing one list or Serializable
            // object share one copy; Unity's default serialization gives each field its own copy.
            if (map.TryGetValue(value, out var mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            // Delegates are carried over with targets inside the copy remapped, so a handler on a
            // copied script now points at its copy; Unity's Instantiate drops plain delegates, as
            // it does not serialize them.
            if (value is Delegate d)
            {
                Delegate result = null;
                foreach (var part in d.GetInvocationList())
                {
                    var target = part.Target != null && map.TryGetValue(part.Target, out var t) ? t : part.Target;
                    result = Delegate.Combine(result, target == part.Target ? part : Delegate.CreateDelegate(d.GetType(), target, part.Method));
                }
                return result;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                map[value] = copy;
                foreach (var item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                var copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                map[value] = copy;
                CopyFields(value, copy, value.GetType(), typeof(object), map);
                return copy;
            }
            return value;
        }
    }
}
