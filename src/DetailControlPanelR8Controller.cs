/*
 * Shows a control panel view whose parts open other detail views or hand out a stone plate, with
 * saved flags deciding what is visible. OnActiveLayout wires the click handlers and then calls
 * ChangeImagesByFlag. GetItemStonePlate2 calls ChangeImagesByFlag again after a pickup, so the
 * plate disappears at once.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class DetailControlPanelR8Controller : LayoutController
{
    GameManager gameManager;

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow("");

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
        {
            gameManager.HideDetail();
            Sound.PlaySE("pyoko");
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["Monitor"], () =>
        {
            gameManager.ShowDetail("MonitorR8");
        }, false);
        // The Saturn dial puzzle can only be opened from here until SaturnQuestClear is set.
        ClickEvent.SetOnClickEvent(roomGO["PanelTop"], () =>
        {
            if (UserData.GetFlag("SaturnQuestClear")) {
                return;
            }
            gameManager.ShowDetail("SaturnQuest");
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["StonePlate"], () =>
        {
            GetItemStonePlate2();
        }, false);
        
        ChangeImagesByFlag();
        yield return null;
    }

    /// <summary>
    /// Each flag only hides or swaps objects, so running this again after a state change is
    /// harmless and brings the view up to date.
    /// </summary>
    void ChangeImagesByFlag() {
        if (UserData.GetFlag("SaturnQuestClear")) {
            roomGO["Door"].SetActive(false);
        }
        if (UserData.GetFlag("GetItemStonePlate2")) {
            roomGO["StonePlate"].SetActive(false);
        }
        if (UserData.GetFlag("MemoQuestClear")) {
            roomGO["Monitor1"].SetActive(false);
            roomGO["Monitor2"].SetActive(true);
        }

    }

    /// <summary>
    /// Gives item 11 only once SaturnQuestClear is set. If the ItemMax flag is on, it calls
    /// IsItemMax instead, and the plate and its flag are left unchanged.
    /// </summary>
    void GetItemStonePlate2() {
        if (!UserData.GetFlag("SaturnQuestClear")) {
            return;
        }
        if (UserData.GetFlag("ItemMax")) {
            gameManager.IsItemMax();
        } else {
            gameManager.GetItem(11, true);
            UserData.SetFlag("GetItemStonePlate2",true);
            gameManager.ShowTapText("GetItemStonePlate2");
            ChangeImagesByFlag();
        }
    }
}
