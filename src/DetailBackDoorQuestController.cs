/*
 * Runs a four-knob slider puzzle. Each of Button1 to Button4 steps its knob through values 1 to 5,
 * saves the value in UserData and moves Knob1 to Knob4 to the matching height in barPosition.
 * OnActiveLayout collects the layout's objects by name, wires the buttons and restores the knobs
 * from the saved answers. Every click then runs AnswerCheck, which compares all slots with
 * correctAnswer and, through AnswerJudge, sets the BackDoorQuestClear flag on a full match. Slot 0
 * of each array is padding, so button numbers index the arrays directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class DetailBackDoorQuestController : LayoutController
{
    GameManager gameManager;

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Index 0 is padding; slots 1 to 4 hold knob values 1 to 5, which are used as barPosition
    /// indexes.
    /// </summary>
    int[] answer = {0,1,1,1,1};
    int[] correctAnswer = {0,3,5,2,4};

    /// <summary>
    /// Knob y positions by value: for example, value 3 puts a knob at y = -25. Clicks and resets
    /// keep values from 1 to 5, so index 0 is not picked by them.
    /// </summary>
    int[] barPosition = {0,110,50,-25,-100,-170};

    /// <summary>
    /// AnswerCheck sets this to false on a mismatch, and AnswerJudge sets it back to true, so each
    /// check starts from true.
    /// </summary>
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
        for (int i = 1; i <= 4; i++)
        {
            // The loop variable is copied so each handler keeps its own button number; without the
            // copy, every lambda would see the loop's final value, 5.
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Button"+i_Copy], () =>
            {
                OnClickButton(i_Copy);
            }, true);
        }

        SetImage();

        ChangeImagesByFlag();
        yield return null;
    }

    void ChangeImagesByFlag() {

    }

    void Reset() {
        answer =  new int[]{0,1,1,1,1};
        for (int i = 1; i <= answer.Length - 1; i++) {
            UserData.SetBackDoorQuestAnswer(i, 1);
            roomGO["Knob"+i].transform.localPosition = new Vector3(roomGO["Knob"+i].transform.localPosition.x,barPosition[answer[i]],roomGO["Knob"+i].transform.localPosition.z);
        }
        isEpual = true;
    }

    // 影響を受けて縦棒の位置を変える
    void SetImage() {
        for (int i = 1; i <= answer.Length - 1; i++) {
            // A saved 0 is replaced by 1, the lowest knob value, before it is used as a
            // barPosition index.
            if (UserData.GetBackDoorQuestAnswer(i) == 0) {
                UserData.SetBackDoorQuestAnswer(i, 1);
            }
            answer[i] = UserData.GetBackDoorQuestAnswer(i);
            roomGO["Knob"+i].transform.localPosition = new Vector3(roomGO["Knob"+i].transform.localPosition.x,barPosition[answer[i]],roomGO["Knob"+i].transform.localPosition.z);
        }
    }

    void OnClickButton(int buttonNumber) {
        if (UserData.GetFlag("BackDoorQuestClear")) {
            gameManager.HideDetail();
            return;
        }
        Sound.PlaySE("pyoko");
        // 数値の上限
        if (answer[buttonNumber] < 5) {
            answer[buttonNumber]++;
        } else {
            answer[buttonNumber] = 1;
        }

        UserData.SetBackDoorQuestAnswer(buttonNumber, answer[buttonNumber]);
        roomGO["Knob"+buttonNumber].transform.localPosition = new Vector3(roomGO["Knob"+buttonNumber].transform.localPosition.x,barPosition[answer[buttonNumber]],roomGO["Knob"+buttonNumber].transform.localPosition.z);

        AnswerCheck();
    }
    void AnswerCheck() {
        if (UserData.GetFlag("BackDoorQuestClear")) {
            return;
        }
        Sound.PlaySE("pyoko");
        // The loop starts at index 0, where both arrays hold 0, so only slots 1 to 4 decide the
        // result.
        for (int i = 0; i <= answer.Length - 1; i++) {
            if (!correctAnswer[i].Equals(answer[i])) {

                isEpual = false;
                break;
            }
        }
        AnswerJudge();
    }
    void AnswerJudge() {
        if (!isEpual) {
            isEpual = true;
        } else {
            UserData.SetFlag("BackDoorQuestClear", true);
            gameManager.ShowTapText("QuestClear");
        }


    }
}
