/*
 * Forwards each pointer-enter on this object to ClickEventBase.MainAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OnPointerEnterEvent : ClickEventBase, IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        MainAction(eventData);
    }
}
