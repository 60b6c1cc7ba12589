// Stand-in for Unity's event and UI API that the game calls (see UnityEngine.cs).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = new(1, 1, 1); public Material material; }
    public class Image : Graphic { public Sprite sprite; }
    public class Text : Graphic { public string text = ""; }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new();
        /// <summary>
        /// Fires on every click, with no interactable check of the kind Unity's Button makes.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.SceneManagement { }
