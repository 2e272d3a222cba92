/*
 * Fills a static name-keyed dictionary with the target's descendants, recursing depth-first, and
 * keeps it until HideDictionary replaces it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// すべてのオブジェクトの子オブジェクトを取得できる。
/// ※非アクティブオブジェクト含む
/// </summary>
public class ObjectController : MonoBehaviour
{
    /// <summary>
    /// 配下すべてのオブジェクトをDictionaryに格納
    /// </summary>
    public static Dictionary<string, GameObject> ObjectGO = new Dictionary<string, GameObject>();

    public static void GetAllGameObject(GameObject target)
    {
        var childTransforms = target.GetComponentInChildren<Transform>();
        // A leaf object ends the recursion here.
        if( childTransforms.childCount == 0 )
        {
            return;
        }

        foreach (Transform child in childTransforms)
        {
            // Duplicate names overwrite, so the last one visited wins; the target itself is never
            // added.
            ObjectGO[child.name] = child.gameObject;
            GetAllGameObject(child.gameObject);
        }
    }

    /// <summary>
    /// オブジェクトのディクショナリ配列を消す
    /// </summary>
    public static void HideDictionary()
    {
        ObjectGO = new Dictionary<string, GameObject>();
    }
}
