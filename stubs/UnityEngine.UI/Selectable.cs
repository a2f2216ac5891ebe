// Stand-in for Unity's UI (UnityEngine.UI) controls: Selectable, Button and Slider as plain data. As in Unity, a control
// takes the pointer events on itself and its children (see EventSystems.Pointer); the game listens to them through its
// own EventTriggerListener, and checks `interactable` itself.
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable = true;

        // Unity changes the control's look here; the stand-in has no look, only the routing.
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        // The game sets no onClick; the button only takes the click, as Unity's does.
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }

    /// Value kept between minValue and maxValue (Unity's defaults 0 and 1); a new bound clamps the value again.
    public class Slider : Selectable
    {
        [SerializeField] float m_MinValue = 0, m_MaxValue = 1, m_Value = 0;

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
        public float value { get { return m_Value; } set { Set(value); } }

        void Set(float v) { m_Value = Mathf.Clamp(v, m_MinValue, m_MaxValue); }
    }
}
