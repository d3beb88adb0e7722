// Stand-in for the Unity engine, not the engine: a plain object tree with the engine's life cycle
// (Awake, OnEnable, Start, Update, OnDisable), only the members that the game, the host and the
// tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies the object tree, pointing fields that name objects of the tree at their copies.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            bool wasLoading = Engine.loading;
            Engine.loading = true;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(copies);
            foreach (Component c in copies.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object n))
                            f.SetValue(c, n);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            Engine.loading = wasLoading;
            if (!wasLoading) Engine.Activate(copy);
            return copy;
        }

        /// <summary>
        /// Unlike Unity, which destroys only the component when given one, this stub casts to
        /// GameObject when the delay runs. It also just detaches the object, with no OnDisable or
        /// OnDestroy call.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Later(t, () =>
            {
                GameObject go = (GameObject)obj;
                go.transform.SetParent(null);
                Engine.Roots.Remove(go);
            });
        }

        /// <summary>
        /// Unity also accepts a component and keeps its object; here the cast fails for anything
        /// but a GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(new T());

        internal Component AddComponent(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !Engine.loading && activeInHierarchy) mb.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!Engine.loading && was != activeInHierarchy) Changed(value);
        }

        private void Changed(bool on)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (on) mb.Wake();
                else if (mb.awoken && mb.enabled) mb.Call("OnDisable");
            }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Changed(on);
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component c in components.Skip(1))
                copies[c] = copy.AddComponent(c.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copies).transform.SetParent(copy.transform);
            return copy;
        }

        /// <summary>Fails when none of the object's scripts has the method, as the engine reports it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= mb.Call(methodName, value);
            // Unity logs this as an error and carries on; this stub throws, so the caller stops.
            if (!received) throw new MissingMethodException($"SendMessage {methodName} has no receiver!");
        }

        /// <summary>
        /// Unity reads a name holding '/' as a path through the hierarchy; this stub only compares
        /// whole names.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.Roots.ToList())
                if (root.transform.Search(name) is GameObject found) return found;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Unity's Transform.Find also follows paths such as "a/b"; here only the exact name of a
        /// direct child matches.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this);
            else Engine.Roots.Add(gameObject);
        }

        /// <summary>Adds the angles about each axis, kept within 0-360; the stand-in treats both spaces alike.</summary>
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Vector3 a = localEulerAngles;
            localEulerAngles = new Vector3((a.x + eulers.x) % 360, (a.y + eulers.y) % 360, (a.z + eulers.z) % 360);
        }

        internal GameObject Search(string n)
        {
            if (!gameObject.activeSelf) return null;
            if (name == n) return gameObject;
            foreach (Transform child in children)
                if (child.Search(n) is GameObject found) return found;
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => Engine.Later(time, () => Call(methodName));

        /// <summary>Calls the script's method of that name, with the value where it takes one; false when it has none.</summary>
        internal bool Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled) Call("OnEnable");
        }
    }
}
