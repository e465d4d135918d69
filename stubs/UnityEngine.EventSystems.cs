// Stand-in for Unity's EventSystems: the pointer event and the handler interfaces the game implements.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only pointerEnter here; Unity's event also carries position, button and more.
    /// </summary>
    public class PointerEventData
    {
        public GameObject pointerEnter;
    }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
