// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) and for the engine's part of running the scripts: Engine is a frame
// loop on a fixed 0.02 s step that sends the scripts' messages and runs their Invokes and
// coroutines. No scene file is read: the host builds the objects in code, as a scene holds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object equals null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        // Copies the object (or the component's object) with its children and components; the
        // copies' references to things inside the copied hierarchy point at their copies.
        public static T Instantiate<T>(T original) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in copies.Values.OfType<Component>())
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.DeclaringType.Assembly != typeof(Object).Assembly && f.GetValue(c) is Object o && copies.ContainsKey(o))
                        f.SetValue(c, copies[o]);
            copy.active = false;
            copy.SetActive(source.activeSelf); // an active copy wakes as a new object does
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            copy.active = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            if (parent != null) copy.transform.SetParent(parent, false);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // Every field is copied as it stands, including private and non-serialized ones,
                // so a copy shares lists, dictionaries and arrays with the original. Unity copies
                // only serialized fields and gives the others their initial values.
                Component k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                k.awoken = k.started = false;
                copy.components.Add(k);
                copies[c] = k;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>
        /// Destroy acts at once here and sends no OnDestroy. Unity waits until the end of the
        /// current frame and then calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is Component c)
            {
                if (Engine.Live(c)) Engine.Sleep(c);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            go.transform.SetParent(null);
            foreach (GameObject g in go.Tree().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(k => k.destroyed = true);
                Engine.objects.Remove(g);
            }
        }

        // Scene loads unload nothing here, so every object is kept already.
        public static void DontDestroyOnLoad(Object target) { }
    }
#pragma warning restore 660, 661

    public sealed class GameObject : Object
    {
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // A RectTransform among the components takes the place of the Transform, as in Unity.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            transform = (Transform)Attach(transformType);
            Engine.objects.Add(this);
            foreach (Type t in components.Where(t => t != transformType)) AddComponent(t);
        }

        Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> live = Tree().Where(g => g.activeInHierarchy).ToList();
            active = value;
            if (value) live = Tree().Where(g => g.activeInHierarchy).ToList();
            foreach (Component c in live.SelectMany(g => g.components).ToList())
                if (value) Engine.Wake(c); else Engine.Sleep(c);
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        /// <summary>
        /// A message that no component has a method for is silent here. Unity's SendMessage by
        /// default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => Engine.Send(c, methodName, value));
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.calls.Add((this, methodName, Engine.now + time));

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null));
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(r);
            Engine.Resume(r);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Positions take no scale, since this Transform has none; Unity also applies the
            // parents' scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Transform parent => parentTransform;
        public Transform root => parent == null ? this : parent.root;

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This matches only direct children by exact name, whereas Unity's Find also accepts a
        /// path through several levels separated by slashes.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        // Turns the forward axis to the point, with no roll: worldUp is taken as Vector3.up.
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = (worldPosition - position).normalized;
            rotation = Quaternion.Euler((float)(-Math.Asin(d.y) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    public class RectTransform : Transform { }

    // The frame loop, for the host (a test or the example): Step runs one frame, Run some seconds,
    // Clear empties the scene and resets the time, the saved preferences and the services.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> calls = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static double now;
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double since;
            public int frame;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) Step();
        }

        public static void Step()
        {
            // Each frame runs one FixedUpdate and one Update, with deltaTime fixed at the step.
            // Unity runs FixedUpdate on its own clock, zero or more times per frame, and takes
            // deltaTime from real frame time.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            now += Time.deltaTime;
            frame++;
            foreach (Component c in Components().Where(c => !c.started))
                if (Live(c))
                {
                    c.started = true;
                    Send(c, "Start");
                }
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (Component c in Components().Where(c => c.started))
                    if (Live(c)) Send(c, message);
            foreach (var call in calls.Where(k => k.due <= now + 1e-4).ToList())
            {
                calls.Remove(call);
                if (!call.owner.destroyed) Send(call.owner, call.method);
            }
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && frame > r.frame && (!(r.wait is WaitForSeconds w) || now >= r.since + w.seconds - 1e-4))
                    Resume(r);
            Input.down.Clear();
        }

        public static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            calls.Clear();
            routines.Clear();
            now = 0;
            frame = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Application.loads.Clear();
            Application.loadedLevelName = "";
            Application.openedURL = null;
            Application.quit = false;
            Analytics.Analytics.sent.Clear();
            Advertisements.Advertisement.readyAd = null;
            Input.down.Clear();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
        }

        static List<Component> Components() => objects.SelectMany(g => g.components).ToList();

        internal static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (Live(c)) Send(c, "OnEnable");
        }

        internal static void Sleep(Component c)
        {
            if (!(c is Behaviour b) || b.enabled) Send(c, "OnDisable");
            routines.RemoveAll(r => r.owner == c);
        }

        internal static MethodInfo Find(Type type, string name) => type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        // Sends a message as the engine does: a missing method is no error, an exception is logged.
        internal static void Send(Component c, string message, object value = null)
        {
            MethodInfo m = Find(c.GetType(), message);
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Resume(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            r.since = now;
            r.frame = frame;
        }
    }
}
