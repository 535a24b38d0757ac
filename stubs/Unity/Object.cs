// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, MonoBehaviour):
// plain in-memory objects, no renderer. The engine's part (lifecycle, scene) lives in EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go) return (T)(Object)EngineHost.Clone(go);
            Component c = original as Component;
            GameObject copy = EngineHost.Clone(c.gameObject);
            return (T)(Object)copy.components[c.gameObject.components.IndexOf(c)];
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) EngineHost.Destroy(go);
            else if (obj is Component c && !(c is Transform))
            {
                EngineHost.DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            RectTransform t = new RectTransform();
            t.go = this;
            components.Add(t);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>Live, in the scene (not a prefab) and not destroyed.</summary>
        internal bool inScene
        {
            get
            {
                if (destroyed) return false;
                Transform t = transform;
                while (t.parent != null) t = t.parent;
                return !t.gameObject.isAsset;
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.objects)
                if (go.name == name && go.inScene) return go;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            EngineHost.SceneDefaults(c);
            if (inScene) EngineHost.Awake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            for (int i = 0; i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public MonoBehaviour() { }
    }

    public class Sprite : Object { }

    public class Camera : Behaviour { }
}
