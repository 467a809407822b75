/*
 * Passes pointer input on its object to a Painter. Press and drag send the screen position to
 * UpdateImage; release, or the pointer leaving the object, calls DockBrush.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PainterController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler, IPointerExitHandler 
{

    public Painter painter;
    private int i;

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        painter.UpdateImage(eventData.position);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        painter.DockBrush();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        painter.DockBrush();
    }

    public void OnDrag(PointerEventData eventData)
    {
        painter.UpdateImage(eventData.position);
    }
}
