/*
 * Stand-in for the game engine (not the engine): objects, components, transforms and the frame
 * loop, run headless. The host (example/ and the tests) registers each scene as code that builds
 * it, loads one with Engine.Load and runs frames with Engine.Frame; the scripts' Awake, Start,
 * FixedUpdate, Update and OnTriggerEnter2D are called by name, as the engine calls them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661 // == follows the engine: a destroyed object equals null

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool Gone => false;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Gone, bNull = b is null || b.Gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a GameObject can be cloned in this stub: given a component, Clone gets null and
        /// throws, unlike Unity, which clones the component's object and returns the copy of that
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.Clone(original as GameObject, position, rotation);

        /// <summary>
        /// Passing a component removes its whole object in this stub, unlike Unity, where Destroy
        /// of a component removes only that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) =>
            Engine.dying.Add((obj as GameObject ?? ((Component)obj).gameObject, Time.time + t));

        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Live().SelectMany(g => g.components.Prepend<object>(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal bool self = true, kept, gone;
        internal readonly List<Component> components = new List<Component>();

        internal override bool Gone => gone;

        public GameObject(string name = "GameObject", params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                Attach((Component)Activator.CreateInstance(type));
            }
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && !gone && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake is run when an object comes to life here; OnEnable and OnDisable are never
        /// called, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            self = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree() =>
            transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        public void SendMessage(string methodName, object value = null)
        {
            if (!components.ToArray().Select(c => Engine.Call(c, methodName, value)).ToList().Contains(true))
            {
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        internal override bool Gone => gameObject is null || gameObject.gone;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component { }

    // A child keeps its local place and turn, and follows its parent's position and rotation.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            // Unlike Unity, whose parent setter keeps the world position by changing the local
            // one, this setter changes nothing but the parent link.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parents' scale takes no part here, unlike Unity, where a child's offset is scaled by
            // its parents' scale.
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : parent.rotation.Inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : parent.rotation.Inverse * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public Vector3 up
        {
            get => rotation * new Vector3(0, 1, 0);
            set => rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg));
        }

        public Transform GetChild(int index) => children[index];
    }

    // The transform of a UI object: its anchored position is its local x, y in screen pixels; the
    // pivot is where that position lies in its rectangle, (0, 0) bottom left to (1, 1) top right.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        internal bool Contains(Vector2 point)
        {
            Vector2 p = (Vector2)position - new Vector2(pivot.x * sizeDelta.x, pivot.y * sizeDelta.y);
            return point.x >= p.x && point.y >= p.y && point.x <= p.x + sizeDelta.x && point.y <= p.y + sizeDelta.y;
        }
    }

    // For the host: scenes, loading and the frame loop, 60 frames a second unless the host sets
    // frameTime; the fixed step runs as often as the game time passed calls for.
    public static class Engine
    {
        public static float frameTime = 1 / 60f;
        static float fixedTimeOwed;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject target, float at)> dying = new List<(GameObject, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Component> waking = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int holding;
        internal static int loaded = -1, pending = -1;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);

        // Destroys every object not kept by DontDestroyOnLoad, then builds the scene; Awake waits
        // until the whole scene is built.
        public static void Load(int index)
        {
            pending = -1;
            foreach (GameObject g in objects.Where(g => g.transform.parent is null && !g.kept).ToList())
            {
                Remove(g);
            }
            loaded = index;
            Hold(() => { scenes[index].build(); return 0; });
        }

        public static void Frame()
        {
            float frame = Time.timeScale * frameTime;
            Time.deltaTime = frame;
            Time.time += frame;
            Time.unscaledTime += frameTime;
            List<MonoBehaviour> live = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Call(b, "Start");
            }
            for (fixedTimeOwed += frame; fixedTimeOwed >= Time.fixedDeltaTime; fixedTimeOwed -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Each(live, "FixedUpdate");
                Physics2D.Step();
            }
            Time.deltaTime = frame;
            Each(live, "Update");
            foreach (var d in dying.Where(d => d.at <= Time.time).ToList())
            {
                dying.Remove(d);
                Remove(d.target);
            }
            Input.mouseUp = false;
            Input.keyDown = null;
            if (pending >= 0)
            {
                Load(pending);
            }
        }

        static void Each(List<MonoBehaviour> live, string method)
        {
            foreach (MonoBehaviour b in live.Where(b => b.gameObject.activeInHierarchy))
            {
                Call(b, method);
            }
        }

        static void Remove(GameObject g)
        {
            foreach (GameObject o in g.Tree().ToList())
            {
                o.gone = true;
                objects.Remove(o);
            }
            g.transform.parent = null;
        }

        // Calls a script's method by name, with the argument where the method takes one; an
        // exception is printed and the game goes on, as in the engine.
        internal static bool Call(object target, string name, object argument = null)
        {
            (Type, string) key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            return m != null;
        }

        internal static T Hold<T>(Func<T> make)
        {
            holding++;
            try
            {
                return make();
            }
            finally
            {
                holding--;
                Wake(null);
            }
        }

        // Awake for each component that has come to life in an active object, once.
        internal static void Wake(GameObject g)
        {
            waking.AddRange(g?.Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.awoken)
                            ?? new Component[0]);
            while (holding == 0 && waking.Count > 0)
            {
                Component c = waking[0];
                waking.RemoveAt(0);
                if (!c.awoken && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            }
        }

        // A clone of the object with its children and components, each component's fields copied
        // as they stand on the original.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) => Hold(() =>
        {
            GameObject clone = Copy(original, null);
            clone.name += "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            return clone;
        });

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name, original.transform.GetType())
            {
                tag = original.tag, layer = original.layer, self = original.self
            };
            CopyFields(original.transform, copy.transform);
            copy.transform.parent = parent;
            foreach (Component c in original.components.Skip(1))
            {
                CopyFields(c, copy.Attach((Component)Activator.CreateInstance(c.GetType())));
            }
            foreach (Transform child in original.transform.children.ToList())
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (!f.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        // Unity copies only serialized fields and points references into the
                        // cloned hierarchy at their copies. This copies private fields too and
                        // leaves such references pointing at the original's objects.
                        f.SetValue(to, value is Array a ? a.Clone() : value);
                    }
                }
            }
        }
    }
}
