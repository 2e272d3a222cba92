/*
 * Runs the second room view, sending a custom analytics event each time it activates and routing
 * taps either to detail layouts (capsule quest, item machine, safe, tray) or to tap texts. Unlike
 * the close-ups, it sets UserData.isDetail to false and shows arrow set "B". ChangeImagesByFlag
 * builds the scene from story flags in a fixed order, so later flags override earlier ones. The
 * only item collected here is the button, item 20.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Room2Controller : LayoutController
{
    private GameManager gameManager = null;

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        // 分析
        Analytics.CustomEvent("Room2");

        // 詳細画面フラグ
        UserData.isDetail = false;

        // 対象の子オブジェクトを取得
        ObjectController.GetAllGameObject(this.gameObject);
        // The detail layouts call ObjectController.HideDictionary right after this step; this room
        // view does not.
        roomGO = ObjectController.ObjectGO;

        // GameManagerを取得
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // 左右矢印を表示
        gameManager.SetArrow("B");

        // UIにクリックを登録
        ClickEvent.SetOnClickEvent(roomGO["Capsule2Quest"], () =>
        {
            // クリア済みのときは何もしない
            if (UserData.GetFlag("CapsuleQuestClear")) return;

            // Once the capsule quest is cleared the tap is ignored. ChangeImagesByFlag also swaps
            // the capsule to its after image.
            gameManager.ShowDetail("CapsuleQuest");
        });
        ClickEvent.SetOnClickEvent(roomGO["ItemMachine"], () =>
        {
            gameManager.ShowDetail("ItemMachine");
        });
        ClickEvent.SetOnClickEvent(roomGO["Safe"], () =>
        {
            gameManager.ShowDetail("Safe");
        });
        ClickEvent.SetOnClickEvent(roomGO["Iron"], () =>
        {
            // The tray detail is reached through the Iron object. Since that object is hidden once
            // the iron is collected, the tray is then no longer reachable from this view.
            gameManager.ShowDetail("Tray");
        });
        ClickEvent.SetOnClickEvent(roomGO["Button"], () =>
        {
            GetItemButton();
        });
        ClickEvent.SetOnClickEvent(roomGO["Boss"], () =>
        {
            gameManager.ShowTapText("OnClickBoss");
        });
        ClickEvent.SetOnClickEvent(roomGO["InAlien"], () =>
        {
            gameManager.ShowTapText("OnClickInAlien");
        });
        ClickEvent.SetOnClickEvent(roomGO["WhiteCat"], () =>
        {
            gameManager.ShowTapText("OnClickWhiteCatR2");
        });

        ChangeImagesByFlag();
        yield break;
    }

    /// <summary>
    /// The order matters. FirstVisitR7 shows the aliens and the button, GetItemButton then hides
    /// the button, and UseItemHotMeatBun hides the aliens and the boss. That block shows the white
    /// cat, which UseItemLaserGun then hides. For example, with FirstVisitR7, UseItemHotMeatBun and
    /// UseItemLaserGun all set, only Capsule2Boss1 remains of these objects.
    /// </summary>
    private void ChangeImagesByFlag()
    {
        // 鉄を手に入れたとき
        if (UserData.GetFlag("GetItemIron"))
        {
            roomGO["Iron"].SetActive(false);
        }

        // はじめてきたフラグが立っている場合
        if (UserData.GetFlag("FirstVisitR7"))
        {
            roomGO["AlienFront"].SetActive(true);
            roomGO["AlienBack"].SetActive(true);
            roomGO["InAlien"].SetActive(true);
            roomGO["Button"].SetActive(true);
        }

        if (UserData.GetFlag("GetItemButton"))
        {
            roomGO["Button"].SetActive(false);
        }

        if (UserData.GetFlag("UseItemHotMeatBun"))
        {
            roomGO["AlienFront"].SetActive(false);
            roomGO["AlienBack"].SetActive(false);
            roomGO["InAlien"].SetActive(false);
            roomGO["Boss"].SetActive(false);
            roomGO["Capsule2Boss1"].SetActive(true);
            roomGO["WhiteCat"].SetActive(true);
        }

        // レーザーガンを使ったとき
        if (UserData.GetFlag("UseItemLaserGun"))
        {
            roomGO["WhiteCat"].SetActive(false);
        }

        // カプセルクエストをクリアしていたとき
        if (UserData.GetFlag("CapsuleQuestClear"))
        {
            roomGO["Capsule2Before"].SetActive(false);
            roomGO["Capsule2After"].SetActive(true);
        }
    }

    private void GetItemButton()
    {
        // 所持アイテムが最大のとき
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            // ボタンを手に入れる
            gameManager.GetItem(20);
            // Set before the refresh, so the Button check that follows FirstVisitR7 hides the
            // collected button.
            UserData.SetFlag("GetItemButton", true);
            gameManager.ShowTapText("GetItemButton");

            ChangeImagesByFlag();
        }
    }
}
