/*
 * Sets up room 10 as a normal view. It looks up child objects by name, wires the warp, monitor,
 * meteorite, space and cat taps, and then applies saved flags to decide which objects are visible.
 * Meteorite progress moves through three objects: Meteorite1 until BlackLightQuestClear,
 * Meteorite2 until the item is collected, then Meteorite3. The rocket animation is triggered on
 * every entry once BlackLightQuestClear is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
public class Room10Controller : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;

        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow("N");

        ClickEvent.SetOnClickEvent
        (
            roomGO["WarpArea"],
            () =>
            {
                // Room 7 is stored in nowRoomNumber and that same value is passed on, so the two
                // agree.
                UserData.nowRoomNumber = 7;
                gameManager.ChangeRoom(UserData.nowRoomNumber);
            }
        );

        ClickEvent.SetOnClickEvent
        (
            roomGO["Monitor"],
            () =>
            {
                gameManager.ShowDetail("LeverQuest");
            }
        );

        ClickEvent.SetOnClickEvent
        (
            roomGO["Meteorite2"],
            () =>
            {
                GetItemMeteorite();
            }
        );

        ClickEvent.SetOnClickEvent
        (
            roomGO["Space"],
            () =>
            {
                gameManager.ShowTapText("OnClickSpace");
            }
        );

        ClickEvent.SetOnClickEvent
        (
            roomGO["Meteorite1"],
            () =>
            {
                gameManager.ShowTapText("OnClickMeteorite");
            }
        );

        ClickEvent.SetOnClickEvent
        (
            roomGO["WhiteCat"],
            () =>
            {
                gameManager.ShowTapText("OnClickWhiteCatR10");
            }
        );

        if (UserData.GetFlag("BlackLightQuestClear"))
        {
            roomGO["Rocket"].GetComponent<Animator>().SetTrigger("Move");
        }

        UserData.SetFlag("FirstVisitR10", true);

        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("BlackLightQuestClear"))
        {
            roomGO["Meteorite1"].SetActive(false);
            roomGO["Meteorite2"].SetActive(true);
        }
        // This check comes after the first block, so when both flags hold, Meteorite2 is hidden
        // again and only Meteorite3 stays shown.
        if (UserData.GetFlag("GetItemMeteorite"))
        {
            roomGO["Meteorite2"].SetActive(false);
            roomGO["Meteorite3"].SetActive(true);
        }
        if (UserData.GetFlag("FirstVisitR9"))
        {
            roomGO["WhiteCat"].SetActive(false);
        }
    }

    private void GetItemMeteorite()
    {
        // When the inventory is full, nothing is given and no flag changes, so the tap can be
        // repeated later.
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            gameManager.GetItem(18, true);
            // The flag is set before ChangeImagesByFlag so the swap to Meteorite3 happens at once.
            UserData.SetFlag("GetItemMeteorite", true);
            gameManager.ShowTapText("GetItemMeteorite");
            ChangeImagesByFlag();
        }
    }
}
