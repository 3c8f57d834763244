/*
 * Base for on-screen touch buttons: subclasses override the press and release handlers, which do
 * nothing by default.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public virtual void OnPointerDown(PointerEventData eventData)
    {

    }
    public virtual void OnPointerUp(PointerEventData eventData)
    {

    }
}
