/*
 * Static helpers that attach pointer handlers to a GameObject so a plain Action runs on click,
 * enter, exit, press or release. Each Transform overload forwards to its GameObject version. That
 * version makes sure a Collider exists, reuses or adds one handler component of the matching type,
 * and stores the Action under uniqueId in that component's dictionary. The handler component,
 * built on ClickEventBase, then drops repeated or blocked input before running every stored
 * Action.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 指定のオブジェクトにクリック言語を仕込む
/// </summary>
public class ClickEvent
{
    /// <summary>
    /// GameObject型が欲しい場面以外はこっちを使う
    /// </summary>
    public static void SetOnClickEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        ClickEvent.SetOnClickEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnClickEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        // クリックに反応するためにCOlliderを設置する必要はある
        if (obj.GetComponent<Collider>() == null)
        {
            // A BoxCollider is added only when no Collider of any kind exists, so an existing
            // collider keeps its own shape and settings.
            obj.AddComponent<BoxCollider>();
        }

        // GetComponent runs before AddComponent so each object keeps one handler of this type, and
        // repeated calls share one dictionary instead of stacking components.
        OnPointerClickEvent oe = obj.GetComponent<OnPointerClickEvent>();
        if (oe == null)
        {
            oe = obj.AddComponent<OnPointerClickEvent>();
        }
        // The indexer overwrites. A second call with the same uniqueId replaces the earlier
        // Action, while distinct ids such as 0 and 1 both run on a single click.
        oe.action[uniqueId] = action;
        // This flag belongs to the whole component, so the last call decides it for every stored
        // Action, whatever its uniqueId.
        oe.enableChainClick = enableChainClick;
    }

    public static void SetOnEnterEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        ClickEvent.SetOnEnterEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnEnterEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        // クリックに反応するためにCOlliderを設置する必要はある
        if (obj.GetComponent<Collider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }

        OnPointerEnterEvent oe = obj.GetComponent<OnPointerEnterEvent>();
        if (oe == null)
        {
            oe = obj.AddComponent<OnPointerEnterEvent>();
        }
        oe.action[uniqueId] = action;
        oe.enableChainClick = enableChainClick;
    }

    public static void SetOnExitEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        ClickEvent.SetOnExitEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnExitEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        // クリックに反応するためにCOlliderを設置する必要はある
        if (obj.GetComponent<Collider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }

        OnPointerExitEvent oe = obj.GetComponent<OnPointerExitEvent>();
        if (oe == null)
        {
            oe = obj.AddComponent<OnPointerExitEvent>();
        }
        oe.action[uniqueId] = action;
        oe.enableChainClick = enableChainClick;
    }

    public static void SetOnPressEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        ClickEvent.SetOnPressEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnPressEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        // クリックに反応するためにCOlliderを設置する必要はある
        if (obj.GetComponent<Collider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }

        // Press maps to the pointer-down handler, so it fires as soon as the pointer goes down,
        // before any click is reported.
        OnPointerPressEvent oe = obj.GetComponent<OnPointerPressEvent>();
        if (oe == null)
        {
            oe = obj.AddComponent<OnPointerPressEvent>();
        }
        oe.action[uniqueId] = action;
        oe.enableChainClick = enableChainClick;
    }

    public static void SetOnReleaseEvent(Transform TF, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        ClickEvent.SetOnReleaseEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnReleaseEvent(GameObject obj, Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        // クリックに反応するためにCOlliderを設置する必要はある
        if (obj.GetComponent<Collider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }

        // Release maps to OnPointerUpEvent, which answers IPointerUpHandler.
        OnPointerUpEvent oe = obj.GetComponent<OnPointerUpEvent>();
        if (oe == null)
        {
            oe = obj.AddComponent<OnPointerUpEvent>();
        }
        oe.action[uniqueId] = action;
        oe.enableChainClick = enableChainClick;
    }
}
