/*
 * Runs a four-dial rotation puzzle that only responds after item 10 is placed in the Hole. Each
 * click on Dial1 to Dial4 steps its value from 1 to 4, saves it in UserData and turns the dial to
 * the matching saturnRotate angle. ButtonOK compares all values with correctAnswer: a mismatch
 * shows QuestFailure and resets every dial to 1, and a match sets SaturnQuestClear. AnswerSet
 * seeds the saved values once and restores the dials on each activation. After the clear, ButtonOK
 * closes this view and opens ControlPanelR8.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class DetailSaturnQuestController : LayoutController
{
    GameManager gameManager;

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    int[] answer = {0,1,1,1,1};
    int[] correctAnswer = {0,4,1,2,3};
    /// <summary>
    /// Z angles by dial value: for example, value 4 turns a dial to -115 degrees. Index 0 only
    /// lines up with the padding slot.
    /// </summary>
    float[] saturnRotate = {0f, 20f, -25f, -70f, -115f};

    bool isEpual = true;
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
        ClickEvent.SetOnClickEvent(roomGO["Hole"], () =>
        {
           UseItemSaturn();
        }, false);
        for (int i = 1; i <= 4; i++)
        {
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Dial"+i_Copy], () =>
            {
                OnClickPanel(i_Copy);
            }, true);
        }
        ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
        {
            if (!UserData.GetFlag("SaturnQuestClear")) {
                AnswerCheck();
                return;
            }
            gameManager.HideDetail();
            gameManager.ShowDetail("ControlPanelR8");

        }, false);
        AnswerSet();
        
        ChangeImagesByFlag();
        yield return null;
    }

    /// <summary>
    /// Once the item has been used, Dial3 becomes visible in place of the Hole.
    /// </summary>
    void ChangeImagesByFlag() {
        if (UserData.GetFlag("UseItemSaturn")) {
            roomGO["Hole"].SetActive(false);
            roomGO["Dial3"].SetActive(true);
        }
    }

    void UseItemSaturn() {
        // Only item 10 is accepted; any other selection shows a hint and leaves the flags
        // unchanged.
        if (UserData.selectedItem != 10) {
            gameManager.ShowTapText("UseItemSaturnBefore");
            return;

        } else {
            gameManager.UseItem(false);
            UserData.SetFlag("UseItemSaturn", true);
            Sound.PlaySE("action");
            ChangeImagesByFlag();

        }
    }

    void AnswerSet() {
        // The AnswerSet flag limits seeding to one time, so later activations keep the player's
        // saved dial values instead of overwriting them with 1.
        if (!UserData.GetFlag("AnswerSet")) {
            for (int i = 1; i <= 4; i++) {
            UserData.SetSaturnQuestAnswer(i, answer[i]);
            }
            UserData.SetFlag("AnswerSet", true);
            
        }
        for (int i = 1; i <= answer.Length - 1; i++) {
            answer[i] = UserData.GetSaturnQuestAnswer(i);
            roomGO["Dial"+i].transform.eulerAngles = new Vector3 (0, 0, saturnRotate[answer[i]]);
        }
    }

    void Reset() {
        answer = new int[]{0,1,1,1,1};
        for (int i = 1; i <= answer.Length - 1; i++) {
            UserData.SetSaturnQuestAnswer(i, answer[i]);
            roomGO["Dial"+i].transform.eulerAngles = new Vector3(0, 0, saturnRotate[answer[i]]);
        }
        isEpual = true;
    }
    void OnClickPanel(int dialNumber) {
        // Dials ignore clicks until the item is used and after the puzzle is cleared.
        if (!UserData.GetFlag("UseItemSaturn")) {
            return;
        }
        if (UserData.GetFlag("SaturnQuestClear")) {
            return;
        }
        // The wrap is decided from the saved value while the local slot is incremented; both are
        // written together, so they agree. For example, 2 becomes 3, and 4 wraps to 1.
        if (UserData.GetSaturnQuestAnswer(dialNumber) < 4) {
            answer[dialNumber]++;
            UserData.SetSaturnQuestAnswer(dialNumber, answer[dialNumber]);
        } else {

            answer[dialNumber] = 1;
            UserData.SetSaturnQuestAnswer(dialNumber, answer[dialNumber]);
        }
        Sound.PlaySE("pyoko");

        roomGO["Dial"+dialNumber].transform.eulerAngles = new Vector3(0, 0, saturnRotate[answer[dialNumber]]);
    }

    void AnswerCheck() {
        if (!UserData.GetFlag("UseItemSaturn")) {
            return;
        }
        if (UserData.GetFlag("SaturnQuestClear")) {
            return;
        }
        Sound.PlaySE("pyoko");

        for (int i = 0; i <= answer.Length - 1; i++) {
            if (!correctAnswer[i].Equals(answer[i])) {
                isEpual = false;
                break;
            }
        }
        // On failure, Reset restores isEpual to true; on success it stays true and the clear flag
        // blocks any further checks.
        if (!isEpual) {
            gameManager.ShowTapText("QuestFailure");
            Reset();
        } else {
            UserData.SetFlag("SaturnQuestClear", true);
            gameManager.ShowTapText("QuestClear");
        }
    }
}
