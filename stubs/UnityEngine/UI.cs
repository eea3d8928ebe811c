// A stand-in for Unity's UI: the controls keep what the scripts set; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour, IPointerDownHandler
    {
        public bool interactable = true;

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }
    }

    /// <summary>
    /// Carries no onClick event, unlike Unity's Button.
    /// </summary>
    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        public float value;
        public float maxValue = 1;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
