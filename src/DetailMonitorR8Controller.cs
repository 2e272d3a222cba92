/*
 * Runs a four-digit code entry on a monitor. Panel1 to Panel4 each cycle a digit from 0 to 9,
 * which is saved through UserData and drawn with the sprite named DetailMonitorR8_Number plus the
 * digit. ButtonOK runs AnswerCheck against correctAnswer. A mismatch shows QuestFailure and Reset
 * zeroes every digit, while a match sets MemoQuestClear, removes item 21 and swaps the quest
 * screen for the after screen one second later. Once the puzzle is cleared, panels ignore clicks
 * and ButtonOK just closes the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class DetailMonitorR8Controller : LayoutController
{
    GameManager gameManager;

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    int[] answer = new int[5];
    /// <summary>
    /// Slot 0 pads the array so panel numbers index it directly; answer[0] stays 0 and so always
    /// matches this 0.
    /// </summary>
    int[] correctAnswer = {0,9,4,1,3};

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
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel"+i_Copy], () =>
            {
                OnClickPanel(i_Copy);
            }, true);
        }
        ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
        {
            if (!UserData.GetFlag("MemoQuestClear")) {
                AnswerCheck();
                return;
            }
            gameManager.HideDetail();
        }, false);

        SetImage();

        ChangeImagesByFlag();
        yield return null;
    }

    void ChangeImagesByFlag() {
        if (UserData.GetFlag("MemoQuestClear")) {
            roomGO["QuestScreen"].SetActive(false);
            roomGO["AfterScreen"].SetActive(true);
        }
    }

    /// <summary>
    /// Clears both the saved and the shown digits and restores isEpual, which a failed check left
    /// false; without that restore, every later check would fail.
    /// </summary>
    void Reset() {
        answer = new int[5];
        for (int i = 1; i <= answer.Length - 1; i++) {
            UserData.SetMemoQuestAnswer(i, 0);
            // With every digit back at 0, each panel shows the DetailMonitorR8_Number0 sprite.
            roomGO["Panel"+i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailMonitorR8_Number"+answer[i]);
        }
        isEpual = true;
    }

    void SetImage() {
        for (int i = 1; i <= answer.Length - 1; i++) {
            if (UserData.GetMemoQuestAnswer(i) == 0) {
                UserData.SetMemoQuestAnswer(i, 0);
            }
            answer[i] = UserData.GetMemoQuestAnswer(i);
            roomGO["Panel"+i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailMonitorR8_Number"+answer[i]);
        }
    }

    void OnClickPanel(int panelNumber) {
        if (UserData.GetFlag("MemoQuestClear")) {
            return;
        }
        Sound.PlaySE("pyoko");

        // Digits wrap: 3 becomes 4, and 9 goes back to 0.
        if (answer[panelNumber] < 9) {
            answer[panelNumber]++;
        } else {
            answer[panelNumber] = 0;
        }
        UserData.SetMemoQuestAnswer(panelNumber, answer[panelNumber]);
        roomGO["Panel"+panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailMonitorR8_Number"+answer[panelNumber]);
    }
    void AnswerCheck() {
        if (UserData.GetFlag("MemoQuestClear")) {
            return;
        }
        Sound.PlaySE("pyoko");

        for (int i = 0; i <= answer.Length - 1; i++) {
            // The first mismatch decides the result, so the loop stops there.
            if (!correctAnswer[i].Equals(answer[i])) {

                isEpual = false;
                break;
            }
        }
        AnswerJudge();
    }
    void AnswerJudge() {
        if (!isEpual) {
            gameManager.ShowTapText("QuestFailure");
            Reset();
        } else {
            UserData.SetFlag("MemoQuestClear", true);
            gameManager.ShowTapText("QuestClear");
            gameManager.LostItem(21);
            // Invoke calls the method by name after 1 second, so the screen swap comes a second
            // after the clear text is requested.
            Invoke("ChangeImagesByFlag", 1);
        }


    }
}
