/*
 * Forwards each pointer-exit on this object to ClickEventBase.MainAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class OnPointerExitEvent : ClickEventBase, IPointerExitHandler
{
    public void OnPointerExit(PointerEventData eventData)
    {
        MainAction(eventData);
    }
}
