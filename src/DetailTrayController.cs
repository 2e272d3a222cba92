/*
 * Runs the close-up of a tray holding iron, which can be picked up once as item 4. The GetItemIron
 * flag it sets is also read by the room view, which hides its own iron object.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DetailTrayController : LayoutController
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

        ClickEvent.SetOnClickEvent(roomGO["Iron"], () =>
        {
            GetItemIron();
        });

        ChangeImagesByFlag();
        yield break;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("GetItemIron"))
        {
            // Hidden on every activation once collected, so the tap handler cannot give a second
            // iron.
            roomGO["Iron"].SetActive(false);
        }
    }

    private void GetItemIron()
    {
        // 所持アイテムが最大のとき
        if (UserData.GetFlag("ItemMax"))
        {
            // With a full inventory, no flag is set and the iron stays visible for another try.
            gameManager.IsItemMax();
        }
        else
        {
            // 鉄を手に入れる
            gameManager.GetItem(4);
            UserData.SetFlag("GetItemIron", true);
            gameManager.ShowTapText("GetItemIron");

            ChangeImagesByFlag();
        }
    }
}
