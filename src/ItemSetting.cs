/*
 * Holds two fixed tables of 21 item records keyed by item number and hands out a copy of one
 * record, chosen by the current language. Both tables are filled by field initializers when the
 * component instance is created, and the shown code never changes them afterwards. GetItemData
 * reads the static Initializer.language. It takes the text and flag fields from itemSetting when
 * that value equals "Japanese", and from itemSetting_Overseas otherwise. In both cases it takes
 * the two image names from itemSetting. Callers get a new ItemSettingBase on each call, so editing
 * the result never touches the stored entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tables are instance fields of a Unity component, so each ItemSetting instance builds and
/// carries its own pair of dictionaries, and lookups must go through a particular instance.
/// </summary>
public class ItemSetting : MonoBehaviour
{
    /// <summary>
    /// Table used when the language is anything other than exactly "Japanese". Keys 1 through 21
    /// each match the itemNumber inside their entry and line up one to one with the keys of
    /// itemSetting. Every entry has an empty itemText and face, isSynthesis false, and -1 for
    /// synthesisNumber and completionNumber; -1 is not a key in either table. GetItemData never
    /// reads the itemImage and itemGetImage values here, so editing them alone changes nothing it
    /// returns.
    /// </summary>
    public Dictionary<int, ItemSettingBase> itemSetting_Overseas = new Dictionary<int, ItemSettingBase>()
    {
        { 1, new ItemSettingBase {
            itemNumber = 1,
            itemName = "干电池",
            itemText = "",
            itemImage = "Item_1",
            itemGetImage = "ItemGet_1",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 2, new ItemSettingBase {
            itemNumber = 2,
            itemName = "天线",
            itemText = "",
            itemImage = "Item_2",
            itemGetImage = "ItemGet_2",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 3, new ItemSettingBase {
            itemNumber = 3,
            itemName = "钥匙的设计图",
            itemText = "",
            itemImage = "Item_3",
            itemGetImage = "ItemGet_3",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 4, new ItemSettingBase {
            itemNumber = 4,
            itemName = "铁",
            itemText = "",
            itemImage = "Item_4",
            itemGetImage = "ItemGet_4",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 5, new ItemSettingBase {
            itemNumber = 5,
            itemName = "钥匙",
            itemText = "",
            itemImage = "Item_5",
            itemGetImage = "ItemGet_5",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 6, new ItemSettingBase {
            itemNumber = 6,
            itemName = "石板",
            itemText = "",
            itemImage = "Item_6",
            itemGetImage = "ItemGet_6",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 7, new ItemSettingBase {
            itemNumber = 7,
            itemName = "冷了的肉包",
            itemText = "",
            itemImage = "Item_7",
            itemGetImage = "ItemGet_7",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 8, new ItemSettingBase {
            itemNumber = 8,
            itemName = "热好的肉包",
            itemText = "",
            itemImage = "Item_8",
            itemGetImage = "ItemGet_8",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 9, new ItemSettingBase {
            itemNumber = 9,
            itemName = "镭射枪",
            itemText = "",
            itemImage = "Item_9",
            itemGetImage = "ItemGet_9",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 10, new ItemSettingBase {
            itemNumber = 10,
            itemName = "土星的坠饰",
            itemText = "",
            itemImage = "Item_10",
            itemGetImage = "ItemGet_10",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 11, new ItemSettingBase {
            itemNumber = 11,
            itemName = "石板",
            itemText = "",
            itemImage = "Item_11",
            itemGetImage = "ItemGet_11",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 12, new ItemSettingBase {
            itemNumber = 12,
            itemName = "钥匙",
            itemText = "",
            itemImage = "Item_12",
            itemGetImage = "ItemGet_12",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 13, new ItemSettingBase {
            itemNumber = 13,
            itemName = "望远镜",
            itemText = "",
            itemImage = "Item_13",
            itemGetImage = "ItemGet_13",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 14, new ItemSettingBase {
            itemNumber = 14,
            itemName = "螺丝刀",
            itemText = "",
            itemImage = "Item_14",
            itemGetImage = "ItemGet_14",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 15, new ItemSettingBase {
            itemNumber = 15,
            itemName = "把手",
            itemText = "",
            itemImage = "Item_15",
            itemGetImage = "ItemGet_15",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 16, new ItemSettingBase {
            itemNumber = 16,
            itemName = "石板的设计图",
            itemText = "",
            itemImage = "Item_16",
            itemGetImage = "ItemGet_16",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 17, new ItemSettingBase {
            itemNumber = 17,
            itemName = "黑光灯",
            itemText = "",
            itemImage = "Item_17",
            itemGetImage = "ItemGet_17",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 18, new ItemSettingBase {
            itemNumber = 18,
            itemName = "陨石",
            itemText = "",
            itemImage = "Item_18",
            itemGetImage = "ItemGet_18",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 19, new ItemSettingBase {
            itemNumber = 19,
            itemName = "石板",
            itemText = "",
            itemImage = "Item_19",
            itemGetImage = "ItemGet_19",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 20, new ItemSettingBase {
            itemNumber = 20,
            itemName = "按钮",
            itemText = "",
            itemImage = "Item_20",
            itemGetImage = "ItemGet_20",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 21, new ItemSettingBase {
            itemNumber = 21,
            itemName = "笔记",
            itemText = "",
            itemImage = "Item_21",
            itemGetImage = "ItemGet_21",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
    };

    /// <summary>
    /// Japanese table, which is also the only source of image names that GetItemData returns for
    /// every language. Names are not unique: entries 6, 11 and 19 share one name, and so do 5 and
    /// 12, in this table and in the overseas one alike, so items must be told apart by number
    /// rather than by name. Image names follow Item_N and ItemGet_N, where N is the key; for
    /// example, key 13 gives "Item_13" and "ItemGet_13".
    /// </summary>
    public Dictionary<int, ItemSettingBase> itemSetting = new Dictionary<int, ItemSettingBase>()
    {
        { 1, new ItemSettingBase {
            itemNumber = 1,
            itemName = "乾電池",
            itemText = "",
            itemImage = "Item_1",
            itemGetImage = "ItemGet_1",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 2, new ItemSettingBase {
            itemNumber = 2,
            itemName = "アンテナ",
            itemText = "",
            itemImage = "Item_2",
            itemGetImage = "ItemGet_2",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 3, new ItemSettingBase {
            itemNumber = 3,
            itemName = "カギの設計図",
            itemText = "",
            itemImage = "Item_3",
            itemGetImage = "ItemGet_3",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 4, new ItemSettingBase {
            itemNumber = 4,
            itemName = "鉄",
            itemText = "",
            itemImage = "Item_4",
            itemGetImage = "ItemGet_4",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 5, new ItemSettingBase {
            itemNumber = 5,
            itemName = "カギ",
            itemText = "",
            itemImage = "Item_5",
            itemGetImage = "ItemGet_5",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 6, new ItemSettingBase {
            itemNumber = 6,
            itemName = "石版",
            itemText = "",
            itemImage = "Item_6",
            itemGetImage = "ItemGet_6",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 7, new ItemSettingBase {
            itemNumber = 7,
            itemName = "冷めた肉まん",
            itemText = "",
            itemImage = "Item_7",
            itemGetImage = "ItemGet_7",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 8, new ItemSettingBase {
            itemNumber = 8,
            itemName = "温かい肉まん",
            itemText = "",
            itemImage = "Item_8",
            itemGetImage = "ItemGet_8",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 9, new ItemSettingBase {
            itemNumber = 9,
            itemName = "レーザーガン",
            itemText = "",
            itemImage = "Item_9",
            itemGetImage = "ItemGet_9",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 10, new ItemSettingBase {
            itemNumber = 10,
            itemName = "土星のオブジェ",
            itemText = "",
            itemImage = "Item_10",
            itemGetImage = "ItemGet_10",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 11, new ItemSettingBase {
            itemNumber = 11,
            itemName = "石版",
            itemText = "",
            itemImage = "Item_11",
            itemGetImage = "ItemGet_11",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 12, new ItemSettingBase {
            itemNumber = 12,
            itemName = "カギ",
            itemText = "",
            itemImage = "Item_12",
            itemGetImage = "ItemGet_12",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 13, new ItemSettingBase {
            itemNumber = 13,
            itemName = "望遠鏡",
            itemText = "",
            itemImage = "Item_13",
            itemGetImage = "ItemGet_13",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 14, new ItemSettingBase {
            itemNumber = 14,
            itemName = "ドライバー",
            itemText = "",
            itemImage = "Item_14",
            itemGetImage = "ItemGet_14",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 15, new ItemSettingBase {
            itemNumber = 15,
            itemName = "レバー",
            itemText = "",
            itemImage = "Item_15",
            itemGetImage = "ItemGet_15",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 16, new ItemSettingBase {
            itemNumber = 16,
            itemName = "石版の設計図",
            itemText = "",
            itemImage = "Item_16",
            itemGetImage = "ItemGet_16",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 17, new ItemSettingBase {
            itemNumber = 17,
            itemName = "ブラックライト",
            itemText = "",
            itemImage = "Item_17",
            itemGetImage = "ItemGet_17",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 18, new ItemSettingBase {
            itemNumber = 18,
            itemName = "隕石",
            itemText = "",
            itemImage = "Item_18",
            itemGetImage = "ItemGet_18",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 19, new ItemSettingBase {
            itemNumber = 19,
            itemName = "石版",
            itemText = "",
            itemImage = "Item_19",
            itemGetImage = "ItemGet_19",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 20, new ItemSettingBase {
            itemNumber = 20,
            itemName = "ボタン",
            itemText = "",
            itemImage = "Item_20",
            itemGetImage = "ItemGet_20",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
        { 21, new ItemSettingBase {
            itemNumber = 21,
            itemName = "メモ",
            itemText = "",
            itemImage = "Item_21",
            itemGetImage = "ItemGet_21",
            face = "",
            isSynthesis = false,
            synthesisNumber = -1,
            completionNumber = -1,
        } },
    };

    /// <summary>
    /// Returns a fresh copy of the record for itemID in the current language. The id must be a key
    /// of both tables, that is 1 to 21. Any other value, such as 0 or 22, makes the Dictionary
    /// indexer throw KeyNotFoundException at the first lookup, and nothing is returned. Each field
    /// is fetched with its own dictionary lookup rather than by reading the entry once.
    /// </summary>
    public ItemSettingBase GetItemData(int itemID)
    {
        // A new object is built instead of returning the stored entry, so a caller that edits the
        // result, for example by changing itemName, leaves the table unchanged for later calls.
        ItemSettingBase item = new ItemSettingBase();
        // Plain string equality, case-sensitive: only the exact value "Japanese" picks
        // itemSetting. Values such as "japanese", an empty string or null all fall to the else
        // branch and use the overseas names.
        if (Initializer.language == "Japanese")
        {
            // In this branch every field comes from the same itemSetting entry. Tracing
            // GetItemData(7) gives itemNumber 7, the name stored at key 7 of itemSetting,
            // itemImage "Item_7" and itemGetImage "ItemGet_7".
            item.itemNumber = itemSetting[itemID].itemNumber;
            item.itemName = itemSetting[itemID].itemName;
            item.itemText = itemSetting[itemID].itemText;
            item.itemImage = itemSetting[itemID].itemImage;
            item.itemGetImage = itemSetting[itemID].itemGetImage;
            item.face = itemSetting[itemID].face;
            // With the current data these three copies are always false, -1 and -1 for any valid
            // id, since every entry in both tables holds those values.
            item.isSynthesis = itemSetting[itemID].isSynthesis;
            item.synthesisNumber = itemSetting[itemID].synthesisNumber;
            item.completionNumber = itemSetting[itemID].completionNumber;
        }
        else 
        {
            // itemNumber, itemName and itemText come from itemSetting_Overseas. This first lookup
            // is where an unknown id throws in this branch, before itemSetting is ever consulted.
            item.itemNumber = itemSetting_Overseas[itemID].itemNumber;
            item.itemName = itemSetting_Overseas[itemID].itemName;
            item.itemText = itemSetting_Overseas[itemID].itemText;
            // Image names are read from itemSetting even here, so the returned image names are the
            // same whatever the language. GetItemData(7) with a language of "English" returns the
            // overseas name at key 7 together with "Item_7" and "ItemGet_7" taken from the
            // Japanese table.
            item.itemImage = itemSetting[itemID].itemImage;
            item.itemGetImage = itemSetting[itemID].itemGetImage;
            // face and the three synthesis-related fields come from the overseas entry again. With
            // the current data they match the Japanese values (empty string, false, -1, -1), so
            // switching language changes only itemName among the returned fields, since itemText
            // is empty in both tables.
            item.face = itemSetting_Overseas[itemID].face;
            item.isSynthesis = itemSetting_Overseas[itemID].isSynthesis;
            item.synthesisNumber = itemSetting_Overseas[itemID].synthesisNumber;
            // completionNumber has no doc comment on its field. Every entry in both tables sets it
            // to -1, so the copy is -1 for any valid id.
            item.completionNumber = itemSetting_Overseas[itemID].completionNumber;
        }
        // The caller owns the returned object and the tables keep their own entries, so repeated
        // calls with the same id yield distinct objects with equal field values.
        return item;
    }
}
