/*
 * Shows a close-up of the left object. The close button hides the detail view and plays "pyoko".
 * Clicking "Base" shows the tap text "OnClickBase". Neither handler changes any flag, so the view
 * looks the same on every visit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DetailObjectLeftController : LayoutController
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
        // roomGO is static, so all instances of this class share it. Each activation points it at
        // whatever ObjectController.ObjectGO holds after the collection step above.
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
        ClickEvent.SetOnClickEvent(roomGO["Base"], () =>
        {
            gameManager.ShowTapText("OnClickBase");
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {
    }
}
