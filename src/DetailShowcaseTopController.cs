/*
 * Shows the open showcase, where the player can take a stone plate. Clicking "StonePlate" calls
 * GetItemStonePlate, which gives item 6 unless the inventory is full. It then sets
 * "GetItemStonePlate" and hides the plate. DetailShowcaseController reads this same flag to hide
 * its own plate object. "OtherTreasure" only shows a tap text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DetailShowcaseTopController : LayoutController
{
    //　ゲームオブジェクトの子供たちを格納
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    //　指定したゲームオブジェクトを保管
    GameManager gameManager;

    //　同レイアウトがアタッチされているゲームオブジェクトがアクティブになった時に呼ばれる
    //　命名規則に注意：基本動作をさせるにはAwake,Startを使用せず、OnActiveLayoutを使用する
    public override IEnumerator OnActiveLayout()
    {
        //　ゲームオブジェクトの子供たちを格納
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        //　確認用
        gameManager.SetArrow(""); //インスペクターでアタッチしている矢印画像を元に戻す

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
        {
            gameManager.HideDetail();
            Sound.PlaySE("pyoko");
        });

        ClickEvent.SetOnClickEvent(roomGO["StonePlate"], () =>
        {
            GetItemStonePlate();
        });
        ClickEvent.SetOnClickEvent(roomGO["OtherTreasure"], () =>
        {
            gameManager.ShowTapText("OnClickOtherTreasure");
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        // Called on every activation and after a pickup, so a plate taken earlier is never shown
        // again.
        if (UserData.GetFlag("GetItemStonePlate")) { roomGO["StonePlate"].SetActive(false); }
    }

    private void GetItemStonePlate()
    {
        if (UserData.GetFlag("ItemMax"))
        {
            // When the inventory is full, the flag stays unset, so the plate remains visible and
            // can be taken later.
            gameManager.IsItemMax();
        }
        else
        {
            gameManager.GetItem(6); //このオブジェクトに設定したアイテムを入手できる。itemNumberは「ItemDatas」を参照
            // Setting this flag also affects DetailShowcaseController, which hides its
            // "StonePlate" object the next time its ChangeImagesByFlag runs.
            UserData.SetFlag("GetItemStonePlate", true);
            gameManager.ShowTapText("GetItemStonePlate");
            ChangeImagesByFlag();
        }
    }
}
