/*
 * Shows a close-up of the right object, where the player can pick up an antenna. Clicking
 * "Antenna" calls GetItemAntenna, which gives item 2 unless the inventory is full. It then sets
 * the "GetItemAntenna" flag and hides the antenna through ChangeImagesByFlag. The same method runs
 * on activation, so the antenna stays hidden once taken. "Base" only shows a tap text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DetailObjectRightController : LayoutController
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

        ClickEvent.SetOnClickEvent(roomGO["Antenna"], () =>
        {
            GetItemAntenna();
        });
        ClickEvent.SetOnClickEvent(roomGO["Base"], () =>
        {
            gameManager.ShowTapText("OnClickBase");
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        // Reads the saved flag rather than local state, so the result is the same on the first
        // activation and after a pickup.
        if (UserData.GetFlag("GetItemAntenna")) { roomGO["Antenna"].SetActive(false); }
    }

    private void GetItemAntenna()
    {
        // When "ItemMax" is set, IsItemMax handles the response and no flag changes, so the
        // antenna can be tried again later.
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            gameManager.GetItem(2); //このオブジェクトに設定したアイテムを入手できる。itemNumberは「ItemDatas」を参照
            // Set before ChangeImagesByFlag, which reads this flag to deactivate the antenna.
            UserData.SetFlag("GetItemAntenna", true);
            gameManager.ShowTapText("GetItemAntenna");
            ChangeImagesByFlag();
        }
    }
}
