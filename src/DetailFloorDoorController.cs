/*
 * Runs the floor-door close-up. OnActiveLayout collects the layout's child objects into roomGO,
 * wires the close, door and telescope taps, and redraws the view from saved flags. Using the key
 * (item 12) sets UseItemFloorDoorKey, which opens the door and reveals the telescope. Tapping the
 * telescope grants item 13 and sets GetItemTelescope, which hides it again. Each handler writes
 * its flag before calling ChangeImagesByFlag, so reopening the view rebuilds the same picture.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DetailFloorDoorController : LayoutController
{
    /// <summary>
    /// Static, so each activation replaces the shared map; any lookup below with a key the layout
    /// lacks throws KeyNotFoundException.
    /// </summary>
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

        ClickEvent.SetOnClickEvent(roomGO["DoorClose"], () => {
            UseItemFloorDoorKey();
        });

        ClickEvent.SetOnClickEvent(roomGO["Telescope"], () => {
            GetItemTelescope();
        });

        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag () {
        // Order matters: this block switches Telescope on and the next one switches it off once it
        // is taken, so a player holding both flags sees the open door but no telescope.
        if (UserData.GetFlag("UseItemFloorDoorKey")) {
            roomGO["DoorClose"].SetActive(false);
            roomGO["DoorOpen"].SetActive(true);
            roomGO["Telescope"].SetActive(true);
        }

        if (UserData.GetFlag("GetItemTelescope")) {
            roomGO["Telescope"].SetActive(false);
        }
    }

    /**
    * フロアドア鍵使用処理
    */
    void UseItemFloorDoorKey () {
        if (UserData.selectedItem != 12) {
            // SelectedItemがフロアドア鍵じゃない時
            gameManager.ShowTapText("UseItemFloorDoorKeyBefore");
            return;
        }

        gameManager.UseItem(false);
        UserData.SetFlag("UseItemFloorDoorKey", true);
        Sound.PlaySE("key_open", 1.0f);

        ChangeImagesByFlag();
    }

    /**
    * 望遠鏡入手処理
    */
    void GetItemTelescope () {
        // When the inventory is full, nothing is granted or flagged, so the telescope stays on
        // screen and can be tapped again later.
        if (UserData.GetFlag("ItemMax")) {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(13, true);
        UserData.SetFlag("GetItemTelescope", true);
        gameManager.ShowTapText("GetItemTelescope");

        ChangeImagesByFlag();
    }
}
