// Stand-in for Unity (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with just the members that the game's scripts, the example and the tests call.
// Unity can't run here; the player loop that drives these objects is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => id;
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>
        /// Only a GameObject can be copied here; any other Object throws InvalidCastException,
        /// while Unity's Instantiate also clones a component with its GameObject.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Copy((GameObject)original, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Copy((GameObject)original, g => { g.transform.position = position; g.transform.rotation = rotation; });

        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) =>
            Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>
        /// Only activation reaches Engine here. Going inactive calls nothing, while Unity calls
        /// OnDisable on the object's enabled scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                Engine.Activate(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Unity's GetComponents; the example's click uses it to find a button's target.
        public Component[] GetComponents() => components.ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour b)
                Engine.Wake(b);
            return c;
        }

        /// <summary>
        /// Any string just compares here; Unity reports an error for a tag that is not defined in
        /// the project.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() =>
            transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        public bool CompareTag(string t) => gameObject.CompareTag(t);

        // Called on a component that Instantiate has just copied, to give it state of its own.
        internal virtual void Copied() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                // Only a change from false to true does anything here; disabling sends no
                // OnDisable, which Unity would call.
                if (!was && value && this is MonoBehaviour b && b.awake && gameObject.activeInHierarchy)
                    Engine.Send(b, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        internal List<Routine> routines = new List<Routine>();

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine, behaviour = this };
            if (r.Step())
                routines.Add(r);
        }

        internal override void Copied()
        {
            awake = started = false;
            routines = new List<Routine>();
        }
    }

    // One running coroutine: it waits out `wait` seconds of scaled time, and at least one frame.
    internal class Routine
    {
        public IEnumerator body;
        public MonoBehaviour behaviour;
        public float wait;
        public int frame;

        public bool Step()
        {
            if (!Engine.Run(behaviour, () => body.MoveNext()))
                return false;
            wait = body.Current is WaitForSeconds w ? w.seconds : 0;
            frame = Time.frameCount;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent => parentTransform;

        public Vector3 position
        {
            // The parents' scale is left out in both directions here, unlike Unity, whose world
            // position includes it.
            get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        // Keeps the world position and rotation, as Unity's SetParent does by default.
        public void SetParent(Transform p)
        {
            var pos = position;
            var rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position, Vector3.up);
        public void LookAt(Transform target) => LookAt(target.position);
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Translate(Vector3 v) => position += rotation * v;

        // This transform and all below it, parents first.
        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToArray().SelectMany(c => c.Tree()));
    }
}
