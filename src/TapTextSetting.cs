/*
 * Holds every tap message of the game in two keyed tables, one Japanese and one overseas, and
 * hands out copies of single entries on request. The constructor builds both tables with
 * collection initializers, so they are filled as soon as an instance exists, before any other
 * member of it runs. GetTapTextData takes a key and picks one table by comparing
 * Initializer.language with "Japanese". It then copies that entry's room number, text, icon image,
 * sound name and continuation flag into a new TapTextSettingBase whose id is the key.
 * TapTextSettingBase is a plain data holder used both for the stored entries and for the returned
 * copies.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tables come only from the constructor, because Unity does not serialize Dictionary fields
/// and so cannot fill them from the Inspector. No Unity callback such as Awake or Start is defined,
/// so nothing else has to run before GetTapTextData can be called. Both dictionaries are public
/// fields, so other code holding this component can add, replace or remove entries after
/// construction. GetTapTextData reads whatever the tables hold at the moment it is called.
/// </summary>
public class TapTextSetting : MonoBehaviour
{
    // TapTextSettingを格納 reference
    public Dictionary<string, TapTextSettingBase> tapTextSetting;

    // TapTextSettingを格納[海外版] reference
    public Dictionary<string, TapTextSettingBase> tapTextSetting_Overseas;

    // - データセット -
    public TapTextSetting() 
    {
        // Japanese Ver
        {
            // Japanese table. A collection initializer calls Add for each pair, so a repeated key
            // throws ArgumentException while the constructor runs, and no instance is produced.
            // String keys use the default case-sensitive comparison, so "PowerOff" would not find
            // "PowerOFF". Entries are stored without an id, which stays null; only the copies
            // built by GetTapTextData carry one. Room numbers run from 0 to 10, and the list is
            // not sorted by room; the OnClickWhiteCat entries at the end go back to rooms 1
            // through 10. Order has no effect on lookup. In every entry iconImage is empty and
            // continuation is false.
            tapTextSetting = new Dictionary<string, TapTextSettingBase>()
            {
		{ "QuestClear", new TapTextSettingBase()
		    {
			roomNumber = 0,
			text = "正解にゃ",
			iconImage = "",
			se = "answer",
			continuation = false,
		    }
		}, 
		{ "QuestFailure", new TapTextSettingBase()
		    {
			roomNumber = 0,
			text = "ハズレにゃ",
			iconImage = "",
			se = "hazure",
			continuation = false,
		    }
		}, 
		{ "PowerOFF", new TapTextSettingBase()
		    {
			roomNumber = 0,
			text = "電源が入っていないようだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemMeatBun", new TapTextSettingBase()
		    {
			roomNumber = 1,
			text = "冷めた肉まんを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemBattery", new TapTextSettingBase()
		    {
			roomNumber = 1,
			text = "乾電池を手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemIron", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "鉄を手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemShowcaseKey", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "カギを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemStonePlate3", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "石版を手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemLaserGun", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "レーザーガンを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "BedQuestClearBefore", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "レーザーガンが保管されている",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickBoss", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "手術台に固定されているようだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemButton", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "ボタンを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickInAlien", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "宇宙人が集まっている。近寄るのはやめよう",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemPanelBefore", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "何か差し込めそうだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickItemMachineDoorClose", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "扉がしまっているようだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "BedQuestClear", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "ガラス扉が開いたにゃ～",
			iconImage = "",
			se = "answer",
			continuation = false,
		    }
		}, 
		{ "GetItemAntenna", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "アンテナを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickBase", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "この物体はなんだろう？",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemShowcaseKeyBefore", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "カギがかかっているようだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemStonePlate", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "石版を手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickOtherTreasure", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "宝物だろうか？取るのはやめておこう",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemKeyPanel", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "カギの設計図を手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickMonitorR3", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "宇宙語かな？",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickMonitorSandstorm", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "電波が悪いようだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickMonitorR4", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "どういう意味だろう",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "MisteryCircleQuestClearBefore", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "ロックがかかっているようで開かない",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemStonePlate", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "どこかの電源が入ったようだ",
			iconImage = "",
			se = "startup",
			continuation = false,
		    }
		}, 
		{ "UseItemStonePlate3", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "セキュリティーが解除されたようだ",
			iconImage = "",
			se = "startup",
			continuation = false,
		    }
		}, 
		{ "NotFitStonePlate", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "どうも違うみたいだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemStonePlateBefore", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "何かのマークが刻まれている",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "NotFitDriver", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "刃先の形が違うようだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemLever", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "レバーを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemDriverBefore", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "ネジで止められている",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemHandLightBefore", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "中に棒のようなものがある",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickLever", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "別の部屋から大きな音がした",
			iconImage = "",
			se = "lever",
			continuation = false,
		    }
		}, 
		{ "GetItemDriver", new TapTextSettingBase()
		    {
			roomNumber = 5,
			text = "ドライバーを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GravityStonePlatePanel", new TapTextSettingBase()
		    {
			roomNumber = 5,
			text = "物が載っていて取れない",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemStonePlatePanel", new TapTextSettingBase()
		    {
			roomNumber = 5,
			text = "石版の設計図を手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemMemo", new TapTextSettingBase()
		    {
			roomNumber = 5,
			text = "メモを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemFloorDoorKeyBefore", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "カギがかかっているようだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemTelescope", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "望遠鏡を手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemTelescopeBefore", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "これでは見れない",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemTelescope", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "これでよし!",
			iconImage = "",
			se = "board",
			continuation = false,
		    }
		}, 
		{ "GetItemSaturn", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "土星のオブジェを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemButtonBefore", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "ボタンがない、これでは使えない",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemMeatBun", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "肉まんが温まったようだ",
			iconImage = "",
			se = "microwave",
			continuation = false,
		    }
		}, 
		{ "GetItemHotMeatBun", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "温かい肉まんを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemHotMeatBunBefore", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "温めた方がよさそうだ",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemHotMeatBun", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "美味しそうな肉まんだ",
			iconImage = "",
			se = "mono_in",
			continuation = false,
		    }
		}, 
		{ "OnClickAlien", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "今のうちにあの猫を助けよう!",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "MemoQuestClearBefore", new TapTextSettingBase()
		    {
			roomNumber = 8,
			text = "ロックがかかっているようで開かない",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemStonePlate2", new TapTextSettingBase()
		    {
			roomNumber = 8,
			text = "石版を手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemSaturnBefore", new TapTextSettingBase()
		    {
			roomNumber = 8,
			text = "この形どこかで・・・",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemBlackLight", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "ブラックライトを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickInfrared", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "赤外線がはられている",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickEscapePod", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "なにか忘れてるような・・・",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickMeteorite", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "触るのはやめておこう",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemMeteorite", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "隕石を手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickSpace", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "宇宙空間が広がっている",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemFloorDoorKey", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "カギを手に入れた",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR1", new TapTextSettingBase()
		    {
			roomNumber = 1,
			text = "ここはどこにゃ～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR2", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "手遅れだったにゃ～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR3", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "ここはどこにゃ～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR7", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "帰りたいにゃ～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR9Before", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "も、もう駄目にゃ～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR9After", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "帰るにゃ～!",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR10", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "疲れたにゃ～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}
            };
        }

        // Overseas Ver
        {
            // Overseas table, chosen whenever Initializer.language does not compare equal to
            // "Japanese". It has the same keys as the Japanese table, entry for entry and in the
            // same order. The same construction rules apply: a duplicate key throws during
            // construction, and entries carry no id. When a message is added or renamed, the key
            // has to change in both tables. GetTapTextData indexes only the table chosen by
            // language and never falls back to the other, so a key present in just one table works
            // in that language and throws in the other.
            tapTextSetting_Overseas = new Dictionary<string, TapTextSettingBase>()
            {
		{ "QuestClear", new TapTextSettingBase()
		    {
			roomNumber = 0,
			text = "正确喵",
			iconImage = "",
			se = "answer",
			continuation = false,
		    }
		}, 
		{ "QuestFailure", new TapTextSettingBase()
		    {
			roomNumber = 0,
			text = "错误喵",
			iconImage = "",
			se = "hazure",
			continuation = false,
		    }
		}, 
		{ "PowerOFF", new TapTextSettingBase()
		    {
			roomNumber = 0,
			text = "好像没有通电",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemMeatBun", new TapTextSettingBase()
		    {
			roomNumber = 1,
			text = "得到了冷掉了的肉包",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemBattery", new TapTextSettingBase()
		    {
			roomNumber = 1,
			text = "得到了干电池",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemIron", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "得到了铁块",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemShowcaseKey", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "得到了钥匙",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemStonePlate3", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "得到了石板",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemLaserGun", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "得到了镭射枪",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "BedQuestClearBefore", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "镭射枪被严密保管着",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickBoss", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "好像被固定在手术台上了",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemButton", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "得到了按钮",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickInAlien", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "宇宙人都在这里。还还是不要靠近了",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemPanelBefore", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "好像可以放入什么东西",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickItemMachineDoorClose", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "门关着很紧",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "BedQuestClear", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "玻璃门打开了喵～",
			iconImage = "",
			se = "answer",
			continuation = false,
		    }
		}, 
		{ "GetItemAntenna", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "得到了天线",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickBase", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "这是什么物体呢？",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemShowcaseKeyBefore", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "好像上着锁",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemStonePlate", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "得到了石板",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickOtherTreasure", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "是什么宝物吗？还是不要碰了",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemKeyPanel", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "得到了钥匙的设计图",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickMonitorR3", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "这是宇宙语吗？",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickMonitorSandstorm", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "好像信号不太好",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickMonitorR4", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "是什么意思呢",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "MisteryCircleQuestClearBefore", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "好像锁住了打不开喵",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemStonePlate", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "好像什么地方的电源接通了",
			iconImage = "",
			se = "startup",
			continuation = false,
		    }
		}, 
		{ "UseItemStonePlate3", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "安保系统好像解除了",
			iconImage = "",
			se = "startup",
			continuation = false,
		    }
		}, 
		{ "NotFitStonePlate", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "好像有什么不对",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemStonePlateBefore", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "刻着奇怪的标志",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "NotFitDriver", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "刀口的形状似乎不匹配",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemLever", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "得到了把手",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemDriverBefore", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "螺丝上的很紧",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemHandLightBefore", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "里面有个棒状物",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickLever", new TapTextSettingBase()
		    {
			roomNumber = 4,
			text = "别的房间传来了巨大的声音",
			iconImage = "",
			se = "lever",
			continuation = false,
		    }
		}, 
		{ "GetItemDriver", new TapTextSettingBase()
		    {
			roomNumber = 5,
			text = "得到了螺丝刀",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GravityStonePlatePanel", new TapTextSettingBase()
		    {
			roomNumber = 5,
			text = "上面压着东西拿不出来",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemStonePlatePanel", new TapTextSettingBase()
		    {
			roomNumber = 5,
			text = "得到了石板的设计图",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "GetItemMemo", new TapTextSettingBase()
		    {
			roomNumber = 5,
			text = "得到了笔记",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemFloorDoorKeyBefore", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "好像是锁着的",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemTelescope", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "得到了望远镜",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemTelescopeBefore", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "这样没办法看清楚",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemTelescope", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "这样就OK啦!",
			iconImage = "",
			se = "board",
			continuation = false,
		    }
		}, 
		{ "GetItemSaturn", new TapTextSettingBase()
		    {
			roomNumber = 6,
			text = "得到了土星的小坠饰",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemButtonBefore", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "没有按钮啊，用不了",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemMeatBun", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "肉包好像加热好了",
			iconImage = "",
			se = "microwave",
			continuation = false,
		    }
		}, 
		{ "GetItemHotMeatBun", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "得到了加热好的肉包",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemHotMeatBunBefore", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "还是加热一下比较好吧",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "UseItemHotMeatBun", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "看起来很好吃的肉包",
			iconImage = "",
			se = "mono_in",
			continuation = false,
		    }
		}, 
		{ "OnClickAlien", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "趁现在去解救猫老大吧!",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "MemoQuestClearBefore", new TapTextSettingBase()
		    {
			roomNumber = 8,
			text = "上着锁打不开",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemStonePlate2", new TapTextSettingBase()
		    {
			roomNumber = 8,
			text = "得到了石板",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "UseItemSaturnBefore", new TapTextSettingBase()
		    {
			roomNumber = 8,
			text = "这个形状好像在哪见过......",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemBlackLight", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "得到了黑光灯",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickInfrared", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "被红外射线保护着",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickEscapePod", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "似乎忘了什么重要的事......",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickMeteorite", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "还是不要摸了",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemMeteorite", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "得到了陨石",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickSpace", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "无垠的宇宙在前方铺展开来",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "GetItemFloorDoorKey", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "得到了钥匙",
			iconImage = "",
			se = "item_get",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR1", new TapTextSettingBase()
		    {
			roomNumber = 1,
			text = "这是哪里喵～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR2", new TapTextSettingBase()
		    {
			roomNumber = 2,
			text = "已经太晚了喵～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR3", new TapTextSettingBase()
		    {
			roomNumber = 3,
			text = "这里是哪里喵～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR7", new TapTextSettingBase()
		    {
			roomNumber = 7,
			text = "好想回家喵～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR9Before", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "已、已经不行了～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR9After", new TapTextSettingBase()
		    {
			roomNumber = 9,
			text = "回去咯喵～!",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}, 
		{ "OnClickWhiteCatR10", new TapTextSettingBase()
		    {
			roomNumber = 10,
			text = "累死了喵～",
			iconImage = "",
			se = "",
			continuation = false,
		    }
		}
            };
        }
    }

    // ↱コール：タップテキストのデータ取得
    public TapTextSettingBase GetTapTextData(string textID)
    {
        // ↰定義：TapTextSettingのデータ
        TapTextSettingBase tapTextData = new TapTextSettingBase();

        // ↱入力：データID
        tapTextData.id = textID;

        // * 言語設定と紐づける
        if (Initializer.language == "Japanese")
        {
            // Japanese branch, taken only when Initializer.language compares equal to "Japanese";
            // every other value goes to the overseas branch. Each line indexes the dictionary
            // again. An unknown textID throws KeyNotFoundException at this first lookup, and a
            // null textID throws ArgumentNullException, so nothing is returned and the caller
            // receives the exception. Example: GetTapTextData("GetItemBattery") in Japanese yields
            // id "GetItemBattery", roomNumber 1, se "item_get" and continuation false.
            tapTextData.roomNumber = this.tapTextSetting[textID].roomNumber;
            // Text is copied by reference. Strings are immutable, so sharing it with the table
            // changes nothing. The TapTextSettingBase is new on each call, so a caller that edits
            // fields on the result leaves the stored entry as it was, and later calls still see
            // the original values.
            tapTextData.text = this.tapTextSetting[textID].text;
            // iconImage is passed through as stored, with no check. It is empty in every entry
            // here, so any handling of an empty image name is left to the caller.
            tapTextData.iconImage = this.tapTextSetting[textID].iconImage;
            // The sound name is copied unchanged. Each GetItem entry has "item_get", QuestClear
            // and BedQuestClear have "answer", and QuestFailure has "hazure". Every entry whose
            // key ends in Before has an empty name, and most OnClick entries do too, OnClickLever
            // with "lever" being the exception.
            tapTextData.se = this.tapTextSetting[textID].se;
            // continuation is copied last. It is false in every entry of both tables, so every
            // copy returned from these tables has it false unless other code changes the
            // dictionaries first.
            tapTextData.continuation = this.tapTextSetting[textID].continuation;
        }
        else
        {
            // - 海外版 [zh_cn]-
            tapTextData.roomNumber = this.tapTextSetting_Overseas[textID].roomNumber;
            // The overseas branch copies the same five fields from tapTextSetting_Overseas.
            // roomNumber was read just above, so a missing key throws there, before text is read.
            // Example: GetTapTextData("QuestClear") with any language other than "Japanese"
            // returns roomNumber 0 and se "answer", as the Japanese entry does; only the text
            // differs.
            tapTextData.text = this.tapTextSetting_Overseas[textID].text;
            // iconImage is empty throughout the overseas table as well, so this copy gives the
            // same value the Japanese branch would.
            tapTextData.iconImage = this.tapTextSetting_Overseas[textID].iconImage;
            // Sound names in the overseas table match the Japanese ones entry for entry, for
            // example "microwave" for UseItemMeatBun and "board" for UseItemTelescope. Which sound
            // plays therefore does not depend on the language setting.
            tapTextData.se = this.tapTextSetting_Overseas[textID].se;
            // The id in the result was set from textID rather than read from the table. It
            // therefore always matches the requested key in either branch, even though the stored
            // entries leave their own id null.
            tapTextData.continuation = this.tapTextSetting_Overseas[textID].continuation;
        }

        // - TapTextSettingのデータ取得
        return tapTextData;
    }
}

// - MonoBehaviour継承しないクラスの定義 -
public class TapTextSettingBase
{
    // ↰定義：データ名
    public string id;

    // ↰定義：部屋番号
    public int roomNumber;

    // ↱タップテキストセリフ
    public string text;

    // ↰定義：アイコン画像
    public string iconImage;

    // ↰SE名
    public string se;

    // ↰定義：追加の演出の有無
    public bool continuation;
}
