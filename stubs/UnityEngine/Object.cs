// Stands in for the Unity engine: objects, the scene and the frame step. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
#pragma warning disable 660, 661
    public class Object {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) {
            if ((object)a == null || (object)b == null) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0) {
            if ((object)obj == null) return;
            float due = Time.realtimeSinceStartup + t;
            if (!Engine.dying.TryGetValue(obj, out float old) || due < old) Engine.dying[obj] = due;
        }
        public static GameObject Instantiate(GameObject original) => Engine.Clone(original, original.transform.position, original.transform.rotation);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal List<Component> comps = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.all.Add(this);
        }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) { active = value; }
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>() {
            for (var t = transform; t != null; t = t.parent) {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity. Only Start is called, and that happens on
        /// the next Engine.Step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            comps.Add(c);
            return c;
        }
        /// <summary>
        /// A component without the method is skipped silently. Unity's default logs an error when
        /// no component on the object receives the message.
        /// </summary>
        public void SendMessage(string method) {
            foreach (var b in comps.OfType<MonoBehaviour>().ToList()) Engine.Call(b, method);
        }
        // A name, or a path "A/B" read upward from the last name; active objects only.
        public static GameObject Find(string path) {
            var names = path.Split('/');
            return Engine.all.FirstOrDefault(g => g.activeInHierarchy && Named(g.transform, names));
        }
        static bool Named(Transform t, string[] names) {
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.gameObject.name != names[i]) return false;
            return true;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string method) => gameObject.SendMessage(method);
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;
    }

    public enum Space { World, Self }

    // Position and rotation through the parent chain; no scale.
    public class Transform : Component {
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 localEulerAngles {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        internal Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        // A child's name or path; inactive children too.
        public Transform Find(string path) {
            var t = this;
            foreach (var n in path.Split('/')) {
                t = t.children.FirstOrDefault(c => c.gameObject.name == n);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        public void SetParent(Transform p) {
            var pos = position;
            var rot = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }
        public void Translate(Vector3 v, Space space = Space.Self) => position += space == Space.World ? v : rotation * v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
        public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position);
        public void LookAt(Transform target) => LookAt(target.position);
        public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
    }

    // The host's side: steps frames, empties the scene, takes prefabs out of it, registers assets.
    public static class Engine {
        public const float step = 0.02f;
        internal static List<GameObject> all = new List<GameObject>();
        internal static Dictionary<Object, float> dying = new Dictionary<Object, float>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Clear() {
            all.Clear();
            dying.Clear();
            Physics.contacts.Clear();
            Resources.assets.Clear();
            Input.keys.Clear();
            Input.axes.Clear();
            Input.buttons.Clear();
            Input.mousePosition = Vector3.zero;
            Time.realtimeSinceStartup = 1;
            SceneManagement.SceneManager.active = "";
            Application.quitAsked = false;
            Cursor.lockState = CursorLockMode.None;
        }
        // A prefab is never stepped, found or collided.
        public static GameObject Prefab(GameObject go) {
            all.Remove(go);
            foreach (var c in go.transform.children) Prefab(c.gameObject);
            return go;
        }
        public static void Register(string name, Object asset) => Resources.assets[name] = asset;
        // The components of a type on the scene's active objects.
        public static List<T> Find<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToList();

        /// <summary>
        /// Each step runs FixedUpdate exactly once, before Update. A Unity frame may run it zero or
        /// several times, depending on elapsed time.
        /// </summary>
        public static void Step(int frames = 1) {
            for (int i = 0; i < frames; i++) {
                Time.realtimeSinceStartup += step;
                Each(null);
                Each("FixedUpdate");
                Physics.Simulate();
                Each("Update");
                foreach (var d in dying.Where(d => d.Value <= Time.realtimeSinceStartup).ToList()) {
                    dying.Remove(d.Key);
                    Kill(d.Key);
                }
            }
        }
        static void Each(string message) {
            foreach (var b in Find<MonoBehaviour>()) {
                if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started) {
                    b.started = true;
                    Call(b, "Start");
                    if (!b.enabled) continue;
                }
                if (message != null) Call(b, message);
            }
        }
        internal static void Call(object target, string name, params object[] args) {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(target, args.Length == 0 ? null : args);
        }
        /// <summary>
        /// No OnDestroy or OnDisable is called here. Unity calls them on the destroyed object's
        /// behaviours.
        /// </summary>
        static void Kill(Object o) {
            if (o.destroyed) return;
            if (o is GameObject g) {
                g.transform.parent?.children.Remove(g.transform);
                Wipe(g);
            } else if (o is Component c) {
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
            }
        }
        static void Wipe(GameObject g) {
            g.destroyed = g.transform.destroyed = true;
            all.Remove(g);
            foreach (var c in g.comps) c.destroyed = true;
            foreach (var t in g.transform.children) Wipe(t.gameObject);
        }

        // Copies the object, its children and its components; references inside the copy point into it.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) {
            var map = new Dictionary<object, object>();
            var go = Copy(original, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform))
                    for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (t != typeof(MonoBehaviour)) {
                                var v = f.GetValue(c);
                                f.SetValue(pair.Value, v != null && map.TryGetValue(v, out var n) ? n : v);
                            }
            go.transform.position = position;
            go.transform.rotation = rotation;
            return go;
        }
        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map) {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.comps) {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.comps.Add(n);
                map[c] = n;
            }
            foreach (var t in original.transform.children) Copy(t.gameObject, go.transform, map);
            return go;
        }
    }
}
