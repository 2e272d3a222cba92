/*
 * Forwards each pointer click on this object to ClickEventBase.MainAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OnPointerClickEvent : ClickEventBase, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        MainAction(eventData);
    }
}
