// Stand-in for Unity's player loop: what the player program (example/) drives. It loads a scene,
// runs frames (Start, Update, coroutines, timed destruction), hands input over, registers the
// Resources assets and reports collisions, a quit and an opened URL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static bool loading;
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static GameObject pointerOver;
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>>();
        static List<Action> nextFrame = new List<Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int frameCount;

        /// <summary>The platform the game runs on; the player sets Android.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>The project's own layers, by name (Unity's built-in ones are known).</summary>
        public static Dictionary<string, int> layers = new Dictionary<string, int>();
        /// <summary>The player log's file; null writes none.</summary>
        public static string logPath;
        /// <summary>Told "quit" and "open URL" when the game asks for them.</summary>
        public static Action<string> report = s => { };

        /// <summary>Builds the scene, then awakens and enables its objects.</summary>
        public static void Load(Action build)
        {
            loading = true;
            build();
            loading = false;
            foreach (GameObject go in roots.ToArray())
                Enable(go);
        }

        /// <summary>Registers an asset for Resources.Load; a GameObject becomes a prefab.</summary>
        public static void Register(string path, Object asset)
        {
            resources[path] = asset;
            if (asset is GameObject go)
            {
                go.asset = true;
                roots.Remove(go);
            }
        }

        public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        /// <summary>The left button goes down in the next frame.</summary>
        public static void PressMouse() => Input.mouseDown = true;

        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        /// <summary>The UI object under the pointer in the next frame.</summary>
        public static void PointAt(GameObject ui) => pointerOver = ui;

        /// <summary>Reports a collision to both objects' behaviours, as the physics would.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            // Calls OnCollisionEnter on every component of both objects, whatever colliders or
            // rigidbodies they have. Unity's physics sends it only when both objects have
            // colliders and one of them has a rigidbody.
            foreach (Component c in a.components.ToArray())
                Call(c, "OnCollisionEnter", new Collision { gameObject = b });
            foreach (Component c in b.components.ToArray())
                Call(c, "OnCollisionEnter", new Collision { gameObject = a });
        }

        /// <summary>The scene's objects that are active, depth first (under root, or all).</summary>
        public static IEnumerable<GameObject> Objects(Transform root = null)
        {
            List<GameObject> found = new List<GameObject>();
            if (root is null)
                roots.ForEach(go => Collect(go, found));
            else
                Collect(root.gameObject, found);
            return found;
        }

        static void Collect(GameObject go, List<GameObject> found)
        {
            if (!go.activeInHierarchy)
                return;
            found.Add(go);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, found);
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<Action> due = nextFrame;
            nextFrame = new List<Action>();
            due.ForEach(a => a());

            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in Objects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour m && m.awoken && m.enabled)
                        running.Add(m);
            foreach (MonoBehaviour m in running)
                if (!m.started && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            // Only Start and Update run in a frame. LateUpdate and FixedUpdate, which Unity also
            // calls each frame, are never called here.
            foreach (MonoBehaviour m in running)
                if (m.started && m.enabled && m.gameObject.activeInHierarchy)
                    Call(m, "Update");

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(co);
                else if (co.frame < frameCount && Time.time >= co.resumeAt)
                    Step(co);

            foreach (KeyValuePair<GameObject, float> d in doomed.ToArray())
                if (d.Value <= Time.time)
                {
                    doomed.Remove(d);
                    Destroy(d.Key);
                }

            Input.mouseDown = false;
            Input.keys.Clear();
            pointerOver = null;
        }

        internal static void NextFrame(Action action) => nextFrame.Add(action);

        internal static void DestroyLater(GameObject go, float t) =>
            doomed.Add(new KeyValuePair<GameObject, float>(go, Time.time + t));

        /// <summary>
        /// Runs OnDisable on the object and its children but never OnDestroy, which Unity calls on
        /// the behaviours of an object it destroys.
        /// </summary>
        static void Destroy(GameObject go)
        {
            if (go.destroyed)
                return;
            Disable(go);
            go.transform.parent = null;
            roots.Remove(go);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            go.transform.children.ForEach(c => MarkDestroyed(c.gameObject));
        }

        /// <summary>Awake (once) and OnEnable for an object that became active, children after it.</summary>
        internal static void Enable(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                Enable(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m))
                return;
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            if (m.enabled && !m.onEnabled && m.gameObject.activeInHierarchy)
            {
                m.onEnabled = true;
                Call(m, "OnEnable");
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour m && m.onEnabled)
                {
                    m.onEnabled = false;
                    Call(m, "OnDisable");
                }
            foreach (Transform child in go.transform.children.ToArray())
                Disable(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        /// <summary>
        /// Only WaitForSeconds delays a resume. Any other yielded value, such as a nested
        /// coroutine, waits just one frame, where Unity would wait for it to finish.
        /// </summary>
        static void Step(Coroutine co)
        {
            co.frame = frameCount;
            if (!co.routine.MoveNext())
                coroutines.Remove(co);
            else
                co.resumeAt = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        static void Call(Component target, string method, params object[] args)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + method;
            if (!methods.TryGetValue(key, out MethodInfo info))
                methods[key] = info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
                info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Log(string line)
        {
            if (logPath != null)
                System.IO.File.AppendAllText(logPath, line + Environment.NewLine);
        }
    }
}
