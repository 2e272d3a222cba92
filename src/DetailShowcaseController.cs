/*
 * Shows a closed showcase that opens with a key item. Clicking "CaseKey" calls UseItemShowcaseKey.
 * When the selected item is 5, the key is consumed, the "UseItemShowcaseKey" flag is set, and
 * ChangeImagesByFlag swaps the closed case for the open one. The open case then leads to the
 * "ShowcaseTop" detail. ChangeImagesByFlag also hides "StonePlate" once
 * DetailShowcaseTopController has set "GetItemStonePlate".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DetailShowcaseController : LayoutController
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
        ClickEvent.SetOnClickEvent(roomGO["CaseOpen"], () =>
        {
            gameManager.ShowDetail("ShowcaseTop");
        });

        ClickEvent.SetOnClickEvent(roomGO["CaseKey"], () =>
        {
            UseItemShowcaseKey();
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        // All three objects switch together. "CaseOpen", the only route to "ShowcaseTop", is
        // activated here and only when the key flag is set.
        if (UserData.GetFlag("UseItemShowcaseKey"))
        {
            roomGO["CaseKey"].SetActive(false);
            roomGO["CaseClose"].SetActive(false);
            roomGO["CaseOpen"].SetActive(true);
        }
        // "GetItemStonePlate" is set by DetailShowcaseTopController when the plate is taken.
        if (UserData.GetFlag("GetItemStonePlate")) { roomGO["StonePlate"].SetActive(false); }
    }

    private void UseItemShowcaseKey()
    {
        // Only item 5 opens the case. Any other selection, including no selection, shows the
        // "UseItemShowcaseKeyBefore" text and leaves the flag unset.
        if (UserData.selectedItem == 5)
        {
            gameManager.UseItem(false);
            UserData.SetFlag("UseItemShowcaseKey", true);
            Sound.PlaySE("key_open");
            ChangeImagesByFlag();
        }
        else
        {
            gameManager.ShowTapText("UseItemShowcaseKeyBefore"); //ほかのシュチュエーションでも使えるように、テキスト表示専用関数では直接書かずここで指定する。
        }
    }
}
