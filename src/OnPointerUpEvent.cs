/*
 * Forwards each pointer release on this object to ClickEventBase.MainAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OnPointerUpEvent : ClickEventBase, IPointerUpHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        MainAction(eventData);
    }
}
