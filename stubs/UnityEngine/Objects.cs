// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Objects live in the scene that Engine runs; Instantiate copies an
// object with its children and components into it, and Destroy takes them out at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get => ownName; set => ownName = value; }

        // As in Unity, a destroyed object (or a missing one) is false.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, Time.time + t);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            foreach (var pair in map)
                if (pair.Value is Component comp && comp is not Transform)
                    Remap(comp, map);
            copy.transform.parent = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            // Every copied object, children included, gets the "(Clone)" suffix, unlike Unity,
            // which adds it to the root copy only.
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and unserialized ones too, where
                // Unity's Instantiate copies only serialized fields and leaves the rest at their
                // initial values.
                var clone = (Component)c.MemberwiseClone();
                clone.Cloned();
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToArray())
                Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        // Points the copy's references to parts of the copied object at their counterparts.
        static void Remap(Component comp, Dictionary<Object, Object> map)
        {
            for (Type t = comp.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(comp);
                    // Only single references and arrays are remapped; Unity also remaps references
                    // held in List fields.
                    if (v is Object o && map.TryGetValue(o, out Object to)) f.SetValue(comp, to);
                    else if (v is Object[] arr && arr.Any(e => e is not null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is not null && map.TryGetValue(copy[i], out Object e)) copy[i] = e;
                        f.SetValue(comp, copy);
                    }
                }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool active = true;
        public readonly Transform transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        public Component[] GetComponentsInChildren(Type type) =>
            GetComponents(type).Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren(type))).ToArray();

        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public GUIText guiText => GetComponent<GUIText>();
        public Collider collider => GetComponent<Collider>();

        /// <summary>
        /// Only an exact name matches here; Unity's Find also takes a path, such as a parent and
        /// child name joined by a slash.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        // Calls the method of that name on every script of the object, with the value when it takes one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public bool active { get => gameObject.active; set => gameObject.active = value; }
        public AudioSource audio => gameObject.audio;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public Camera camera => gameObject.camera;
        public GUIText guiText => gameObject.guiText;
        public Collider collider => gameObject.collider;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public Component[] GetComponents(Type type) => gameObject.GetComponents(type);

        // Gives a copy made by Instantiate what it must not share with its original.
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Cloned() => awoken = started = false;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { body = routine, owner = this };
            Engine.Advance(c);
            if (!c.done) Engine.routines.Add(c);
            return c;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the local position, rotation and scale.
        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter keeps the world position, rotation and scale instead, changing
            // the local ones.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>
        /// Read-only here; Unity can also set eulerAngles and forward.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Translate(Vector3 v) => position += TransformDirection(v);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public Vector3 TransformDirection(Vector3 v) => rotation * v;
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }
    }
}
