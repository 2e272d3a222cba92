/*
 * Runs the close-up of a safe whose laser gun becomes collectable after the bed quest is cleared.
 * Before clearing, the quest tile opens the BedQuest detail and the glass shows a hint.
 * ChangeImagesByFlag rebuilds visibility from the BedQuestClear and GetItemLaserGun flags each
 * time the layout activates and after a pickup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailSafeController : LayoutController
{
    private GameManager gameManager = null;

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        // 詳細画面フラグ
        UserData.isDetail = true;

        // 対象の子オブジェクトを取得
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        // GameManagerを取得
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // 左右矢印を表示
        gameManager.SetArrow("");

        // UIにクリックを登録
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
        {
            // 選択した詳細を削除
            gameManager.HideDetail();

            // SE再生
            Sound.PlaySE("pyoko");
        });

        ClickEvent.SetOnClickEvent(roomGO["Quest1"], () =>
        {
            // Opens another detail layout on top of this one rather than handling the quest here.
            gameManager.ShowDetail("BedQuest");
        });

        ClickEvent.SetOnClickEvent(roomGO["LaserGun"], () =>
        {
            GetItemLaserGun();
        });

        ClickEvent.SetOnClickEvent(roomGO["Glass"], () =>
        {
            gameManager.ShowTapText("BedQuestClearBefore");
        });

        ChangeImagesByFlag();
        yield break;
    }

    /// <summary>
    /// Once BedQuestClear is set, the glass and the first quest tile are hidden and the second one
    /// is shown. The laser-gun check comes after it, so a collected gun stays hidden.
    /// </summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("BedQuestClear"))
        {
            roomGO["Glass"].SetActive(false);
            roomGO["Quest1"].SetActive(false);
            roomGO["Quest2"].SetActive(true);
        }

        if (UserData.GetFlag("GetItemLaserGun"))
        {
            roomGO["LaserGun"].SetActive(false);
        }
    }

    private void GetItemLaserGun()
    {
        // 未クリアの時終了
        if (!UserData.GetFlag("BedQuestClear")) return;

        // 所持アイテムが最大のとき
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            // レーザガンを手に入れる
            gameManager.GetItem(9);
            // Recorded together with GetItem(9), so the refresh just below hides the gun.
            UserData.SetFlag("GetItemLaserGun", true);
            gameManager.ShowTapText("GetItemLaserGun");
            ChangeImagesByFlag();
        }
    }
}
