// Stand-in for UnityEngine.UI, TMPro, UnityEngine.Events and UnityEngine.SceneManagement: widget
// state, button events and the build-list scene loads. No drawing. Not Unity.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A listener a scene holds: a method of an object, kept (and remapped) when cloned.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object Target;
        public string Method;
        public int IntArgument = int.MinValue;
        public Object ObjectArgument;
    }

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] private List<PersistentCall> _persistent = new List<PersistentCall>();
        [NonSerialized] private List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => (_listeners ?? (_listeners = new List<UnityAction>())).Add(call);
        public void RemoveAllListeners() => _listeners?.Clear();

        /// <summary>For the host: a persistent listener, as a scene's inspector would hold it.</summary>
        public void AddPersistentListener(Object target, string method, int intArgument = int.MinValue, Object objectArgument = null)
        {
            _persistent.Add(new PersistentCall { Target = target, Method = method, IntArgument = intArgument, ObjectArgument = objectArgument });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in _persistent.ToArray())
            {
                if (!Object.Alive(call.Target)) continue;
                MethodInfo m = call.Target.GetType().GetMethod(call.Method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
                object[] args = m.GetParameters().Length == 0 ? null
                    : new object[] { call.ObjectArgument != null ? (object)call.ObjectArgument : call.IntArgument };
                try { m.Invoke(m.IsStatic ? null : call.Target, args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
            if (_listeners == null) return;
            foreach (UnityAction action in _listeners.ToArray())
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
        public FillMethod fillMethod;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        [Serializable] public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    /// <summary>
    /// An empty class here, without the isDone, progress and allowSceneActivation members of
    /// Unity's AsyncOperation.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }

    public static class SceneManager
    {
        internal static Scene Active;

        public static Scene GetActiveScene() => Active;

        /// <summary>Loads at once.</summary>
        public static void LoadScene(string sceneName) => Host.LoadScene(Host.IndexOf(sceneName));

        /// <summary>
        /// This also loads at once here, unlike Unity, where LoadScene takes effect in the next
        /// frame.
        /// </summary>
        public static void LoadScene(int buildIndex) => Host.LoadScene(buildIndex);

        /// <summary>Loads at the start of the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            if (!Host.InBuildList(buildIndex)) return null;
            Host.PendingLoad = buildIndex;
            return new AsyncOperation();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(Host.IndexOf(sceneName));
    }
}
