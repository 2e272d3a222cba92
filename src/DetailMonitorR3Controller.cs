/*
 * Shows a close-up of a monitor. Clicking the close button hides the detail view and plays the
 * "pyoko" sound. Clicking the monitor only shows the tap text "OnClickMonitorR3" and changes no
 * flag or item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DetailMonitorR3Controller : LayoutController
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
        // GameObject.Find returns null when no object is named "GameManager". The GetComponent
        // call then throws, so that object must exist in the scene.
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
            gameManager.ShowTapText("OnClickMonitorR3");
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {
    }
}
