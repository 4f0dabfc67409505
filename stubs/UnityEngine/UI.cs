// Stand-in for the Unity engine: the UI, event, audio-mixer and scene-management members the scripts use.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        private float current;
        public readonly Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        /// <summary>Setting a new value raises onValueChanged.</summary>
        public float value
        {
            get => current;
            set
            {
                // Unity's Slider clamps a new value to minValue and maxValue (0 to 1 by default)
                // and can round it to whole numbers; this stub stores any value as given.
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class RawImage : Behaviour
    {
        public Object texture;
    }

    /// <summary>A drag moves the content by the pointer's delta; at the end it springs back to the centre.</summary>
    public class ScrollRect : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        public RectTransform content;

        protected virtual void Awake() { }
        protected virtual void Start() { }
        public virtual void OnDrag(PointerEventData eventData) => content.anchoredPosition += eventData.delta;
        public virtual void OnEndDrag(PointerEventData eventData) => content.anchoredPosition = Vector2.zero;
        protected virtual void SetContentAnchoredPosition(Vector2 position) => content.anchoredPosition = position;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private System.Action<T0> listeners;

        public void AddListener(System.Action<T0> call) => listeners += call;
        public void Invoke(T0 arg) => listeners?.Invoke(arg);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> levels = new Dictionary<string, float>();

        /// <summary>
        /// Unity returns false when the mixer exposes no parameter of that name; this stub stores
        /// every name and always returns true.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            levels[name] = value;
            return true;
        }

        /// <summary>Host side: reads back a level the game set.</summary>
        public bool GetFloat(string name, out float value) => levels.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame; from the host, at once.</summary>
        public static void LoadScene(string name)
        {
            Engine.pendingScene = name;
            if (!Engine.inFrame) Engine.LoadNow();
        }

        /// <summary>The load waits while allowSceneActivation is false.</summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            Engine.pendingScene = name;
            return Engine.pendingAsync = new AsyncOperation(name);
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly string scene;
        private bool allow = true;

        internal AsyncOperation(string scene) { this.scene = scene; }

        public bool isDone { get; internal set; }

        public bool allowSceneActivation
        {
            get => allow;
            set
            {
                allow = value;
                if (Engine.pendingAsync == this) Engine.pendingScene = value ? scene : null;
            }
        }
    }
}
