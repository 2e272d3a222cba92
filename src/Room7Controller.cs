/*
 * Sets up a room view. Clicks on warp areas and doors change the current room, clicks on the
 * microwave and tables open detail views, and other objects show tap text. OnActiveLayout marks
 * the room as visited, then runs ChangeImagesByFlag before it may set AlienCome, so the alien
 * scene appears on one activation and the cat replaces it on the next.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class Room7Controller : LayoutController
{
    GameManager gameManager;
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow("N");

        ClickEvent.SetOnClickEvent(roomGO["WarpAreaRight"], () =>
        {
            // UserData holds the current room number, and ChangeRoom receives that same value.
            UserData.nowRoomNumber = 3;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["WarpAreaLeft2"], () =>
        {
            UserData.nowRoomNumber = 10;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["DoorLeft"], () =>
        {
            UserData.nowRoomNumber = 6;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["DoorRight"], () =>
        {
            UserData.nowRoomNumber = 8;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["Microwave"], () =>
        {
            gameManager.ShowDetail("Microwave");
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["TableCenter"], () =>
        {
            // All three tables open the same Table detail view; tableNumber, set before it opens,
            // is all that tells the three tables apart here.
            UserData.tableNumber = 1;
            gameManager.ShowDetail("Table");
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["TableLeft"], () =>
        {
            UserData.tableNumber = 2;
            gameManager.ShowDetail("Table");
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["TableRight"], () =>
        {
            UserData.tableNumber = 3;
            gameManager.ShowDetail("Table");
        }, false);
        // Until UseItemStonePlate2 is set, this area is active and only shows PowerOFF text
        // instead of warping.
        ClickEvent.SetOnClickEvent(roomGO["WarpAreaLeft1"], () =>
        {
            gameManager.ShowTapText("PowerOFF");
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["AlienFront"], () =>
        {
            gameManager.ShowTapText("OnClickAlien");
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["WhiteCat"], () =>
        {
            gameManager.ShowTapText("OnClickWhiteCatR7");
        }, false);
        UserData.SetFlag("FirstVisitR7", true);
        ChangeImagesByFlag();
        // This check runs after ChangeImagesByFlag. So unless AlienCome is already set, the
        // activation that first sees UseItemHotMeatBun shows the alien and the second dish, and
        // the flag change shows up only on the next activation.
        if (UserData.GetFlag("UseItemHotMeatBun"))
        {
            UserData.SetFlag("AlienCome", true);
        }

        yield return null;
    }

    void ChangeImagesByFlag() {
        if (UserData.GetFlag("UseItemHotMeatBun")) {
            roomGO["DishCenter1"].SetActive(false);
            roomGO["DishCenter2"].SetActive(true);
            roomGO["Alien"].SetActive(true);
        }
        // This block runs after the meat bun block, so when both flags are set it wins: the first
        // dish comes back, the alien is hidden and the cat is shown.
        if (UserData.GetFlag("AlienCome")) {
            roomGO["DishCenter1"].SetActive(true);
            roomGO["DishCenter2"].SetActive(false);
            roomGO["Alien"].SetActive(false);
            roomGO["WhiteCat"].SetActive(true);
        }
        // Swaps the powered-off left area for WarpAreaLeft2, whose click leads to room 10.
        if (UserData.GetFlag("UseItemStonePlate2")) {
            roomGO["WarpAreaLeft1"].SetActive(false);
            roomGO["WarpAreaLeft2"].SetActive(true);
        }
        // Checked last, so the cat stays hidden once FirstVisitR10 is set, even when AlienCome is
        // set too.
        if (UserData.GetFlag("FirstVisitR10")) {
            roomGO["WhiteCat"].SetActive(false);
        }
    }


}
