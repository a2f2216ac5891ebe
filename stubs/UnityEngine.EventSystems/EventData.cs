// Stand-in for Unity's EventSystems (UnityEngine.EventSystems): the event data and the handler interfaces that the game's
// components implement. Pointer (beside this file) sends them.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    /// One finger on the screen: where it is (screen pixels) and which finger.
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public int pointerId;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
    public interface IUpdateSelectedHandler { void OnUpdateSelected(BaseEventData eventData); }
}
