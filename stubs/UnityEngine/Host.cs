// Stand-in for the Unity engine's player loop: the host side that registers scenes and prefabs,
// wakes components, runs fixed-step frames, coroutines, scene loads and destruction. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host program (the example) drives: build list, prefabs, frames and input.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
        internal static readonly List<Object> DestroyQueue = new List<Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<(double Due, GameObject Target, string Method)> Delayed = new List<(double, GameObject, string)>();
        internal static readonly Dictionary<int, (string Name, Action Build)> BuildList = new Dictionary<int, (string, Action)>();
        internal static readonly Dictionary<string, Func<GameObject>> PrefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<string> GuiTexts = new List<string>();
        internal static int BuildingAssets;
        internal static List<Component> PendingWake;
        internal static int? PendingLoad;
        internal static double Realtime;
        internal static double FixedAccumulator;

        public static float ScreenWidth = 1920f;
        public static float ScreenHeight = 1080f;
        public static readonly List<string> Log = new List<string>();
        public static bool EchoLog = true;

        /// <summary>Layer pairs that meet in the trigger pass; empty means every pair meets.</summary>
        public static readonly HashSet<(int, int)> LayerCollisions = new HashSet<(int, int)>();

        public static void RegisterScene(int buildIndex, string name, Action build) => BuildList[buildIndex] = (name, build);

        /// <summary>A prefab is built once, on its first load, outside any scene, and never wakes.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) => PrefabBuilders[path] = build;

        public static GameObject GetPrefab(string path)
        {
            if (Prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            if (!PrefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            return Prefabs[path] = AsAsset(build);
        }

        /// <summary>Builds objects as assets (for prefab parts a builder makes on the side).</summary>
        public static T AsAsset<T>(Func<T> build)
        {
            BuildingAssets++;
            try { return build(); }
            finally { BuildingAssets--; }
        }

        /// <summary>Unloads whatever is loaded, clears the engine's state and loads scene 0.</summary>
        public static void Start(int buildIndex = 0)
        {
            UnloadScene();
            Time.timeScale = 1f;
            // A fixed seed makes every run draw the same numbers, whereas Unity seeds its
            // generator differently on each launch.
            Random.InitState(1);
            Input.Reset();
            LoadScene(buildIndex);
        }

        public static void Frames(float seconds)
        {
            int count = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Frame()
        {
            if (PendingLoad.HasValue)
            {
                int index = PendingLoad.Value;
                PendingLoad = null;
                LoadScene(index);
            }

            // Every frame lasts exactly FrameTime of real time, where Unity's frame times vary
            // with load.
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Realtime += FrameTime;

            RunStarts();
            FixedAccumulator += Time.deltaTime;
            while (FixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                FixedAccumulator -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.TimeValue += Time.deltaTime;

            RunStarts();
            Broadcast("Update");
            foreach (var call in Delayed.Where(d => d.Due <= Realtime).ToArray())
            {
                Delayed.Remove(call);
                if (Object.Alive(call.Target) && call.Target.activeInHierarchy) call.Target.SendMessage(call.Method);
            }
            ResumeCoroutines(false);
            Broadcast("LateUpdate");
            GuiTexts.Clear();
            Broadcast("OnGUI");
            ResumeCoroutines(true);
            Input.EndFrame();
            ProcessDestroyQueue();
        }

        private static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (GameObject go in SceneObjects.ToArray())
            {
                if (go.Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.Components.ToArray())
                {
                    if (c is MonoBehaviour b && !b.Destroyed && b.Awoken && b.enabled && b.gameObject.activeInHierarchy) yield return b;
                }
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (b.Started) continue;
                b.Started = true;
                Messages.Call(b, "Start");
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (b.Started) Messages.Call(b, message);
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (c.Done) continue;
                if (!Object.Alive(c.Owner) || !c.Owner.gameObject.activeInHierarchy)
                {
                    c.Done = true;
                    continue;
                }
                if (c.Ready(endOfFrame)) c.Advance();
            }
            Coroutines.RemoveAll(c => c.Done);
        }

        #region Lifecycle

        internal static void Wake(IEnumerable<Component> components)
        {
            if (BuildingAssets > 0) return;
            if (PendingWake != null)
            {
                PendingWake.AddRange(components);
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c.Destroyed || c.Awoken || c.gameObject.IsAsset || !c.gameObject.activeInHierarchy) continue;
                c.Awoken = true;
                if (!(c is MonoBehaviour b)) continue;
                Messages.Call(b, "Awake");
                if (b.enabled && !b.Destroyed && b.gameObject.activeInHierarchy) b.CallEnabled(true);
            }
        }

        internal static List<(GameObject, bool)> ActiveStates(GameObject root)
        {
            var states = new List<(GameObject, bool)>();
            foreach (Transform t in Subtree(root.transform)) states.Add((t.gameObject, t.gameObject.activeInHierarchy));
            return states;
        }

        internal static void ActivationChanged(List<(GameObject Go, bool Was)> before)
        {
            if (BuildingAssets > 0 || before.Count == 0 || before[0].Go.IsAsset) return;
            var woken = new List<Component>();
            foreach (var (go, was) in before)
            {
                bool now = go.activeInHierarchy;
                if (was == now) continue;
                foreach (Component c in go.Components.ToArray())
                {
                    if (now && !c.Awoken) woken.Add(c);
                    else if (c is Behaviour b && (b.enabled || !now)) b.CallEnabled(now);
                }
            }
            Wake(woken);
        }

        internal static IEnumerable<Transform> Subtree(Transform root)
        {
            yield return root;
            foreach (Transform child in root.Children.ToArray())
            {
                foreach (Transform t in Subtree(child)) yield return t;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (obj is GameObject go)
            {
                Transform[] tree = Subtree(go.transform).ToArray();
                DestroyComponents(tree.SelectMany(t => t.gameObject.Components).ToArray());
                foreach (Transform t in tree)
                {
                    t.gameObject.Destroyed = true;
                    SceneObjects.Remove(t.gameObject);
                }
                go.transform.Detach();
            }
            else if (obj is Component component)
            {
                DestroyComponents(new[] { component });
                component.gameObject.Components.Remove(component);
            }
            else
            {
                obj.Destroyed = true;
            }
        }

        /// <summary>As Unity: every OnDisable (child first), then every OnDestroy (parent first) with the
        /// hierarchy still reachable, and only then are the components gone.</summary>
        private static void DestroyComponents(Component[] parts)
        {
            foreach (Component c in Enumerable.Reverse(parts)) if (c is Behaviour b && !b.Destroyed) b.CallEnabled(false);
            foreach (Component c in parts) if (c is MonoBehaviour b && b.Awoken && !b.Destroyed) Messages.Call(b, "OnDestroy");
            foreach (Component c in parts) c.Destroyed = true;
        }

        private static void ProcessDestroyQueue()
        {
            foreach (Object obj in DestroyQueue.ToArray()) DestroyNow(obj);
            DestroyQueue.Clear();
        }

        #endregion Lifecycle

        #region Scenes

        internal static void UnloadScene()
        {
            foreach (GameObject go in SceneObjects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            SceneObjects.Clear();
            Coroutines.Clear();
            Delayed.Clear();
            DestroyQueue.Clear();
            Physics2D.Contacts.Clear();
        }

        internal static void LoadScene(int buildIndex)
        {
            if (!InBuildList(buildIndex)) return;
            var entry = BuildList[buildIndex];
            UnloadScene();
            SceneManagement.SceneManager.Active = new SceneManagement.Scene(entry.Name, buildIndex);
            PendingWake = new List<Component>();
            try { entry.Build(); }
            finally
            {
                var woken = PendingWake;
                PendingWake = null;
                Wake(SceneObjects.SelectMany(g => g.Components).Concat(woken).Distinct().ToList());
            }
        }

        /// <summary>Whether the build list holds the index; if not, logs the engine's error.</summary>
        internal static bool InBuildList(int buildIndex)
        {
            if (BuildList.ContainsKey(buildIndex)) return true;
            Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded: it is not in the build list");
            return false;
        }

        internal static int IndexOf(string sceneName)
        {
            foreach (var pair in BuildList) if (pair.Value.Name == sceneName) return pair.Key;
            return -1;
        }

        #endregion Scenes

        #region Input and screen

        /// <summary>Clicks the active, interactable button on the object of this name (also a tap there);
        /// "Name#2" clicks the second such button on screen.</summary>
        public static bool Click(string objectName)
        {
            string[] parts = objectName.Split('#');
            int skip = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
            var button = Object.FindObjectsOfType<UI.Button>().Where(b => b.gameObject.name == parts[0]).Skip(skip).FirstOrDefault();
            if (button == null || !button.interactable) return false;
            Rect r = button.GetComponent<RectTransform>().ScreenRect;
            Input.Tap(new Vector3(r.x + r.width / 2f, r.y + r.height / 2f, 0));
            button.onClick.Invoke();
            return true;
        }

        /// <summary>A tap on the play area: the middle of the screen.</summary>
        public static void Tap() => Input.Tap(new Vector3(ScreenWidth / 2f, ScreenHeight / 2f, 0));

        public static void Hold(string buttonName, float seconds)
        {
            Input.Held.Add(buttonName);
            try { Frames(seconds); }
            finally { Input.Held.Remove(buttonName); }
        }

        /// <summary>What the screen holds: texts, buttons and image sprites of active objects.</summary>
        public static List<string> Screen()
        {
            var lines = new List<string> { "scene: " + SceneManagement.SceneManager.GetActiveScene().name };
            foreach (GameObject go in SceneObjects.ToArray())
            {
                if (go.Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.Components)
                {
                    switch (c)
                    {
                        case UI.Text t: lines.Add(go.name + ": " + t.text); break;
                        case TMPro.TextMeshProUGUI t: lines.Add(go.name + ": " + t.text); break;
                        case UI.Button b: lines.Add("[button " + go.name + (b.interactable ? "]" : " (disabled)]")); break;
                        case UI.Image i when i.enabled && (i.overrideSprite ?? i.sprite) != null && (i.overrideSprite ?? i.sprite).name != "button":
                            lines.Add(go.name + " <" + (i.overrideSprite ?? i.sprite).name + ">" + (i.type == UI.Image.Type.Filled ? " " + (int)System.Math.Round(i.fillAmount * 100) + "%" : "")); break;
                        case SpriteRenderer r when r.sprite != null: lines.Add(go.name + " <" + r.sprite.name + ">"); break;
                        case AudioSource a when a.enabled && a.isPlaying && a.clip != null: lines.Add("sound " + a.clip.name); break;
                    }
                }
            }
            lines.AddRange(GuiTexts);
            return lines;
        }

        #endregion Input and screen
    }

    /// <summary>Calls the messages Unity sends by name; the most derived declaration wins.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (Cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            Cache[(type, name)] = found;
            return found;
        }

        internal static void Call(MonoBehaviour target, string name, object argument = null)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null) return;
            object[] args = method.GetParameters().Length == 1 ? new[] { argument } : null;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator _routine;
        private object _wait;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (_wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds w: return !endOfFrame && Time.TimeValue >= w.Until;
                case WaitForSecondsRealtime w: return !endOfFrame && Host.Realtime >= w.Until;
                // Anything else yielded, a Coroutine included, resumes on the next frame; Unity
                // instead waits for a yielded coroutine to finish.
                default: return !endOfFrame;
            }
        }

        /// <summary>Runs to the next yield; an exception is logged and ends the coroutine.</summary>
        internal void Advance()
        {
            try
            {
                Done = Done || !_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Done = true;
            }
            if (Done) return;
            _wait = _routine.Current;
            if (_wait is WaitForSeconds w) w.Until = Time.TimeValue + w.Seconds;
            if (_wait is WaitForSecondsRealtime r) r.Until = Host.Realtime + r.Seconds;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly double Seconds;
        internal double Until;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly double Seconds;
        internal double Until;
        public WaitForSecondsRealtime(float seconds) { Seconds = seconds; }
    }
}
