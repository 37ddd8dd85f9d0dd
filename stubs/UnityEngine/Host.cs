// Stand-in for the game engine's player loop (not the engine itself): what a host program needs to play
// the engine's part - load a scene set-up by build index, step a frame, feed input, deliver a contact.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Builds the objects of the scene with the given build index.</summary>
        public static Action<int> SetUp;
        public static Action<string> Log = Console.WriteLine;
        public static Action<GameObject, string> AnimationPlayed;
        public static Action<int> SceneLoaded;
        public static bool quitRequested;

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object, float)> destroyQueue = new List<(Object, float)>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static int activeScene = -1;
        internal static int? pendingScene;
        internal static int frame;
        internal static bool loading, keyDown;
        internal static KeyCode key;
        internal static GameObject mouseDownOver;
        private static bool nextKeyDown;
        private static KeyCode nextKey;
        private static GameObject nextMouseDownOver, nextMouseExit;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects { get { return sceneObjects.Where(g => !g.destroyed); } }

        /// <summary>A script's public and [SerializeField] fields, its base classes' included: what the inspector shows.</summary>
        public static IEnumerable<FieldInfo> SerializedFields(Type script)
        {
            for (Type type = script; type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField))) yield return field;
        }

        /// <summary>Takes the object and its children out of the scene: a prefab, which never runs.</summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            foreach (Transform t in Tree(prefab.transform)) sceneObjects.Remove(t.gameObject);
            return prefab;
        }

        public static void PressKey(KeyCode pressed) { nextKeyDown = true; nextKey = pressed; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void Click(GameObject target) { nextMouseDownOver = target; }
        public static void MouseExit(GameObject target) { nextMouseExit = target; }

        /// <summary>OnCollisionEnter2D on each, with the other; skips disabled colliders and ignored pairs.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (!Touching(ca, cb)) return;
            SendToAll(a, "OnCollisionEnter2D", new Collision2D { gameObject = b, collider = cb, rigidbody = b.GetComponent<Rigidbody2D>() }, false);
            SendToAll(b, "OnCollisionEnter2D", new Collision2D { gameObject = a, collider = ca, rigidbody = a.GetComponent<Rigidbody2D>() }, false);
        }

        /// <summary>OnTrigger{phase}2D on each, with the other's collider: phase is Enter, Stay or Exit.</summary>
        public static void Trigger(string phase, GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (!Touching(ca, cb)) return;
            SendToAll(a, "OnTrigger" + phase + "2D", cb, false);
            SendToAll(b, "OnTrigger" + phase + "2D", ca, false);
        }

        private static bool Touching(Collider2D a, Collider2D b)
        {
            return a != null && b != null && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy
                && !Physics2D.ignored.Contains((a, b));
        }

        /// <summary>Unloads the scene now and builds the one with this build index.</summary>
        public static void LoadScene(int buildIndex)
        {
            pendingScene = null;
            List<GameObject> old = sceneObjects.ToList();
            foreach (GameObject g in old) g.destroyed = true;
            foreach (GameObject g in old) CallOnDestroy(g, false);
            sceneObjects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Physics2D.ignored.Clear();
            activeScene = buildIndex;
            loading = true;
            try { SetUp(buildIndex); }
            finally { loading = false; }
            foreach (GameObject g in sceneObjects.ToList()) AwakeTree(g);
            if (SceneLoaded != null) SceneLoaded(buildIndex);
        }

        /// <summary>One frame: physics, Start, mouse (exit, then over), Update, coroutines, then destroys and a pending scene load.</summary>
        public static void Step(float frameTime)
        {
            frame++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            keyDown = nextKeyDown; key = nextKey; mouseDownOver = nextMouseDownOver;
            nextKeyDown = false; nextKey = KeyCode.None; nextMouseDownOver = null;
            List<GameObject> objects = sceneObjects.ToList();
            foreach (GameObject g in objects)
            {
                Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                if (body != null && g.activeInHierarchy) body.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour b in Running(objects).Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start", null);
            }
            if (nextMouseExit != null) SendToAll(nextMouseExit, "OnMouseExit", null, true);
            if (mouseDownOver != null) SendToAll(mouseDownOver, "OnMouseOver", null, true);
            nextMouseExit = null;
            foreach (MonoBehaviour b in Running(objects).Where(b => b.started).ToList())
                if (Running(b)) Call(b, "Update", null);
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (frame >= c.resumeFrame && Time.time >= c.resumeTime && !c.Advance()) coroutines.Remove(c);
            }
            foreach ((Object, float) entry in destroyQueue.Where(d => Time.time >= d.Item2).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.Item1);
            }
            keyDown = false; mouseDownOver = null;
            if (pendingScene.HasValue) LoadScene(pendingScene.Value);
        }

        internal static void Register(GameObject g)
        {
            foreach (Transform t in Tree(g.transform)) sceneObjects.Add(t.gameObject);
        }

        /// <summary>Awake for each behaviour of the now active objects of this tree that has not had it.</summary>
        internal static void AwakeTree(GameObject g)
        {
            if (loading || !sceneObjects.Contains(g)) return;
            foreach (Transform t in Tree(g.transform).ToList())
                if (t.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awakened).ToList())
                    {
                        b.awakened = true;
                        Call(b, "Awake", null);
                    }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // A destroyed component gets no OnDestroy call here, whereas Unity calls OnDestroy on
            // a MonoBehaviour removed with Destroy.
            if (obj is Component)
            {
                obj.destroyed = true;
                ((Component)obj).go.components.Remove((Component)obj);
                return;
            }
            var g = (GameObject)obj;
            // Only OnDestroy runs before removal; Unity calls OnDisable first on an active object.
            CallOnDestroy(g, true);
            foreach (Transform t in Tree(g.transform))
            {
                t.gameObject.destroyed = true;
                sceneObjects.Remove(t.gameObject);
            }
            g.transform.SetParentLocal(null);
        }

        private static void CallOnDestroy(GameObject g, bool withChildren)
        {
            foreach (Transform t in withChildren ? Tree(g.transform).ToList() : new List<Transform> { g.transform })
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().Where(b => b.awakened).ToList())
                    Call(b, "OnDestroy", null);
        }

        private static IEnumerable<Transform> Tree(Transform t)
        {
            yield return t;
            foreach (Transform child in t.children.ToList())
                foreach (Transform d in Tree(child)) yield return d;
        }

        private static bool Running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        private static IEnumerable<MonoBehaviour> Running(List<GameObject> objects)
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(Running);
        }

        internal static void SendToAll(GameObject g, string methodName, object argument, bool enabledOnly)
        {
            if (g.activeInHierarchy)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (!enabledOnly || b.enabled) Call(b, methodName, argument);
        }

        /// <summary>Calls the method of that name, of any access, converting a number to its parameter's type.</summary>
        internal static void Call(Component target, string methodName, object argument)
        {
            MethodInfo method = Find(target.GetType(), methodName);
            if (method == null) return;
            ParameterInfo[] parameters = method.GetParameters();
            object[] arguments = new object[parameters.Length];
            if (parameters.Length == 1)
                arguments[0] = argument is IConvertible && parameters[0].ParameterType.IsPrimitive
                    ? Convert.ChangeType(argument, parameters[0].ParameterType) : argument;
            try { method.Invoke(target, arguments); }
            catch (TargetInvocationException e) { Report(e.InnerException, target, methodName); }
            catch (ArgumentException e) { Report(e, target, methodName); }
        }

        internal static void Report(Exception e, Component target, string methodName)
        {
            Log(e.GetType().Name + ": " + e.Message + " (" + target.GetType().Name + "." + methodName + " on " + target.name + ")");
        }

        private static MethodInfo Find(Type type, string methodName)
        {
            if (methods.TryGetValue((type, methodName), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            methods[(type, methodName)] = found;
            return found;
        }
    }

    /// <summary>Runs on from yield to yield: null waits a frame, WaitForSeconds scaled time, an IEnumerator runs nested.</summary>
    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal int resumeFrame;
        internal float resumeTime;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>False once it has ended.</summary>
        internal bool Advance()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                try
                {
                    if (!top.MoveNext()) { stack.Pop(); continue; }
                }
                catch (Exception e)
                {
                    Host.Report(e, owner, "coroutine");
                    return false;
                }
                resumeFrame = Host.frame + 1;
                if (top.Current is IEnumerator) { stack.Push((IEnumerator)top.Current); continue; }
                // A yielded Coroutine, like any value that is not WaitForSeconds or an
                // IEnumerator, waits only one frame here, whereas Unity waits for a yielded
                // Coroutine to finish.
                resumeTime = top.Current is WaitForSeconds ? Time.time + ((WaitForSeconds)top.Current).seconds : 0f;
                return true;
            }
            return false;
        }
    }
}
