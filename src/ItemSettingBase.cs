using UnityEngine;

/// <summary>
/// A reference type, so returning a stored table entry would let the receiver change the shared
/// table itself.
/// </summary>
public class ItemSettingBase
{
    /// <summary>
    /// アイテムの通し番号
    /// </summary>
    public int itemNumber;

    /// <summary>
    /// アイテムの名前
    /// </summary>
    public string itemName;

    /// <summary>
    /// 手に取る前のアイテム画像
    /// </summary>
    public string itemImage;

    /// <summary>
    /// 手に取った後のアイテム画像
    /// </summary>
    public string itemGetImage;

    /// <summary>
    /// アイテムの説明
    /// </summary>
    public string itemText;

    /// <summary>
    /// 顔を表示する？
    /// </summary>
    public string face;

    /// <summary>
    /// 合成可能か？
    /// </summary>
    public bool isSynthesis;

    /// <summary>
    /// 合成するアイテムの通し番号
    /// </summary>
    public int synthesisNumber;

    /// <summary>
    /// Every table entry sets this to -1 alongside isSynthesis false.
    /// </summary>
    public int completionNumber;
}
