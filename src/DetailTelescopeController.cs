/*
 * Handles the window close-up where the telescope (item 13, taken in the floor-door view) is set
 * on its stand. Tapping the window opens the Planet view, which reads the same UseItemTelescope
 * flag to decide what to draw.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DetailTelescopeController : LayoutController
{
    GameManager gameManager;

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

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

        // The window responds before the telescope is placed too; the Planet view then shows only
        // the plain window.
        ClickEvent.SetOnClickEvent(roomGO["Window"], () => {
            gameManager.ShowDetail("Planet");
        });

        ClickEvent.SetOnClickEvent(roomGO["Stand"], () => {
            UseItemTelescope();
        });

        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag () {
        if (UserData.GetFlag("UseItemTelescope")) {
            roomGO["Telescope"].SetActive(true);
        }
    }

    /**
      * 望遠鏡使用処理
      */
    void UseItemTelescope () {
        // The used-check comes first, so once the telescope is set up, further stand taps do
        // nothing instead of showing the hint text.
        if (UserData.GetFlag("UseItemTelescope")){
            // 使用済み
            return;
        } else if (UserData.selectedItem != 13) {
            // SelectedItemが望遠鏡じゃない時
            gameManager.ShowTapText("UseItemTelescopeBefore");
            return;
        }

        gameManager.UseItem(false);
        UserData.SetFlag("UseItemTelescope", true);

        gameManager.ShowTapText("UseItemTelescope");

        ChangeImagesByFlag();
    }
}
