/*
 * Forwards each pointer-down, the press event, to ClickEventBase.MainAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OnPointerPressEvent : ClickEventBase, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        MainAction(eventData);
    }
}
