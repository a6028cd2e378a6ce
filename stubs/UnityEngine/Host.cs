// Stand-in for Unity's player loop, scene loading and message dispatch. The program that plays Unity's
// part (the example) registers scenes and resources here, loads one and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Length of one frame in seconds, before Time.timeScale.</summary>
        public const float frameTime = 1f / 30;
        public static bool quitRequested;

        internal static int frame;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double now;
        internal static string activeScene;
        internal static readonly List<string> sceneNames = new List<string>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<double, Action>> timers = new List<KeyValuePair<double, Action>>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static int building;

        /// <summary>Scenes get build indexes in the order they are added.</summary>
        public static void AddScene(string name, Action build)
        {
            if (!builders.ContainsKey(name))
                sceneNames.Add(name);
            builders[name] = build;
        }

        public static void AddResource(string path, Object asset) { resources[path] = asset; }

        /// <summary>Turns a built object into a prefab: an asset that gets no messages and outlives scenes.</summary>
        public static T Prefab<T>(T go) where T : Object
        {
            ((GameObject)(Object)go).asset = true;
            return go;
        }

        /// <summary>Forgets every object, routine, scene and resource, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            routines.Clear();
            timers.Clear();
            doomed.Clear();
            builders.Clear();
            sceneNames.Clear();
            resources.Clear();
            pendingScene = activeScene = null;
            building = 0;
            now = 0;
            frame = 0;
            quitRequested = false;
            Time.timeScale = 1;
            Time.deltaTime = 0;
        }

        internal static void RequestScene(string name)
        {
            if (!builders.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' is not in the build");
            pendingScene = name;
        }

        /// <summary>Loads a scene at once: the host's first load.</summary>
        public static void LoadScene(string name)
        {
            RequestScene(name);
            LoadPending();
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.kept && !go.asset)
                    DestroyNow(go);
            activeScene = name;
            building++;
            try
            {
                builders[name]();
            }
            finally
            {
                building--;
            }
            // As when a scene file is read: Awake and OnEnable only once every object is there.
            foreach (GameObject go in Walk(false))
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && go.activeInHierarchy)
                        Wake((MonoBehaviour)c);
        }

        /// <summary>Runs frames for the given game-independent seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames && !quitRequested; i++)
                Step();
        }

        public static void Step()
        {
            frame++;
            // Every frame lasts exactly frameTime times Time.timeScale, so at a scale of 0.5
            // deltaTime is 1/60 s on each step. Unity's deltaTime instead follows the real time
            // each frame took.
            Time.deltaTime = frameTime * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour mb in live)
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in live)
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                    Call(mb, "Update");
            foreach (Coroutine r in routines.ToArray())
            {
                if (r.done || r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                    r.done = true;
                else if (frame >= r.resumeFrame && now + 1e-6 >= r.resumeAt)
                    Advance(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (KeyValuePair<double, Action> t in timers.ToArray())
                if (now + 1e-6 >= t.Key)
                {
                    timers.Remove(t);
                    Guard(t.Value);
                }
            foreach (Object o in doomed.ToArray())
                DestroyNow(o);
            doomed.Clear();
            if (pendingScene != null)
                LoadPending();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Walk(false))
                foreach (Component c in go.components)
                    if (c is MonoBehaviour)
                        list.Add((MonoBehaviour)c);
            return list;
        }

        /// <summary>Scene objects, depth first in hierarchy order; prefabs are left out.</summary>
        public static List<GameObject> Walk(bool includeInactive)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.asset && !go.destroyed)
                    list.AddRange(Tree(go, includeInactive));
            return list;
        }

        internal static List<GameObject> Tree(GameObject top, bool includeInactive)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(top, includeInactive, list);
            return list;
        }

        static void Collect(GameObject go, bool includeInactive, List<GameObject> list)
        {
            if (!includeInactive && !go.activeSelf)
                return;
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, includeInactive, list);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (building > 0 || mb.gameObject.isAsset || mb.destroyed)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                Call(mb, "OnEnable");
        }

        internal static void Activated(GameObject go)
        {
            foreach (GameObject g in Tree(go, false))
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour && g.activeInHierarchy)
                        Wake((MonoBehaviour)c);
        }

        /// <summary>A deactivated object's coroutines stop.</summary>
        internal static void Deactivated(GameObject go)
        {
            // Deactivation here only stops coroutines and sends no OnDisable. Unity, by contrast,
            // calls OnDisable on each enabled behaviour that goes inactive.
            foreach (GameObject g in Tree(go, true))
                foreach (Component c in g.components)
                    if (c is MonoBehaviour)
                        StopCoroutines((MonoBehaviour)c, null);
        }

        /// <summary>Calls a message by name, private ones too; absent messages are skipped.</summary>
        public static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name, args.Length);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
            methods[key] = found;
            return found;
        }

        static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine r = new Coroutine { owner = owner, routine = routine, methodName = name };
            routines.Add(r);
            Advance(r);
            return r;
        }

        /// <summary>Runs a coroutine to its next yield: a number or null waits a frame, WaitForSeconds game time.</summary>
        static void Advance(Coroutine r)
        {
            bool more = false;
            Guard(() => more = r.routine.MoveNext());
            if (!more)
            {
                r.done = true;
                return;
            }
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            r.resumeFrame = frame + 1;
            // Only WaitForSeconds waits for time. Any other yielded value, including another
            // routine's Coroutine or an IEnumerator, resumes on the next frame, whereas Unity
            // waits until a yielded coroutine has finished.
            r.resumeAt = wait == null ? 0 : now + wait.seconds;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine r in routines)
                if (r.owner == owner && (name == null || r.methodName == name))
                    r.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time)
        {
            timers.Add(new KeyValuePair<double, Action>(now + time, () =>
            {
                if (!owner.destroyed)
                    Call(owner, name);
            }));
        }

        internal static void Destroy(Object o, float t)
        {
            if (t <= 0)
                doomed.Add(o);
            else
                timers.Add(new KeyValuePair<double, Action>(now + t, () => doomed.Add(o)));
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent when an object or component is removed here.
        /// Unity calls OnDestroy, and OnDisable on enabled ones, for destroyed behaviours.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (GameObject g in Tree(go, true))
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                    c.destroyed = true;
                objects.Remove(g);
            }
            if (go.transform.parentTransform != null)
                go.transform.parentTransform.children.Remove(go.transform);
        }

        internal static Object Instantiate(Object original, Vector3? position = null, Quaternion? rotation = null)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = Clone(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map);
            }
            finally
            {
                building--;
            }
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (copy.activeInHierarchy)
                Activated(copy);
            return map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            t.parentTransform = parent;
            if (parent != null)
                parent.children.Add(t);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, t, map);
            return copy;
        }

        /// <summary>References into the copied hierarchy point at the copy; events start without listeners.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour)
                ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            // Every instance field is copied, including private and unserialized ones. Values that
            // are not Unity Objects, arrays or generic lists are shared by reference with the
            // source. Unity instead copies only serialized fields and gives serializable classes
            // their own copies.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
            }
            if (value is Events.UnityEventBase)
                return Activator.CreateInstance(value.GetType());
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
