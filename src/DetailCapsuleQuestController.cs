/*
 * Runs a four-panel dial puzzle as a detail view. Each tap on a panel steps its digit from 1 to 9
 * and wraps back to 1, saving it through UserData and swapping the KanaPanel sprite. Nothing is
 * judged until ButtonOK is pressed, which calls AnswerCheck and then AnswerJudge. A wrong
 * combination shows QuestFailure and Reset puts every panel back to 1, while the right one sets
 * CapsuleQuestClear. SetImage runs after the wiring so answer holds the saved digits before any
 * tap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class DetailCapsuleQuestController : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;
    /// <summary>
    /// Index 0 is a fixed 0 in both arrays, so the full-array comparison always passes it; indices
    /// 1 to 4 are Panel1 to Panel4.
    /// </summary>
    private int[] answer = { 0, 1, 1, 1, 1 };
    /// <summary>
    /// The solved combination reads 4, 2, 5, 7 across Panel1 to Panel4.
    /// </summary>
    private int[] correctAnswer = { 0, 4, 2, 5, 7 };
    private bool isEpual = true;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;

        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow("");

        ClickEvent.SetOnClickEvent
        (
            roomGO["ButtonBatsu"],
            () =>
            {
                gameManager.HideDetail();
                Sound.PlaySE("pyoko");
            }
        );

        for (int i = 1; i <= 4; i++)
        {
            // A per-iteration copy is needed because capturing i would hand every handler 5, which
            // is past the end of answer.
            int i_Copy = i;
            ClickEvent.SetOnClickEvent
            (
                roomGO["Panel" + i_Copy],
                () =>
                {
                    OnClickPanel(i_Copy);
                },
                true
            );
        }

        ClickEvent.SetOnClickEvent
        (
            roomGO["ButtonOK"],
            () =>
            {
                if (!UserData.GetFlag("CapsuleQuestClear"))
                {
                    AnswerCheck();
                }
                else
                {
                    gameManager.HideDetail();
                }
            }
        );

        SetImage();
        ChangeImagesByFlag();
        yield return null;
    }
    private void ChangeImagesByFlag()
    {

    }
    private void Reset()
    {
        // Replacing the array and writing 1 back to UserData keeps the saved and shown digits in
        // step after a failed attempt.
        answer = new int[5] { 0, 1, 1, 1, 1 };
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            UserData.SetCapsuleQuestAnswer(i, 1);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite0.GetSprite("KanaPanel" + answer[i]);
        }
        isEpual = true;
    }
    private void SetImage()
    {
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            // A stored 0 is taken as never set and becomes 1, so a fresh game starts on
            // KanaPanel1.
            if (UserData.GetCapsuleQuestAnswer(i) == 0)
            {
                UserData.SetCapsuleQuestAnswer(i, 1);
            }
            answer[i] = UserData.GetCapsuleQuestAnswer(i);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite0.GetSprite("KanaPanel" + answer[i]);
        }
    }
    
    private void OnClickPanel(int panelNumber)
    {
        if (UserData.GetFlag("CapsuleQuestClear"))
        {

        }
        else
        {
            Sound.PlaySE("pyoko");
            // Example: 8 becomes 9, and 9 wraps to 1.
            if (answer[panelNumber] < 9)
            {
                answer[panelNumber]++;
            }
            else
            {
                answer[panelNumber] = 1;
            }
            UserData.SetCapsuleQuestAnswer(panelNumber, answer[panelNumber]);
            roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite0.GetSprite("KanaPanel" + answer[panelNumber]);
        }
    }

    private void AnswerCheck()
    {
        if (UserData.GetFlag("CapsuleQuestClear"))
        {

        }
        else
        {
            Sound.PlaySE("pyoko");
            for (int i = 0; i <= answer.Length - 1; i++)
            {
                if (!correctAnswer[i].Equals(answer[i]))
                {
                    // isEpual stays false until Reset, which AnswerJudge calls on failure, sets it
                    // back to true.
                    isEpual = false;
                    break;
                }
            }
            AnswerJudge();
        }
    }
    private void AnswerJudge()
    {
        if (!isEpual)
        {
            gameManager.ShowTapText("QuestFailure");
            Reset();
        }
        else
        {
            // クリア
            UserData.SetFlag("CapsuleQuestClear", true);
            gameManager.ShowTapText("QuestClear");
        }
    }
}
