/*
 * Drives the main view of room 1. It opens the control panel, mark wall and plastic bag close-ups,
 * shows a tap text for the white cat, and leads to room 3 through a floor circle. Which circle
 * shows, and whether the cat shows, depends on flags set elsewhere, which ChangeImagesByFlag
 * reapplies each time the room is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class Room1Controller : LayoutController
{
    private GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("N");

        ClickEvent.SetOnClickEvent(roomGO["FloorSmallCircle2"], () =>
        {
            // The room number is stored before ChangeRoom reads it back.
            UserData.nowRoomNumber = 3;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
            // FirstVisitR3 is set here, so the cat is hidden the next time this room is shown.
            UserData.SetFlag("FirstVisitR3", true);
            Sound.PlaySE("door_open");
        });

        ClickEvent.SetOnClickEvent(roomGO["ControlPanel"], () => gameManager.ShowDetail("ControlPanelR1"));
        ClickEvent.SetOnClickEvent(roomGO["MarkWall"], () => gameManager.ShowDetail("MarkWall"));
        ClickEvent.SetOnClickEvent(roomGO["PlasticBag"], () => gameManager.ShowDetail("PlasticBag"));
        ClickEvent.SetOnClickEvent(roomGO["WhiteCat"], () => gameManager.ShowTapText("OnClickWhiteCatR1"));

        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        // ButtonPush is set by the control panel's power switch; it swaps in FloorSmallCircle2,
        // the circle that leads to room 3.
        if (UserData.GetFlag("ButtonPush"))
        {
            roomGO["FloorSmallCircle1"].SetActive(false);
            roomGO["FloorSmallCircle2"].SetActive(true);
        }

        if (UserData.GetFlag("FirstVisitR3"))
        {
            roomGO["WhiteCat"].SetActive(false);
        }
    }

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
