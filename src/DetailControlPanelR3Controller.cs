/*
 * Runs the close-up view of an object with a door, a monitor and a key panel. OnActiveLayout
 * gathers the child objects into roomGO, finds the GameManager and attaches a click handler to
 * each named child. It then calls ChangeImagesByFlag so that saved flags decide what is visible.
 * Taking the key panel goes through GetItemKeyPanel, which records the "GetItemKeyPanel" flag, so
 * the panel stays hidden on later visits too.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class DetailControlPanelR3Controller : LayoutController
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
        // GetAllGameObject has to run before ObjectGO is read, because every handler below looks
        // up children by name, and a missing name throws KeyNotFoundException.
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
        ClickEvent.SetOnClickEvent(roomGO["Monitor"], () =>
        {
            gameManager.ShowDetail("MonitorR3");
        });
        ClickEvent.SetOnClickEvent(roomGO["Door"], () =>
        {
            DoorOpen();
        });

        ClickEvent.SetOnClickEvent(roomGO["KeyPanel"], () =>
        {
            GetItemKeyPanel();
        });

        // Runs after the handlers are attached, so objects the player has already dealt with are
        // hidden before the first frame is shown.
        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("GetItemKeyPanel")) { roomGO["KeyPanel"].SetActive(false); }
    }

    private void DoorOpen()
    {
        // Moves the door's local position to (12, 75, -6) over 0.5 seconds. No flag is saved, so
        // ChangeImagesByFlag does not restore this position on the next activation.
        roomGO["Door"].transform.DOLocalMove(new Vector3(12.0f, 75.0f, -6.0f), 0.5f);
    }

    private void GetItemKeyPanel()
    {
        // When the inventory is full, nothing is recorded and the key panel stays clickable.
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            gameManager.GetItem(3); //このオブジェクトに設定したアイテムを入手できる。itemNumberは「ItemDatas」を参照
            // The flag is set before ChangeImagesByFlag runs, because that method reads the flag
            // to hide the panel at once.
            UserData.SetFlag("GetItemKeyPanel", true);
            gameManager.ShowTapText("GetItemKeyPanel");
            ChangeImagesByFlag();
        }
    }
}
