// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// behaviours and transforms. No renderer, no editor; the life cycle is run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public string name
        {
            get { return this is Component c ? c.gameObject.objectName : objectName; }
            set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        public static void Destroy(Object obj)
        {
            if ((object)obj != null)
            {
                Engine.destroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            // The root is kept here even when a child is passed; Unity applies DontDestroyOnLoad
            // only to root objects and warns for a child.
            go.transform.root.gameObject.sceneName = Engine.DontDestroySceneName;
        }

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, false, default);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, false, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Engine.Clone(original, null, true, position);
            (clone as GameObject ?? (clone as Component).gameObject).transform.rotation = rotation;
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.IsLive && go.activeInHierarchy)
                {
                    var c = go.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        internal string sceneName;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            sceneName = Engine.ActiveSceneName;
            // Every object gets a RectTransform here; a new Unity GameObject gets a plain
            // Transform.
            AttachComponent(new RectTransform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        /// <summary>
        /// Any string is accepted as a tag here; Unity throws for a tag that is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public Scene scene => new Scene(transform.root.gameObject.sceneName);

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool IsLive => !destroyed && !transform.root.gameObject.isPrefab;

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (IsLive && was != activeInHierarchy)
            {
                if (value)
                {
                    Engine.ActivateTree(this);
                }
                else
                {
                    Engine.DeactivateTree(this);
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type) == null)
                {
                    AddComponent(req.m_Type);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            if (c is MonoBehaviour mb && IsLive && activeInHierarchy && Engine.suspended == 0)
            {
                Engine.Wake(mb);
            }
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        // The object it is called on is always searched, its children only while active.
        static void Collect<T>(GameObject go, List<T> list)
        {
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Collect(child.gameObject, list);
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default;
        }

        /// <summary>
        /// A method no script has is skipped in silence; Unity's SendMessage by default logs an
        /// error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Engine.Call(mb, methodName, value, value != null);
                }
            }
        }

        public void BroadcastMessage(string methodName, object parameter = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            SendMessage(methodName, parameter);
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.BroadcastMessage(methodName, parameter);
            }
        }

        /// <summary>
        /// The name is matched whole; Unity's GameObject.Find also reads a '/' in it as a path
        /// through children.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.name == name && go.IsLive && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public bool CompareTag(string t) => owner.CompareTag(t);

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T[] GetComponents<T>() => owner.GetComponents<T>();

        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();

        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

        public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);

        public void BroadcastMessage(string methodName, object parameter = null) => owner.BroadcastMessage(methodName, parameter);
    }

    public class Behaviour : Component
    {
        bool enabledState = true;

        public bool enabled
        {
            get { return enabledState; }
            set
            {
                if (enabledState == value)
                {
                    return;
                }
                enabledState = value;
                if (this is MonoBehaviour mb && mb.awoken && !mb.inAwake && owner.IsLive && owner.activeInHierarchy)
                {
                    Engine.SetEnabledState(mb, value);
                }
            }
        }

    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, inAwake, started, onEnableCalled;

        /// <summary>
        /// The routine starts even on an inactive object; Unity refuses and logs an error there.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 euler;
        Vector3 scale = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Vector3 position
        {
            // Only the parents' positions are added; Unity also applies their rotation and scale,
            // so a child at local (1,0,0) under a parent at (1,0,0) scaled 2 is at (2,0,0) here
            // and (3,0,0) in Unity.
            get { return parentTransform == null ? localPos : parentTransform.position + localPos; }
            set { localPos = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 localScale { get { return scale; } set { scale = value; } }

        public Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);

        public Vector3 eulerAngles { get { return euler; } set { euler = value; } }

        /// <summary>
        /// This is the local rotation; parents' rotations are not combined in, unlike Unity's world
        /// rotation.
        /// </summary>
        public Quaternion rotation { get { return Quaternion.Euler(euler); } set { euler = value.eulerAngles; } }

        /// <summary>
        /// Angles are added per axis; Unity composes rotations, which differs once more than one
        /// axis turns.
        /// </summary>
        public void Rotate(Vector3 eulers) => euler += eulers;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;

        public RequireComponent(Type type) { m_Type = type; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
