// The engine's own loop, which the example drives in place of the player: scenes registered by
// name, one call a frame, prefabs kept out of the scene, Instantiate's copies and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60f;
        public const float fixedTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        internal static bool building;
        private static float fixedClock;

        /// <summary> The scene loaded last. </summary>
        public static string scene { get; private set; }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static bool HasScene(string name)
        {
            return scenes.ContainsKey(name);
        }

        /// <summary> Unloads the scene (DontDestroyOnLoad objects stay), builds the named one, then wakes it. </summary>
        public static void LoadScene(string name)
        {
            // Unity's LoadScene finishes in the next frame. Here the old root objects are killed
            // and the new scene is built and woken before this call returns.
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keep)
                {
                    Kill(go);
                }
            }
            scene = name;
            int first = objects.Count;
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
            {
                if (go && go.transform.parent == null && go.activeSelf)
                {
                    Propagate(go, true);
                }
            }
        }

        /// <summary> Takes a built object out of the scene, as a prefab asset for Instantiate. </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.transform.SetParent(null, false);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.asset = true;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        /// <summary> One frame: Start, fixed steps, Update, coroutines, the engine's parts, destroys and scene loads. </summary>
        public static void Frame()
        {
            // Each frame lasts exactly frameTime times timeScale, so Time.time advances by 1/60 a
            // frame at scale 1; Unity measures real elapsed time.
            float dt = frameTime * Time.timeScale;
            Time.frameCount++;
            Time.time += dt;
            Time.deltaTime = dt;
            foreach (Component c in Live())
            {
                if (!c.started && Alive(c))
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }
            fixedClock += dt;
            while (fixedClock >= fixedTime - 0.0001f)
            {
                fixedClock -= fixedTime;
                Time.deltaTime = fixedTime;
                SendAll("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = dt;
            // No LateUpdate is sent; Unity calls it each frame after Update and the coroutines.
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.frame == Time.frameCount)
                {
                    continue;
                }
                // Whatever the routine yields is ignored, so it always resumes the next frame.
                // Unity would instead wait out a WaitForSeconds, a nested coroutine or an
                // AsyncOperation.
                if (!c.owner || !c.owner.gameObject.activeInHierarchy || !Step(c))
                {
                    coroutines.Remove(c);
                }
            }
            foreach (Component c in Live())
            {
                if (Alive(c))
                {
                    c.Tick(dt);
                }
            }
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    doomed.Remove(d);
                    Kill(d.Key);
                }
            }
            if (loads.Count > 0)
            {
                // Progress here grows 0.3 a frame, not with real loading: 0.3, then 0.6, then
                // capped at 0.9 on the third frame. The scene loads on the next frame that allows
                // activation.
                AsyncOperation op = loads[0];
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                }
                else if (op.allowSceneActivation)
                {
                    loads.Clear();
                    LoadScene(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        /// <summary> Empties the engine for a fresh start: no objects, time 0, empty input and prefs. </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Kill(go);
                }
            }
            objects.Clear();
            coroutines.Clear();
            loads.Clear();
            doomed.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            fixedClock = 0;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
        }

        private static List<Component> Live()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    live.AddRange(go.components);
                }
            }
            return live;
        }

        private static bool Alive(Component c)
        {
            return !c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy;
        }

        private static void SendAll(string message)
        {
            foreach (Component c in Live())
            {
                if (c.started && Alive(c))
                {
                    Send(c, message);
                }
            }
        }

        internal static bool Step(Coroutine c)
        {
            try
            {
                return c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        /// <summary> Calls a script's message method by name, private ones too; a fault is logged as the engine does. </summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            if (!(c is MonoBehaviour))
            {
                return;
            }
            Type type = c.GetType();
            string key = type.FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (m.Name == message && m.GetParameters().Length <= 1)
                        {
                            method = m;
                        }
                    }
                }
                messages[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                // A message returning IEnumerator, such as a coroutine Start, only builds its
                // iterator here and its body never runs; Unity runs such a Start as a coroutine.
                method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!building && !go.asset && !go.destroyed && was != go.activeInHierarchy)
            {
                Propagate(go, !was);
            }
        }

        private static void Propagate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (on)
                {
                    c.Wake();
                }
                else if (c.awoken && c.isEnabled)
                {
                    Send(c, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Propagate(child.gameObject, on);
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        private static void Kill(Object obj)
        {
            if (!obj)
            {
                return;
            }
            // Neither branch sends OnDestroy, which Unity calls on each destroyed script that had
            // been awoken.
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Kill(child.gameObject);
                }
                if (go.activeInHierarchy && !go.asset)
                {
                    foreach (Component c in go.components)
                    {
                        if (c.awoken && c.isEnabled)
                        {
                            Send(c, "OnDisable");
                        }
                    }
                }
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                go.transform.SetParent(null, false);
                objects.Remove(go);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c.awoken && c.isEnabled && c.gameObject.activeInHierarchy)
                {
                    Send(c, "OnDisable");
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        // ---- the serializer: defaults for a new part and what Instantiate copies ----

        private static bool IsStub(Type t)
        {
            return t.Assembly == typeof(Engine).Assembly;
        }

        private static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool CanSerialize(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && IsStub(t)) || IsSerializableClass(t);
        }

        /// <summary> Fills what the serializer never leaves null: arrays and lists empty, strings empty, [Serializable] classes new. </summary>
        internal static void Fill(object o)
        {
            for (Type t = o.GetType(); t != null && !IsStub(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type ft = f.FieldType;
                    if (!Serialized(f) || f.GetValue(o) != null)
                    {
                        continue;
                    }
                    if (ft == typeof(string))
                    {
                        f.SetValue(o, "");
                    }
                    else if (ft.IsArray && CanSerialize(ft.GetElementType()))
                    {
                        f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && CanSerialize(ft.GetGenericArguments()[0]))
                    {
                        f.SetValue(o, Activator.CreateInstance(ft));
                    }
                    else if (IsSerializableClass(ft))
                    {
                        object v = Activator.CreateInstance(ft, true);
                        Fill(v);
                        f.SetValue(o, v);
                    }
                }
            }
        }

        /// <summary> Instantiate: copies the object with its children and parts; references inside point at the copy. </summary>
        internal static GameObject Clone(GameObject original, Transform parent, Action<GameObject> place)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(original, map);
            building = wasBuilding;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            place?.Invoke(copy);
            if (!building && copy.activeInHierarchy)
            {
                Propagate(copy, true);
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag;
            go.layer = src.layer;
            go.SetActiveQuietly(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = go;
                    go.components.Add(n);
                    map[c] = n;
                }
            }
            foreach (Transform child in src.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (IsStub(t) ? !f.IsInitOnly : Serialized(f) && CanSerialize(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType))
                    {
                        f.SetValue(dst, Remap(f.GetValue(src), map));
                    }
                }
            }
        }

        private static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null:
                case string _:
                    return v;
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Events.UnityEventBase e:
                    // A copied UnityEvent starts with no listeners; Unity's Instantiate keeps the
                    // persistent listeners set in the Inspector.
                    return Activator.CreateInstance(e.GetType());
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        na.SetValue(Remap(a.GetValue(i), map), i);
                    }
                    return na;
                case IList l:
                    IList nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in l)
                    {
                        nl.Add(Remap(item, map));
                    }
                    return nl;
            }
            if (IsSerializableClass(v.GetType()))
            {
                object n = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }
    }
}
