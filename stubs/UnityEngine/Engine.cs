// Stand-in for the Unity engine: the frame loop and host API (EngineHost), scenes (SceneManager), Time, Resources
// (prefab text files), Application, Debug, PlayerPrefs, yield instructions and AsyncOperation.
//
// HOST API (UnityEngine.EngineHost). The engine starts no threads; the host drives it:
//   RegisterScene(name, build)  a scene: `build` creates its objects in code; their Awake/OnEnable run once it
//                               returns, so it can wire fields first. Then activeSceneChanged, sceneLoaded,
//                               sceneUnloaded(old); Start comes in the next frame.
//   LoadScene(name)             loads a registered scene now (SceneManager.LoadScene waits for the frame's end).
//   Frame()                     one frame of 1/30 s: Start, Update, Invoke, coroutines, LateUpdate,
//                               WaitForEndOfFrame, Destroy, async operations (scene loads), Application.Quit.
//   Quit()                      OnApplicationQuit to every live behaviour, then destroys all objects and saves
//                               PlayerPrefs; QuitRequested becomes true (Application.Quit does this at frame end).
//   Reset()                     destroys every object and clears engine state (scenes, time, caches, scene
//                               events) so a fresh game can start in the same process.
//   Fill(component, leftEmpty)  fills a component's empty serialized reference fields as prefab loading does
//                               (but those named, left empty as in the inspector).
//   RootObjects()               the live root objects of all scenes (DontDestroyOnLoad ones included).
//   Resources folder            env UNITY_RESOURCES, default: the src/Resources found walking up from
//                               AppContext.BaseDirectory.
//   DataPath                    Application.persistentDataPath: set it, or env UNITY_DATA_PATH, default ~/.spotgame.
//   PendingOperations           async operations not yet done (web requests, scene loads).
// Exceptions thrown by game code in messages, coroutines, invokes and events are logged, and the frame goes on,
// as in Unity.
//
// PREFAB FORMAT: Resources.Load<GameObject>("A/B") reads <Resources folder>/A/B.prefab, a text file of lines
// (blank lines and lines starting with # are ignored). Every object of a prefab has a RectTransform; the root is
// named after the file. PATH is a child path below the root ("A/B/C"; "" or "." is the root); intermediate
// objects are created. Component type names: short or full name, from any loaded assembly.
//   component: HomeView, Canvas                    components on the root
//   child: Content/Start: Button, ButtonAudio      a child (the ": components" part is optional)
//   set: Content/Start.Button.interactable = false a field or property (any access): bool, number, string, enum,
//                                                  "x, y[, z[, w]]" for Vector2/3/4, Color, Rect, or a Resources
//                                                  path for art (Sprite...); an array: items separated by ";".
//                                                  Component "GameObject" names the object itself:
//                                                  .GameObject.active / tag / layer / name.
//   ref: .HomeView.startButton = Content/Start     a reference to an object of this prefab: the GameObject, its
//                                                  transform or its component of the field's type (added if
//                                                  missing); for an array or List field, paths separated by ","
//   prefab: .HomeView.itemPrefab = View/Items/Item a reference to another prefab asset (root or its component)
//   on: Start.Button.onClick = .HomeView.OnClickButton_start   a listener wired as in the inspector (kept by copies)
// A target is PATH.Component.member (PATH may be empty: ".Comp.member"). After the lines, every serialized
// reference field (public or [SerializeField], not [NonSerialized], not readonly) of a GameObject or non-abstract
// Component type left empty is filled with the child named after the field (made if missing) or its component of
// that type; components of the project (not this engine) so made get their own fields filled the same way
// (a field whose type is already being filled higher up, e.g. a type holding its own type, is left empty).
// `set: .HomeView.mCloseBtn = null` leaves a field empty, as a field left None in the inspector.
// Prefab assets are templates: never alive, no messages, in no scene; Instantiate makes live copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 30f;
        public static void RegisterScene(string name, Action build) { if (!Engine.s_Scenes.ContainsKey(name)) Engine.s_SceneOrder.Add(name); Engine.s_Scenes[name] = build; }
        public static void LoadScene(string name) => Engine.LoadSceneNow(name, LoadSceneMode.Single);
        public static void Frame() => Engine.Frame();
        public static void Quit() => Engine.Quit();
        public static bool QuitRequested => Engine.s_Quit;
        public static void Reset() => Engine.Reset();
        public static void Fill(Component component, params string[] leftEmpty)
        {
            foreach (var name in leftEmpty) Engine.s_LeftEmpty.Add((component, name));
            Engine.BeginBatch(); try { Engine.Fill(component, 0, new HashSet<Type> { component.GetType() }); } finally { Engine.EndBatch(); }
        }
        public static GameObject[] RootObjects() => Engine.s_Objects.Where(g => !g.m_Destroyed && g.m_Transform.m_Parent == null).ToArray();
        public static string DataPath { get => Application.persistentDataPath; set { Engine.s_DataOverride = value; PlayerPrefs.Reload(); } }
        public static int PendingOperations => Engine.s_Ops.Count;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double time)> s_Destroys = new List<(Object, double)>();
        internal static readonly List<AsyncOperation> s_Ops = new List<AsyncOperation>();
        internal static readonly List<AsyncOperation> s_SceneOps = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static readonly List<string> s_SceneOrder = new List<string>();
        internal static readonly Dictionary<int, string> s_SceneNames = new Dictionary<int, string>();
        internal static readonly HashSet<int> s_Loaded = new HashSet<int>();
        static readonly List<Component> s_PendingWake = new List<Component>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal const int DdolHandle = -1, FirstHandle = 1;
        internal static int s_AssetBuild, s_ActiveScene = FirstHandle, s_BuildingScene;
        static int s_Batch, s_NextHandle = FirstHandle;
        internal static bool s_Quit, s_QuitPending, s_InFrame;
        static bool s_PastEof = true; // outside a frame, or at/after its end-of-frame step
        static string s_PendingScene;
        internal static string s_DataOverride;

        static Engine() { s_SceneNames[FirstHandle] = ""; s_SceneNames[DdolHandle] = "DontDestroyOnLoad"; s_Loaded.Add(FirstHandle); s_Loaded.Add(DdolHandle); }

        internal static void Report(Exception e) => Debug.LogException(e);

        // ---- objects ----
        internal static void CreateGameObject(GameObject go, bool rect)
        {
            var t = rect ? new RectTransform() : new Transform();
            t.m_GameObject = go; t.m_Awoken = true;
            go.m_Transform = t; go.m_Components.Add(t);
            if (s_AssetBuild > 0) go.m_IsAsset = true;
            else { s_Objects.Add(go); go.m_Scene = s_BuildingScene != 0 ? s_BuildingScene : s_ActiveScene; }
        }

        internal static int SceneOf(GameObject go) => go.m_Transform.root.m_GameObject.m_Scene;
        internal static int RootIndex(Transform t)
        {
            int i = 0, scene = t.m_GameObject.m_Scene;
            foreach (var g in s_Objects)
            {
                if (g.m_Transform == t) return i;
                if (!g.m_Destroyed && g.m_Transform.m_Parent == null && g.m_Scene == scene) i++;
            }
            return -1;
        }

        internal static RectTransform MakeRect(GameObject go)
        {
            if (go.m_Transform is RectTransform r) return r;
            var old = go.m_Transform;
            var rt = new RectTransform { m_GameObject = go, m_Awoken = true, m_Parent = old.m_Parent };
            rt.CopyFrom(old);
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (var c in rt.m_Children) c.m_Parent = rt;
            old.m_Children.Clear(); old.m_Destroyed = true;
            go.m_Components[go.m_Components.IndexOf(old)] = rt; go.m_Transform = rt;
            return rt;
        }

        internal static Transform Reparent(Transform t, Transform parent)
        {
            var go = t.m_GameObject;
            bool was = go.activeInHierarchy;
            int scene = SceneOf(go);
            t.m_Parent?.m_Children.Remove(t);
            t.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(t); else go.m_Scene = scene;
            // A plain Transform moved under a RectTransform is swapped for a new RectTransform
            // here, and the old one is marked destroyed. In Unity, SetParent keeps the plain
            // Transform. A reference held to the old Transform therefore stays valid in Unity but
            // points at a destroyed component here.
            if (parent is RectTransform && !(t is RectTransform)) t = MakeRect(go);
            if (was != go.activeInHierarchy) ActivationChanged(go, !was);
            return t;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            { Debug.LogError("AddComponent: '" + type + "' is not a component type that can be added"); return null; }
            if (typeof(Transform).IsAssignableFrom(type)) return type == typeof(RectTransform) ? MakeRect(go) : go.m_Transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && go.GetComponent(rt) == null) AddComponent(go, rt);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (!go.m_IsAsset && go.activeInHierarchy) Wake(c);
            return c;
        }

        // ---- life cycle ----
        internal static void BeginBatch() => s_Batch++;
        internal static void EndBatch()
        {
            if (--s_Batch > 0) return;
            var list = s_PendingWake.ToArray();
            s_PendingWake.Clear();
            foreach (var c in list) if (!c.m_Destroyed && c.m_GameObject.activeInHierarchy) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (c.m_Awoken || c.m_Destroyed || c.m_GameObject.m_IsAsset) return;
            if (s_Batch > 0) { if (!s_PendingWake.Contains(c)) s_PendingWake.Add(c); return; }
            c.m_Awoken = true;
            if (c is MonoBehaviour mb) { s_Behaviours.Add(mb); CallMessage(mb, "Awake"); }
            if (c is Behaviour b && b.m_Enabled && !c.m_EnabledActive && !c.m_Destroyed && c.m_GameObject.activeInHierarchy) Enable(c);
        }
        static void Enable(Component c) { c.m_EnabledActive = true; if (c is MonoBehaviour) CallMessage(c, "OnEnable"); }
        static void Disable(Component c) { c.m_EnabledActive = false; if (c is MonoBehaviour) CallMessage(c, "OnDisable"); }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.m_IsAsset || go.m_Destroyed) return;
            if (active) Activate(go); else Deactivate(go, true);
        }
        static void Activate(GameObject go)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return; // a message turned it off again
                if (c.m_Destroyed) continue;
                if (!c.m_Awoken) Wake(c);
                else if (c is Behaviour b && b.m_Enabled && !c.m_EnabledActive) Enable(c);
            }
            foreach (var ch in go.m_Transform.m_Children.ToArray()) Activate(ch.m_GameObject);
        }
        static void Deactivate(GameObject go, bool root)
        {
            if (!root && !go.m_ActiveSelf) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (c.m_EnabledActive) Disable(c);
                if (c is MonoBehaviour mb) StopCoroutine(mb, null, null);
            }
            foreach (var ch in go.m_Transform.m_Children.ToArray()) Deactivate(ch.m_GameObject, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var go = b.m_GameObject;
            if (b.m_Destroyed || go == null || go.m_IsAsset || !b.m_Awoken || !go.activeInHierarchy) return;
            if (b.m_Enabled && !b.m_EnabledActive) Enable(b);
            else if (!b.m_Enabled && b.m_EnabledActive) Disable(b);
        }

        // ---- destroy ----
        internal static void Destroy(Object o, float t)
        {
            if (o == null) return;
            if ((o as GameObject ?? (o as Component)?.m_GameObject)?.m_IsAsset == true) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            s_Destroys.Add((o, Time.s_Time + Math.Max(0f, t)));
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.m_Destroyed) return;
            if (o is GameObject go)
            {
                if (!go.m_IsAsset)
                {
                    if (go.activeInHierarchy) Deactivate(go, true);
                    SendDestroy(go);
                }
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c.m_EnabledActive) Disable(c);
                if (c.m_Awoken && c is MonoBehaviour) CallMessage(c, "OnDestroy");
                c.m_GameObject.m_Components.Remove(c);
                Kill(c);
            }
            else o.m_Destroyed = true;
        }
        static void SendDestroy(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray()) if (c.m_Awoken && !c.m_Destroyed && c is MonoBehaviour) CallMessage(c, "OnDestroy");
            foreach (var ch in go.m_Transform.m_Children.ToArray()) SendDestroy(ch.m_GameObject);
        }
        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (var c in go.m_Components) Kill(c);
            foreach (var ch in go.m_Transform.m_Children) MarkDestroyed(ch.m_GameObject);
        }
        static void Kill(Component c)
        {
            c.m_Destroyed = true; c.m_EnabledActive = false;
            if (c is MonoBehaviour mb) { s_Behaviours.Remove(mb); StopCoroutine(mb, null, null); CancelInvoke(mb, null); }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.m_GameObject;
            if (go == null || go.m_IsAsset) return;
            if (go.m_Transform.m_Parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.m_Scene = DdolHandle;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (s_Methods.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var mi in t.GetMethods(All))
                    if (mi.Name == name && !mi.IsAbstract && !mi.ContainsGenericParameters && (argc < 0 || mi.GetParameters().Length == argc)) { m = mi; break; }
            return s_Methods[key] = m;
        }
        internal static object CallMessage(Object target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args.Length);
            return m == null ? null : SafeInvoke(target, m, args.Length == 0 ? null : args);
        }
        internal static object SafeInvoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
            return null;
        }
        internal static void Broadcast(string name, params object[] args)
        {
            foreach (var mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) CallMessage(mb, name, args);
        }

        // ---- frame ----
        internal static void Frame()
        {
            if (s_InFrame) throw new InvalidOperationException("EngineHost.Frame() called during a frame");
            s_InFrame = true; s_PastEof = false;
            try
            {
                // No FixedUpdate, physics step, OnGUI or rendering runs between these steps,
                // unlike Unity's player loop, so scripts that rely on those messages never get
                // them.
                Time.Advance();
                foreach (var mb in s_Behaviours.ToArray())
                    if (!mb.m_Destroyed && mb.m_EnabledActive && !mb.m_Started)
                    {
                        mb.m_Started = true;
                        if (CallMessage(mb, "Start") is IEnumerator e && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, e);
                    }
                foreach (var mb in s_Behaviours.ToArray()) if (!mb.m_Destroyed && mb.m_EnabledActive && mb.m_Started) CallMessage(mb, "Update");
                RunInvokes();
                RunCoroutines(false);
                foreach (var mb in s_Behaviours.ToArray()) if (!mb.m_Destroyed && mb.m_EnabledActive && mb.m_Started) CallMessage(mb, "LateUpdate");
                s_PastEof = true;
                RunCoroutines(true);
                foreach (var d in s_Destroys.ToArray())
                    if (d.time <= Time.s_Time + 1e-6) { s_Destroys.Remove(d); DestroyNow(d.obj); }
                foreach (var op in s_Ops.ToArray())
                {
                    bool done;
                    try { done = op.m_Poll(); } catch (Exception e) { Report(e); done = true; }
                    if (done) { s_Ops.Remove(op); op.Finish(); }
                }
                if (s_PendingScene != null) { var n = s_PendingScene; s_PendingScene = null; LoadSceneNow(n, LoadSceneMode.Single); }
            }
            finally { s_InFrame = false; s_PastEof = true; Input.EndFrame(); }
            if (s_QuitPending) Quit();
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.m_Destroyed || mb.m_GameObject.m_IsAsset || !mb.m_GameObject.activeInHierarchy)
            { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return null; }
            var co = new Coroutine { m_Owner = mb, m_Root = routine };
            co.m_Stack.Add(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0) { Finish(co); return; }
                var top = co.m_Stack[co.m_Stack.Count - 1];
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); Finish(co); return; }
                if (co.m_Done) return;
                if (!more) { co.m_Stack.RemoveAt(co.m_Stack.Count - 1); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Add(nested); continue; }
                co.m_Wait = y; co.m_Frame = Time.s_Frame; co.m_EofFrame = s_PastEof ? Time.s_Frame + 1 : Time.s_Frame;
                if (y is WaitForSeconds w) co.m_Until = Time.s_Time + w.m_Seconds;
                return;
            }
        }
        static void Finish(Coroutine co) { co.m_Done = true; s_Coroutines.Remove(co); }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                var mb = co.m_Owner;
                if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) { Finish(co); continue; }
                bool ready;
                if (endOfFrame) ready = co.m_Wait is WaitForEndOfFrame && Time.s_Frame >= co.m_EofFrame;
                else switch (co.m_Wait)
                    {
                        case WaitForEndOfFrame _: ready = false; break;
                        case WaitForSeconds _: ready = Time.s_Frame > co.m_Frame && Time.s_Time >= co.m_Until - 1e-6; break;
                        case Coroutine c: ready = c.m_Done; break;
                        case AsyncOperation op: ready = op.isDone; break;
                        default: ready = Time.s_Frame > co.m_Frame; break;
                    }
                if (ready) Step(co);
            }
        }
        internal static void StopCoroutine(MonoBehaviour mb, Coroutine co, IEnumerator routine)
        {
            foreach (var x in s_Coroutines.ToArray())
                if (ReferenceEquals(x.m_Owner, mb) && ((co == null && routine == null) || x == co || (routine != null && x.m_Root == routine))) Finish(x);
        }

        // ---- Invoke ----
        sealed class InvokeEntry { public MonoBehaviour mb; public MethodInfo m; public string name; public double due; public float repeat; }
        internal static void Invoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            s_Invokes.Add(new InvokeEntry { mb = mb, m = m, name = name, due = Time.s_Time + Math.Max(0f, time), repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name) => s_Invokes.RemoveAll(e => ReferenceEquals(e.mb, mb) && (name == null || e.name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => s_Invokes.Exists(e => ReferenceEquals(e.mb, mb) && (name == null || e.name == name));
        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || e.due > Time.s_Time + 1e-6) continue;
                if (e.mb.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (e.repeat > 0) e.due += e.repeat; else s_Invokes.Remove(e);
                SafeInvoke(e.mb, e.m, null);
            }
        }

        // ---- scenes ----
        internal static void RequestScene(string name) => s_PendingScene = name; // loaded at the end of the (next) frame
        internal static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            if (!s_Scenes.TryGetValue(name, out var build))
            { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded."); return; }
            int oldHandle = s_ActiveScene;
            var old = oldHandle == FirstHandle ? default : new Scene(oldHandle);
            var unloaded = new List<Scene>();
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in s_Objects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.m_Scene != DdolHandle) DestroyNow(go);
                foreach (var h in s_Loaded.ToArray())
                    if (h != DdolHandle) { s_Loaded.Remove(h); if (h != FirstHandle) unloaded.Add(new Scene(h)); }
            }
            int handle = ++s_NextHandle;
            s_SceneNames[handle] = name;
            s_Loaded.Add(handle);
            if (mode == LoadSceneMode.Single) s_ActiveScene = handle;
            int prev = s_BuildingScene;
            s_BuildingScene = handle;
            BeginBatch();
            try { build?.Invoke(); }
            catch (Exception e) { Report(e); }
            finally { s_BuildingScene = prev; EndBatch(); }
            var scene = new Scene(handle);
            if (mode == LoadSceneMode.Single) { Time.s_LevelLoad = Time.s_Time; SceneManager.Raise(SceneManager.s_ActiveChanged, old, scene); }
            SceneManager.Raise(SceneManager.s_Loaded, scene, mode);
            foreach (var u in unloaded) SceneManager.Raise(SceneManager.s_Unloaded, u);
        }
        internal static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            if (!s_Scenes.ContainsKey(name))
            { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded."); return null; }
            AsyncOperation op = null;
            op = new AsyncOperation(() =>
            {
                if (s_SceneOps[0] != op) return false; // loads happen one after another
                if (op.m_Progress < 0.9f) { op.m_Progress = 0.9f; return false; }
                if (!op.allowSceneActivation) return false;
                s_SceneOps.RemoveAt(0);
                LoadSceneNow(name, mode);
                return true;
            });
            s_SceneOps.Add(op);
            return op;
        }

        internal static void Quit()
        {
            if (s_Quit) return;
            s_Quit = true; s_QuitPending = false;
            Broadcast("OnApplicationQuit");
            foreach (var go in s_Objects.ToArray()) if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            PlayerPrefs.Save();
        }

        internal static void Reset()
        {
            s_InFrame = false;
            foreach (var go in s_Objects.ToArray()) if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            s_Ops.Clear(); s_SceneOps.Clear(); s_PendingWake.Clear(); s_Scenes.Clear(); s_SceneOrder.Clear();
            s_SceneNames.Clear(); s_Loaded.Clear();
            s_Batch = 0; s_AssetBuild = 0; s_BuildingScene = 0; s_ActiveScene = FirstHandle; s_NextHandle = FirstHandle;
            s_SceneNames[FirstHandle] = ""; s_SceneNames[DdolHandle] = "DontDestroyOnLoad"; s_Loaded.Add(FirstHandle); s_Loaded.Add(DdolHandle);
            s_Quit = s_QuitPending = false; s_PendingScene = null; s_PastEof = true;
            Time.Reset(); SceneManager.ClearEvents(); Resources.ClearCache(); PlayerPrefs.Reload(); Application.Reset();
        }

        // ---- finding ----
        internal static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            var parts = (rooted ? name.Substring(1) : name).Split('/');
            string rest = string.Join("/", parts, 1, parts.Length - 1);
            foreach (var go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || go.name != parts[0] || !go.activeInHierarchy || (rooted && go.m_Transform.m_Parent != null)) continue;
                if (parts.Length == 1) return go;
                var t = go.m_Transform.Find(rest);
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }
        internal static GameObject FindWithTag(string tag) => s_Objects.FirstOrDefault(g => !g.m_Destroyed && g.tag == tag && g.activeInHierarchy);
        internal static GameObject[] FindAllWithTag(string tag) => s_Objects.Where(g => !g.m_Destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
        internal static Object[] FindObjects(Type type)
        {
            var r = new List<Object>();
            foreach (var go in s_Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                foreach (var c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }
        internal static T[] FindObjects<T>() where T : Object => FindObjects(typeof(T)).Cast<T>().ToArray();

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? at)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src == null)
            {
                var o = (Object)s_MemberwiseClone.Invoke(original, null);
                map[original] = o;
                for (var t = original.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(All)) if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(o, CopyValue(f.GetValue(original), map));
                o.name = original.name + "(Clone)";
                return o;
            }
            BeginBatch();
            try
            {
                var pairs = new List<(Component, Component)>();
                var root = CloneTree(src, map, pairs, parent is RectTransform);
                root.name = src.name + "(Clone)";
                foreach (var (s, d) in pairs) CopyComponent(s, d, map);
                var rt = root.m_Transform;
                if (src.m_Transform.m_Parent != null) { rt.position = src.m_Transform.position; rt.rotation = src.m_Transform.rotation; rt.m_LocalScale = src.m_Transform.lossyScale; }
                if (parent != null) rt.SetParent(parent, worldStays);
                if (at != null) { root.m_Transform.position = at.Value.pos; root.m_Transform.rotation = at.Value.rot; }
                if (root.activeInHierarchy) Activate(root);
                return original is GameObject ? root : (Object)map[original];
            }
            finally { EndBatch(); }
        }
        static readonly Type[] s_RectArgs = { typeof(RectTransform) };
        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs, bool rect)
        {
            rect |= src.m_Transform is RectTransform;
            var go = new GameObject(src.name, rect ? s_RectArgs : null) { tag = src.tag, layer = src.layer };
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Transform.CopyFrom(src.m_Transform);
            map[src] = go; map[src.m_Transform] = go.m_Transform;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component d;
                try { d = (Component)Activator.CreateInstance(c.GetType(), true); }
                catch { d = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType()); }
                d.m_GameObject = go;
                go.m_Components.Add(d);
                map[c] = d; pairs.Add((c, d));
            }
            foreach (var ch in src.m_Transform.m_Children)
            {
                var cc = CloneTree(ch.m_GameObject, map, pairs, rect);
                cc.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return go;
        }
        static void CopyComponent(Component s, Component d, Dictionary<object, object> map)
        {
            if (s is Behaviour sb) ((Behaviour)d).m_Enabled = sb.m_Enabled;
            // Every instance field below the engine base classes is copied, private and
            // [NonSerialized] ones included. Delegate fields keep what the new instance's
            // constructor gave them. Unity's Instantiate copies only serialized fields and leaves
            // the rest at their constructor values, so runtime state such as caches, counters or
            // dictionaries carries into clones here but not in Unity.
            for (var t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(d, CopyValue(f.GetValue(s), map));
        }
        // Unity objects of the copied tree map to their copies; arrays, Lists, Dictionaries, [Serializable] project
        // classes are copied (deep); ICloneable project/engine objects (UnityEvent) are cloned; the rest is shared.
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
            var t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || t.IsCOMObject) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a && a.Rank == 1)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                var et = t.GetElementType();
                if (!et.IsValueType && et != typeof(string)) for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (var x in (IList)v) l.Add(CopyValue(x, map));
                return l;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dct = (IDictionary)Activator.CreateInstance(t, t.GetProperty("Comparer").GetValue(v));
                map[v] = dct;
                foreach (DictionaryEntry e in (IDictionary)v) dct[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return dct;
            }
            if (t.Assembly == typeof(object).Assembly) return v;
            if (v is ICloneable c)
            {
                var r = map[v] = c.Clone();
                if (r is UnityEventBase ue) ue.m_PersistentCalls = (List<PersistentCall>)CopyValue(ue.m_PersistentCalls, map);
                return r;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false))
            {
                var r = s_MemberwiseClone.Invoke(v, null);
                map[v] = r;
                for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(All))
                        if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(r, CopyValue(f.GetValue(v), map));
                return r;
            }
            return v;
        }

        // ---- filling empty serialized references ----
        internal static bool IsSerialized(FieldInfo f) => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        internal static readonly HashSet<(Component, string)> s_LeftEmpty = new HashSet<(Component, string)>();
        internal static void Fill(Component c, int depth, HashSet<Type> stack)
        {
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                {
                    var ft = f.FieldType;
                    bool isGo = ft == typeof(GameObject);
                    if (!IsSerialized(f) || !(isGo || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.ContainsGenericParameters))) continue;
                    if (f.GetValue(c) is Object cur && cur) continue;
                    if (s_LeftEmpty.Contains((c, f.Name))) continue; // set to null in the prefab: left empty, as in the inspector
                    if (stack.Contains(ft)) continue; // a cycle (a type holding its own type): left empty
                    var host = c.m_GameObject;
                    var go = host.m_Transform.Find(f.Name)?.m_GameObject;
                    if (go == null) { go = new GameObject(f.Name); Reparent(go.m_Transform, host.m_Transform); }
                    object v;
                    if (isGo) v = go;
                    else if (typeof(Transform).IsAssignableFrom(ft)) v = ft == typeof(RectTransform) ? MakeRect(go) : go.m_Transform;
                    else
                    {
                        var comp = go.GetComponent(ft) ?? AddComponent(go, ft);
                        v = comp;
                        if (comp is MonoBehaviour && ft.Assembly != typeof(Object).Assembly && depth < 8 && stack.Add(ft))
                        { Fill(comp, depth + 1, stack); stack.Remove(ft); }
                    }
                    f.SetValue(c, v);
                }
        }
    }

    // ---- yield instructions ----
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal readonly List<IEnumerator> m_Stack = new List<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal int m_Frame, m_EofFrame;
        internal double m_Until;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_Until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                // Realtime here is the number of frames times the frame time, so the wait lasts a
                // whole number of host frames rather than wall-clock seconds. For example, 0.1 s
                // at 1/30 s per frame ends in the third frame after the wait begins, however fast
                // the host calls Frame.
                if (m_Until < 0) m_Until = Time.s_Real + waitTime;
                if (Time.s_Real < m_Until - 1e-6) return true;
                m_Until = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    // An operation the engine polls once a frame (at the frame's end) until m_Poll answers true.
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal float m_Progress;
        internal Func<bool> m_Poll;
        Action<AsyncOperation> m_Completed;

        public AsyncOperation() { }
        internal AsyncOperation(Func<bool> poll) => Track(this, poll);
        internal static void Track(AsyncOperation op, Func<bool> poll) { op.m_Poll = poll; Engine.s_Ops.Add(op); }

        public bool isDone => m_Done;
        public float progress => m_Progress;
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// Stored but never read: scene loads run strictly in the order they were asked for,
        /// whereas Unity uses priority to order pending operations.
        /// </summary>
        public int priority { get; set; }
        public event Action<AsyncOperation> completed
        {
            add { if (m_Done) value?.Invoke(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }
        internal void Finish()
        {
            m_Done = true; m_Progress = 1f;
            var c = m_Completed; m_Completed = null;
            if (c == null) return;
            foreach (Action<AsyncOperation> d in c.GetInvocationList())
                try { d(this); } catch (Exception e) { Engine.Report(e); }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        internal ResourceRequest(Object asset) : base(() => true) { m_Asset = asset; }
        public Object asset => m_Asset;
    }

    // ---- Time ----
    public static class Time
    {
        internal static double s_Time, s_Unscaled, s_Real, s_LevelLoad;
        internal static int s_Frame;
        static float s_Scale = 1f;
        /// <summary>
        /// Always the fixed frame time times timeScale, for example 1/30 s at scale 1 and 1/60 s at
        /// 0.5, however the host paces its calls; Unity measures the real length of each frame.
        /// </summary>
        public static float deltaTime => EngineHost.FrameTime * s_Scale;
        public static float unscaledDeltaTime => EngineHost.FrameTime;
        public static float time => (float)s_Time;
        public static float unscaledTime => (float)s_Unscaled;
        /// <summary>
        /// Realtime values grow by one frame time per Frame call, not with the wall clock as in
        /// Unity, so a host that runs frames quickly sees realtime run ahead of actual time.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_Real;
        public static double realtimeSinceStartupAsDouble => s_Real;
        public static float timeSinceLevelLoad => (float)(s_Time - s_LevelLoad);
        public static int frameCount => s_Frame;
        public static float timeScale { get => s_Scale; set => s_Scale = Math.Max(0f, value); }
        internal static void Advance() { s_Frame++; s_Time += EngineHost.FrameTime * s_Scale; s_Unscaled += EngineHost.FrameTime; s_Real += EngineHost.FrameTime; }
        internal static void Reset() { s_Time = s_Unscaled = s_Real = s_LevelLoad = 0; s_Frame = 0; s_Scale = 1f; }
    }

    // ---- assets from files ----
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
        public byte[] bytes => m_Bytes;
        public string text { get { using var r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true); return r.ReadToEnd(); } }
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static readonly string[] s_TextExt = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt", ".plist" };
        static readonly string[] s_ImageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp" };
        static readonly string[] s_AudioExt = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
        static string s_Root;

        internal static string Root
        {
            get
            {
                if (s_Root != null) return s_Root;
                var env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return s_Root = env;
                for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                {
                    var p = Path.Combine(d.FullName, "src", "Resources");
                    if (Directory.Exists(p)) return s_Root = p;
                }
                return s_Root = Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }
        internal static void ClearCache() { s_Prefabs.Clear(); s_Assets.Clear(); s_Root = null; }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            path = Norm(path);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = LoadPrefab(path);
                return go == null ? null : type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
            }
            if (type == typeof(TextAsset)) return LoadText(path);
            if (type == typeof(Object))
            {
                var go = LoadPrefab(path);
                if (go != null) return go;
                var file = FindFile(path, false);
                if (file == null) return null;
                var ext = Path.GetExtension(file).ToLowerInvariant();
                return Array.IndexOf(s_ImageExt, ext) >= 0 ? Placeholder(typeof(Texture2D), path)
                    : Array.IndexOf(s_AudioExt, ext) >= 0 ? Placeholder(typeof(AudioClip), path) : LoadText(path);
            }
            // Any other asset type answers a placeholder even for a path with no file, where
            // Unity's Resources.Load gives null, so a null check cannot catch a wrong art path.
            return Placeholder(type, path);
        }
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type type)
        {
            path = Norm(path);
            var dir = Path.Combine(Root, path);
            var r = new List<Object>();
            if (!Directory.Exists(dir)) return r.ToArray();
            var seen = new HashSet<string>();
            foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(x => x, StringComparer.Ordinal))
            {
                if (f.EndsWith(".meta")) continue;
                bool prefab = f.EndsWith(".prefab");
                var rel = Norm(Path.Combine(path, Path.GetRelativePath(dir, Path.ChangeExtension(f, null))));
                bool wantPrefab = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
                if (prefab != wantPrefab && type != typeof(Object)) continue;
                if (!seen.Add(rel)) continue;
                var o = type == typeof(Object) ? Load(rel) : Load(rel, type);
                if (o != null) r.Add(o);
            }
            return r.ToArray();
        }
        /// <summary>
        /// The asset is loaded inside this call, and the request turns done only when the engine
        /// polls it at the end of the frame; Unity loads in the background instead.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest(Load(path));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest(Load(path, type));
        /// <summary>
        /// Neither unload call frees anything: placeholders, text assets and prefab templates stay
        /// cached until EngineHost.Reset, whereas Unity releases the assets.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(() => true);

        static string Norm(string p) => (p ?? "").Replace('\\', '/').Trim('/');

        static string FindFile(string path, bool text)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            var name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            string any = null;
            foreach (var f in Directory.GetFiles(dir).OrderBy(x => x, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(f) != name || f.EndsWith(".meta") || f.EndsWith(".prefab")) continue;
                if (!text || Array.IndexOf(s_TextExt, Path.GetExtension(f).ToLowerInvariant()) >= 0) return f;
                any ??= f;
            }
            return any;
        }

        static TextAsset LoadText(string path)
        {
            if (s_Assets.TryGetValue("text:" + path, out var o) && o) return (TextAsset)o;
            var file = FindFile(path, true);
            if (file == null) return null;
            var t = new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
            s_Assets["text:" + path] = t;
            return t;
        }

        // Art is a blank object of the asked type, named after the path's last part, whether or not a file exists.
        static Object Placeholder(Type type, string path)
        {
            var key = type.FullName + ":" + path;
            if (s_Assets.TryGetValue(key, out var o) && o) return o;
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            try { o = (Object)Activator.CreateInstance(type, true); }
            catch { o = (Object)RuntimeHelpers.GetUninitializedObject(type); }
            o.name = Path.GetFileName(path);
            return s_Assets[key] = o;
        }

        static GameObject LoadPrefab(string path)
        {
            if (s_Prefabs.TryGetValue(path, out var go)) return go;
            var file = Path.Combine(Root, path + ".prefab");
            if (!File.Exists(file)) return null;
            Engine.s_AssetBuild++;
            try
            {
                go = new GameObject(Path.GetFileName(path), typeof(RectTransform));
                s_Prefabs[path] = go;
                var placed = new List<Component>();
                var lines = File.ReadAllLines(file);
                for (int i = 0; i < lines.Length; i++)
                {
                    var line = lines[i].Trim();
                    if (line.Length == 0 || line[0] == '#') continue;
                    try { ApplyLine(go, line, placed); }
                    catch (Exception e) { Debug.LogError("Prefab " + file + ":" + (i + 1) + ": " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
                }
                foreach (var c in placed) if (c) Engine.Fill(c, 0, new HashSet<Type> { c.GetType() });
            }
            finally { Engine.s_AssetBuild--; }
            return go;
        }

        static void ApplyLine(GameObject root, string line, List<Component> placed)
        {
            int colon = line.IndexOf(':');
            if (colon < 0) throw new FormatException("expected 'kind: ...'");
            string kind = line.Substring(0, colon).Trim(), rest = line.Substring(colon + 1).Trim();
            switch (kind)
            {
                case "component": AddComponents(root, rest, placed); return;
                case "child":
                    {
                        int c2 = rest.IndexOf(':');
                        var go = Child(root, c2 < 0 ? rest : rest.Substring(0, c2).Trim(), true);
                        if (c2 >= 0) AddComponents(go, rest.Substring(c2 + 1), placed);
                        return;
                    }
                case "set": case "ref": case "prefab":
                    {
                        int eq = rest.IndexOf('=');
                        if (eq < 0) throw new FormatException("expected 'target = value'");
                        string target = rest.Substring(0, eq).Trim(), value = rest.Substring(eq + 1).Trim();
                        int d2 = target.LastIndexOf('.'), d1 = d2 > 0 ? target.LastIndexOf('.', d2 - 1) : -1;
                        if (d1 < 0) throw new FormatException("target must be PATH.Component.member");
                        string path = target.Substring(0, d1), comp = target.Substring(d1 + 1, d2 - d1 - 1), member = target.Substring(d2 + 1);
                        var go = Child(root, path, false) ?? throw new FormatException("no object '" + path + "'");
                        object obj = comp == "GameObject" ? go : (object)go.m_Components.FirstOrDefault(c => c.GetType().Name == comp || c.GetType().FullName == comp)
                            ?? throw new FormatException("no component '" + comp + "' on '" + path + "'");
                        if (obj is GameObject g && member == "active") { g.m_ActiveSelf = bool.Parse(value); return; }
                        var (mtype, set) = Member(obj.GetType(), member);
                        set(obj, kind == "set" ? Convert(value, mtype) : Refs(root, value, mtype, kind == "prefab"));
                        if (kind == "set" && value == "null" && obj is Component nc) Engine.s_LeftEmpty.Add((nc, member));
                        return;
                    }
                case "on":
                    {
                        // on: PATH.Component.event = PATH.Component.Method  (a listener wired as in the inspector)
                        int eq = rest.IndexOf('=');
                        if (eq < 0) throw new FormatException("expected 'event = method'");
                        var (evGo, evComp, evName) = Target(root, rest.Substring(0, eq).Trim());
                        var (mGo, mComp, mName) = Target(root, rest.Substring(eq + 1).Trim());
                        var ev = (evComp.GetType().GetField(evName, Engine.All)?.GetValue(evComp) ?? evComp.GetType().GetProperty(evName, Engine.All)?.GetValue(evComp)) as UnityEventBase
                            ?? throw new FormatException("no event '" + evName + "'");
                        ev.AddPersistentCall(mComp, mName);
                        return;
                    }
                default: throw new FormatException("unknown line kind '" + kind + "'");
            }
        }

        static (GameObject, Component, string) Target(GameObject root, string target)
        {
            int d2 = target.LastIndexOf('.'), d1 = d2 > 0 ? target.LastIndexOf('.', d2 - 1) : -1;
            if (d1 < 0) throw new FormatException("target must be PATH.Component.member");
            string path = target.Substring(0, d1), comp = target.Substring(d1 + 1, d2 - d1 - 1);
            var go = Child(root, path, false) ?? throw new FormatException("no object '" + path + "'");
            var c = go.m_Components.FirstOrDefault(x => x.GetType().Name == comp || x.GetType().FullName == comp)
                ?? throw new FormatException("no component '" + comp + "' on '" + path + "'");
            return (go, c, target.Substring(d2 + 1));
        }

        static void AddComponents(GameObject go, string list, List<Component> placed)
        {
            foreach (var n in list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
            {
                var t = FindType(n) ?? throw new FormatException("unknown component type '" + n + "'");
                var c = go.GetComponent(t) != null && typeof(Transform).IsAssignableFrom(t) ? go.GetComponent(t) : Engine.AddComponent(go, t);
                if (c != null) placed.Add(c);
            }
        }

        static GameObject Child(GameObject root, string path, bool create)
        {
            var go = root;
            foreach (var part in path.Split('/').Select(s => s.Trim()).Where(s => s.Length > 0 && s != "."))
            {
                var t = go.m_Transform.Find(part);
                if (t == null)
                {
                    if (!create) return null;
                    var ch = new GameObject(part, typeof(RectTransform));
                    Engine.Reparent(ch.m_Transform, go.m_Transform);
                    t = ch.m_Transform;
                }
                go = t.m_GameObject;
            }
            return go;
        }

        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .Where(x => typeof(Component).IsAssignableFrom(x)).ToList();
            t = all.FirstOrDefault(x => x.FullName == name)
                ?? all.Where(x => x.Name == name).OrderBy(x => x.Namespace == null ? 0 : x.Assembly == typeof(Object).Assembly ? 1 : 2).FirstOrDefault();
            if (t != null) s_Types[name] = t;
            return t;
        }

        static (Type, Action<object, object>) Member(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Engine.All);
                if (f != null) return (f.FieldType, f.SetValue);
                var p = t.GetProperty(name, Engine.All);
                if (p != null && p.CanWrite) return (p.PropertyType, (o, v) => p.SetValue(o, v));
            }
            throw new FormatException("no field or property '" + name + "' on " + type.Name);
        }

        static object Convert(string s, Type t)
        {
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            if (t == typeof(string)) return s;
            if (s == "null" && !t.IsValueType) return null;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            if (t.IsArray) { var items = s.Split(';'); var a = Array.CreateInstance(t.GetElementType(), items.Length); for (int i = 0; i < a.Length; i++) a.SetValue(Convert(items[i].Trim(), t.GetElementType()), i); return a; }
            if (t.IsValueType)
            {
                var nums = s.Split(',').Select(x => (object)float.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
                var ctor = t.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == nums.Length && c.GetParameters().All(p => p.ParameterType == typeof(float)));
                if (ctor == null) throw new FormatException("can't make a " + t.Name + " from '" + s + "'");
                return ctor.Invoke(nums);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Load(s, t);
            throw new FormatException("can't set a " + t.Name);
        }

        static object Refs(GameObject root, string value, Type t, bool prefab)
        {
            var et = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (et == null) return Ref(root, value, t, prefab);
            var items = value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).Select(s => Ref(root, s, et, prefab)).ToList();
            if (t.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int i = 0; i < a.Length; i++) a.SetValue(items[i], i); return a; }
            var l = (IList)Activator.CreateInstance(t);
            foreach (var x in items) l.Add(x);
            return l;
        }
        static object Ref(GameObject root, string path, Type t, bool prefab)
        {
            var go = prefab ? LoadPrefab(Norm(path)) : Child(root, path, false);
            if (go == null) throw new FormatException((prefab ? "no prefab '" : "no object '") + path + "'");
            if (t == typeof(GameObject) || t == typeof(Object)) return go;
            if (t == typeof(RectTransform)) return Engine.MakeRect(go);
            var c = go.GetComponent(t);
            if (c == null && !prefab && !t.IsAbstract && !t.IsInterface) c = Engine.AddComponent(go, t);
            return c ?? throw new FormatException("'" + path + "' has no " + t.Name);
        }
    }

    // ---- Application ----
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum ApplicationInstallMode { Unknown = 0, Store = 1, DeveloperBuild = 2, Adhoc = 3, Enterprise = 4, Editor = 5 }
    public enum ApplicationSandboxType { Unknown = 0, NotSandboxed = 1, Sandboxed = 2, SandboxBroken = 3 }

    public static class Application
    {
        static string s_Data;
        public static string persistentDataPath
        {
            get
            {
                var p = Engine.s_DataOverride ?? s_Data;
                if (p == null)
                {
                    var env = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                    p = s_Data = !string.IsNullOrEmpty(env) ? env : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spotgame");
                }
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string dataPath => Path.GetDirectoryName(Resources.Root.TrimEnd('/', '\\'));
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => persistentDataPath;
        /// <summary>
        /// Platform, editor and mobile flags, language, reachability, install mode, sandbox type
        /// and the version and name strings are fixed answers here; Unity reports the running
        /// device and the project's player settings.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static string version => "1.0.0";
        public static string identifier => "com.example.spotgame";
        public static string productName => "SpotGame";
        public static string companyName => "Example";
        public static string unityVersion => "2021.3.0f1";
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static ApplicationInstallMode installMode => ApplicationInstallMode.Store;
        public static ApplicationSandboxType sandboxType => ApplicationSandboxType.NotSandboxed;
        /// <summary>
        /// Both values are kept but change nothing: frames happen only when the host calls Frame,
        /// each one fixed time step long.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static void Quit() { if (Engine.s_InFrame) Engine.s_QuitPending = true; else Engine.Quit(); }
        /// <summary>
        /// Only logs the address; no browser opens, as it would with Unity's OpenURL.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        internal static void Reset() { s_Data = null; targetFrameRate = -1; }
    }

    // ---- Debug ----
    public static class Debug
    {
        /// <summary>
        /// Always false, even where Unity answers true (the editor and development builds).
        /// </summary>
        public static bool isDebugBuild => false;
        /// <summary>
        /// Every log line goes to standard output with a level prefix such as [Error] and no stack
        /// trace, and the context arguments are ignored.
        /// </summary>
        static void Write(string prefix, object message) { Console.Out.WriteLine(prefix + (message ?? "Null")); Console.Out.Flush(); }
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("[Warning] ", message);
        public static void LogWarning(object message, Object context) => Write("[Warning] ", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("[Warning] ", string.Format(format, args));
        public static void LogWarningFormat(Object context, string format, params object[] args) => Write("[Warning] ", string.Format(format, args));
        public static void LogError(object message) => Write("[Error] ", message);
        public static void LogError(object message, Object context) => Write("[Error] ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("[Error] ", string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write("[Error] ", string.Format(format, args));
        public static void LogException(Exception exception) => Write("[Exception] ", exception);
        public static void LogException(Exception exception, Object context) => Write("[Exception] ", exception);
        public static void Assert(bool condition) { if (!condition) Write("[Assert] ", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("[Assert] ", message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
    }

    // ---- PlayerPrefs: a text file "PlayerPrefs.txt" in the data folder, one "type key value" line per key ----
    public static class PlayerPrefs
    {
        static Dictionary<string, (char type, string value)> s_Prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, (char type, string value)> Prefs
        {
            get
            {
                if (s_Prefs != null) return s_Prefs;
                s_Prefs = new Dictionary<string, (char type, string value)>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length == 3 && p[0].Length == 1) s_Prefs[Uri.UnescapeDataString(p[1])] = (p[0][0], Uri.UnescapeDataString(p[2]));
                    }
                return s_Prefs;
            }
        }
        internal static void Reload() => s_Prefs = null;
        /// <summary>
        /// Each set rewrites the whole file at once, so values are on disk without a Save call;
        /// Unity keeps changes in memory until Save or quitting.
        /// </summary>
        static void Set(string key, char type, string value) { Prefs[key] = (type, value); Save(); }
        static bool TryGet(string key, char type, out string value)
        {
            value = null;
            if (key == null || !Prefs.TryGetValue(key, out var e) || e.type != type) return false;
            value = e.value; return true;
        }
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => TryGet(key, 'i', out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => TryGet(key, 'f', out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => TryGet(key, 's', out var v) ? v : defaultValue;
        public static bool HasKey(string key) => key != null && Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (key != null && Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save()
        {
            if (s_Prefs == null) return;
            var sb = new StringBuilder();
            foreach (var kv in s_Prefs) sb.Append(kv.Value.type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(kv.Value.value)).Append('\n');
            var tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, sb.ToString());
            File.Move(tmp, FilePath, true);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        public int handle => m_Handle;
        public string name => m_Handle == 0 ? null : Engine.s_SceneNames.TryGetValue(m_Handle, out var n) ? n : null;
        /// <summary>
        /// Built from the scene name under a fixed folder, since scenes here are registered in
        /// code; Unity gives the scene asset's real path.
        /// </summary>
        public string path => name == null ? null : "Assets/Scenes/" + name + ".unity";
        public int buildIndex => name == null ? -1 : Engine.s_SceneOrder.IndexOf(name);
        public bool isLoaded => Engine.s_Loaded.Contains(m_Handle);
        public bool IsValid() => m_Handle != 0;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects() { var h = m_Handle; return Engine.s_Objects.Where(g => !g.m_Destroyed && g.m_Transform.m_Parent == null && g.m_Scene == h).ToArray(); }
        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
    }

    public static class SceneManager
    {
        internal static UnityAction<Scene, LoadSceneMode> s_Loaded;
        internal static UnityAction<Scene> s_Unloaded;
        internal static UnityAction<Scene, Scene> s_ActiveChanged;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded { add => s_Loaded += value; remove => s_Loaded -= value; }
        public static event UnityAction<Scene> sceneUnloaded { add => s_Unloaded += value; remove => s_Unloaded -= value; }
        public static event UnityAction<Scene, Scene> activeSceneChanged { add => s_ActiveChanged += value; remove => s_ActiveChanged -= value; }

        /// <summary>
        /// Counts only scenes loaded through the engine, leaving out the nameless start scene and
        /// DontDestroyOnLoad, so it is 0 before the first load; Unity always has at least one scene
        /// loaded.
        /// </summary>
        public static int sceneCount => Engine.s_Loaded.Count(h => h > Engine.FirstHandle);
        public static int sceneCountInBuildSettings => Engine.s_SceneOrder.Count;
        public static Scene GetActiveScene() => new Scene(Engine.s_ActiveScene);
        public static Scene GetSceneByName(string name) { foreach (var h in Engine.s_Loaded) if (h > Engine.FirstHandle && Engine.s_SceneNames[h] == name) return new Scene(h); return default; }
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // An additive load runs at once, and a single load waits for the end of the current
            // frame; Unity finishes LoadScene in the next frame in both modes.
            if (mode == LoadSceneMode.Additive) Engine.LoadSceneNow(sceneName, mode);
            else Engine.RequestScene(sceneName);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.LoadSceneAsync(sceneName, mode);

        internal static void ClearEvents() { s_Loaded = null; s_Unloaded = null; s_ActiveChanged = null; }
        internal static void Raise(Delegate handlers, params object[] args)
        {
            if (handlers == null) return;
            foreach (var d in handlers.GetInvocationList())
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException e) { Engine.Report(e.InnerException ?? e); }
                catch (Exception e) { Engine.Report(e); }
        }
    }
}
