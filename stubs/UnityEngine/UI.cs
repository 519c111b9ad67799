// Stand-in for the Unity engine, not the engine: UI buttons and their click events, scene loading,
// and TextMeshPro's text.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>
        /// The host's click: calls every listener in the order added.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }

        /// <summary>
        /// For a copied object: a listener on a component inside the original calls the copy's.
        /// </summary>
        internal UnityEvent Remapped(Dictionary<Object, Object> map)
        {
            UnityEvent copy = new UnityEvent();
            foreach (UnityAction call in listeners)
            {
                copy.listeners.Add(call.Target is Object target && map.TryGetValue(target, out Object mapped)
                    ? (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), mapped, call.Method)
                    : call);
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        [SerializeField] UnityEvent m_OnClick = new UnityEvent();

        public UnityEvent onClick => m_OnClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene is loaded at the start of the next frame, when the operation is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        [SerializeField] string m_text = "";

        public string text
        {
            get { return m_text; }
            set
            {
                if (m_text != value)
                {
                    m_text = value;
                    Engine.Print("text", gameObject, value);
                }
            }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
