/*
 * Shows the table close-up that matches UserData.tableNumber and accepts the hot meat bun on it.
 * Placing item 8 sets UseItemHotMeatBun, which shows the bun and removes its collider. The
 * AlienCome flag hides the bun again.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DetailTableCenterController : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;

    /**
    * 詳細画像がアクティブになった時の関数
    */
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("");

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => {
            gameManager.HideDetail();
            Sound.PlaySE("pyoko", 1.0f);
        });

        ClickEvent.SetOnClickEvent(roomGO["MeatBunCollider"], () => {
            UseItemHotMeatBun();
        });

        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag () {
        // Values 1 to 3 each pick one of three images; any other value, including 0, shows none of
        // them.
        if (UserData.tableNumber == 1) {
            roomGO["Center"].SetActive(true);
        } else if (UserData.tableNumber == 2) {
            roomGO["Left"].SetActive(true);
        } else if (UserData.tableNumber == 3) {
            roomGO["Right"].SetActive(true);
        }

        if (UserData.GetFlag("UseItemHotMeatBun")) {
            roomGO["MeatBun"].SetActive(true);
            roomGO["MeatBunCollider"].SetActive(false);
        }

        // Checked after the bun block so that AlienCome wins when both flags are set.
        if (UserData.GetFlag("AlienCome")) {
            roomGO["MeatBun"].SetActive(false);
        }
    }

    /**
    * ホット肉まん使用処理
    */
    void UseItemHotMeatBun () {
        // Only the unheated bun (item 7) earns a hint; any other selected item, or none, is
        // ignored silently.
        if (UserData.selectedItem != 8) {
            // SelectedItemがホット肉まんじゃない時
            if (UserData.selectedItem == 7) {
                // 肉まんの時
                gameManager.ShowTapText("UseItemHotMeatBunBefore");
            }
            return;
        }

        gameManager.UseItem(false);
        UserData.SetFlag("UseItemHotMeatBun", true);
        gameManager.ShowTapText("UseItemHotMeatBun");

        ChangeImagesByFlag();
    }
}
