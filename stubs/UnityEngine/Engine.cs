// Stand-in for the Unity engine, not the engine itself: just the objects, components and frame loop
// that the game's scripts use, so they run in a console process. Nothing is drawn or heard.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// This stub builds a new object carrying only the name plus "(Clone)", the tag, the
        /// position and the scale. Unity copies every component and child, and also accepts
        /// components, which here would fail on the null source.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Engine.time + t));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        private bool _active = true;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        /// <summary>
        /// This stub only sets the flag. Unity also calls OnEnable or OnDisable on the object's
        /// scripts and affects its children.
        /// </summary>
        public void SetActive(bool value)
        {
            _active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// This stub only attaches the component. Unity calls Awake (and OnEnable) at once when the
        /// object is active, while here only Start and Update are ever called.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.Live().Find(go => go.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Live().Find(go => go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Live().FindAll(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            Engine.Routine routine = new Engine.Routine { owner = this, name = methodName, steps = (IEnumerator)Engine.Call(this, methodName) };
            if (routine.Step())
            {
                Engine.routines.Add(routine);
            }
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public void Translate(float x, float y, float z)
        {
            position += new Vector3(x, y, z);
        }
    }

    /// <summary>
    /// The engine's part, run by a host (the example, a test) on objects it builds as a scene would
    /// hold them.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public float resumeAt;
            public int frame;

            public bool Step()
            {
                frame = _frame;
                if (!steps.MoveNext())
                {
                    return false;
                }
                WaitForSeconds wait = steps.Current as WaitForSeconds;
                resumeAt = time + (wait == null ? 0f : wait.seconds);
                return true;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
        private static GameObject _hovered;
        private static bool _unload;
        private static int _frame;
        internal static float time;

        /// <summary>Empties the scene and everything the engine kept, for a new start.</summary>
        public static void Clear()
        {
            EndScene();
            time = 0f;
            Input.mousePosition = new Vector3(0f, 0f, 0f);
            SceneManagement.SceneManager.requested = null;
            Application.openedURL = null;
        }

        /// <summary>Sets a field the way the scene loader sets a serialized one, private ones included.</summary>
        public static void SetField(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>Runs one frame of deltaTime seconds; press is a left click at Input.mousePosition.</summary>
        public static void Frame(float deltaTime, bool press = false)
        {
            _frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Input.pressed = press;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && IsLive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Physics();
            Pointer();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && IsLive(b))
                {
                    Call(b, "Update");
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!IsLive(r.owner, false) || r.frame != _frame && time >= r.resumeAt && !r.Step())
                {
                    routines.Remove(r);
                }
            }
            foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
            {
                if (time >= d.Value)
                {
                    pendingDestroys.Remove(d);
                    if (d.Key is Component c)
                    {
                        c.gameObject.components.Remove(c);
                    }
                    objects.Remove(d.Key as GameObject);
                }
            }
            // LoadScene here only empties the scene at the end of the frame. No objects of a new
            // scene appear, unlike Unity.
            if (_unload)
            {
                EndScene();
            }
            Input.pressed = false;
        }

        private static void EndScene()
        {
            objects.Clear();
            routines.Clear();
            pendingDestroys.Clear();
            _touching.Clear();
            _hovered = null;
            _unload = false;
        }

        internal static void Unload()
        {
            _unload = true;
        }

        internal static List<GameObject> Live()
        {
            return objects.FindAll(go => go.activeSelf);
        }

        internal static object Call(Component target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // With DoNotWrapExceptions, a script's exception leaves Frame unfinished. Unity logs
            // it and goes on with the other scripts.
            return m == null ? null : m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static bool IsLive(Behaviour b, bool needsEnabled = true)
        {
            return (b.enabled || !needsEnabled) && b.gameObject.activeSelf && objects.Contains(b.gameObject);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        found.Add(b);
                    }
                }
            }
            return found;
        }

        private static void Send(GameObject target, string method, params object[] args)
        {
            foreach (Component c in target.components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Call(c, method, args);
                }
            }
        }

        private static List<BoxCollider2D> Colliders()
        {
            List<BoxCollider2D> found = new List<BoxCollider2D>();
            foreach (GameObject go in Live())
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box != null && box.enabled)
                {
                    found.Add(box);
                }
            }
            return found;
        }

        // A box is one unit square around its object's position.
        private static bool Holds(BoxCollider2D box, Vector3 point, float half)
        {
            Vector3 at = box.transform.position;
            return System.Math.Abs(point.x - at.x) < 0.5f + half && System.Math.Abs(point.y - at.y) < 0.5f + half;
        }

        /// <summary>
        /// Every box is a one-unit square and only OnTriggerEnter2D is sent. Unity uses the
        /// collider's size and also sends OnTriggerStay2D and OnTriggerExit2D.
        /// </summary>
        private static void Physics()
        {
            List<BoxCollider2D> boxes = Colliders();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (moving && Holds(a, b.transform.position, 0.5f))
                    {
                        touching.Add((a, b));
                        if (!_touching.Contains((a, b)))
                        {
                            Send(a.gameObject, "OnTriggerEnter2D", b);
                            Send(b.gameObject, "OnTriggerEnter2D", a);
                        }
                    }
                }
            }
            _touching = touching;
        }

        /// <summary>
        /// This stub sends OnMouseDown, OnMouseOver and OnMouseExit only. Unity also sends
        /// OnMouseEnter, OnMouseDrag and OnMouseUp.
        /// </summary>
        private static void Pointer()
        {
            GameObject main = GameObject.FindWithTag("MainCamera");
            Camera camera = main == null ? null : main.GetComponent<Camera>();
            if (camera == null)
            {
                return;
            }
            Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
            BoxCollider2D hit = Colliders().Find(box => Holds(box, point, 0f));
            GameObject over = hit == null ? null : hit.gameObject;
            if (_hovered != null && _hovered != over)
            {
                Send(_hovered, "OnMouseExit");
            }
            _hovered = over;
            if (over != null)
            {
                if (Input.pressed)
                {
                    Send(over, "OnMouseDown");
                }
                Send(over, "OnMouseOver");
            }
        }
    }
}
