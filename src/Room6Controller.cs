/*
 * Controls the room view: it shows the "B" arrow, sends taps on the floor door and right window to
 * their close-ups, and handles the chain and Saturn. Shooting the chain with the laser gun (item
 * 9) drops Saturn in a half-second tween, and only after that can Saturn be picked up as item 10.
 * Unlike the close-ups, it sets isDetail to false and does not call HideDictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;

public class Room6Controller : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("B");

        ClickEvent.SetOnClickEvent(roomGO["FloorDoor"], () => {
            gameManager.ShowDetail("FloorDoor");
        });

        ClickEvent.SetOnClickEvent(roomGO["WindowRight"], () => {
            gameManager.ShowDetail("Telescope");
        });

        ClickEvent.SetOnClickEvent(roomGO["Chain"], () => {
            UseItemLaserGun();
        });

        ClickEvent.SetOnClickEvent(roomGO["Saturn"], () => {
            GetItemSaturn();
        });

        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag () {
        if (UserData.GetFlag("UseItemLaserGun")) {
            // Snaps Saturn to the same end point the drop tween moves it to, so a revisit after
            // the laser is used shows it already fallen.
            roomGO["Saturn"].transform.localPosition = new Vector3(186, -300, -14);
        }
        if (UserData.GetFlag("GetItemSaturn")) {
            roomGO["Saturn"].SetActive(false);
        }
    }

    /**
    * レーザーガン使用処理
    */
    void UseItemLaserGun () {
        if (UserData.selectedItem != 9) {
            // SelectedItemがレーザーガンじゃない時
            return;
        }

        gameManager.UseItem(false);
        UserData.SetFlag("UseItemLaserGun", true);
        Sound.PlaySE("laser", 1.0f);

        SaturnDropAnimation();
    }

    void SaturnDropAnimation () {
        roomGO["Saturn"].transform.DOLocalMove(new Vector3(186, -300, -14), 0.5f);
    }

    /**
    * サターン入手処理
    */
    void GetItemSaturn () {
        // Before the chain is shot, Saturn cannot be taken and the tap does nothing.
        if (!UserData.GetFlag("UseItemLaserGun")) {
            return;
        }

        // A full inventory leaves GetItemSaturn unset, so Saturn stays visible and can be tapped
        // again once there is room.
        if (UserData.GetFlag("ItemMax")) {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(10, true);
        UserData.SetFlag("GetItemSaturn", true);
        gameManager.ShowTapText("GetItemSaturn");

        ChangeImagesByFlag();
    }
}
