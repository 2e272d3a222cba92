/*
 * Runs a five-panel code puzzle. Panel1 to Panel5 each cycle through the values 1 to 9 when
 * clicked. OnClickPanel saves every change through UserData.SetExperimentQuestAnswer, so SetImage
 * can restore the panels on the next activation. ButtonOK calls AnswerCheck, which compares answer
 * with correctAnswer and passes the result to AnswerJudge through the isEpual field. A wrong
 * answer resets every panel to 1. A right answer sets "ExperimentQuestClear", after which panel
 * clicks are ignored and ButtonOK moves the player to room 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DetailExperimentQuestController : LayoutController
{
    //　ゲームオブジェクトの子供たちを格納
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    //　指定したゲームオブジェクトを保管
    GameManager gameManager;

    /// <summary>
    /// Index 0 is never shown or changed. It stays 0 to match correctAnswer[0], so only indexes 1
    /// to 5 decide the result.
    /// </summary>
    private int[] answer = { 0, 1, 1, 1, 1, 1 };
    private int[] correctAnswer = { 0, 8, 6, 2, 5, 7 };
    /// <summary>
    /// Set to false by a failed check and set back to true only in Reset.
    /// </summary>
    private bool isEpual = true;

    //　同レイアウトがアタッチされているゲームオブジェクトがアクティブになった時に呼ばれる
    //　命名規則に注意：基本動作をさせるにはAwake,Startを使用せず、OnActiveLayoutを使用する
    public override IEnumerator OnActiveLayout()
    {
        //　ゲームオブジェクトの子供たちを格納
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        //　確認用
        gameManager.SetArrow(""); //インスペクターでアタッチしている矢印画像を元に戻す

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
        {
            gameManager.HideDetail();
            Sound.PlaySE("pyoko");
        });

        for (int i = 1; i <= 5; i++)
        {
            // A for loop shares one variable i across all iterations, so each closure needs its
            // own copy. If i were captured directly, every panel handler would read 6 once the
            // loop ends.
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () =>
            {
                OnClickPanel(i_Copy);
            }
            ,true);
        }

        ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
        {
            // Before the clear, OK checks the answer. After the clear, a second press leaves the
            // puzzle.
            if (!UserData.GetFlag("ExperimentQuestClear"))
            {
                AnswerCheck();
            }
            else
            {
                gameManager.HideDetail();
                UserData.nowRoomNumber = 2;
                gameManager.ChangeRoom(UserData.nowRoomNumber);
            }
        });

        SetImage();
        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
    }

    private void Reset()
    {
        answer = new int[] { 0, 1, 1, 1, 1, 1 };
        // Writes 1 to the saved answer for each of indexes 1 to 5, so the stored values match the
        // panels after a failed attempt.
        for (int i = 1; i <= answer.Length - 1; i++) 
        {
            UserData.SetExperimentQuestAnswer(i, 1);
            roomGO["Panel"+i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite0.GetSprite("KanaPanel" + answer[i]);
        }

        isEpual = true;
    }

    private void SetImage()
    {
        for (int i = 1; i <= answer.Length-1; i++) 
        {
            // A stored 0 counts as unset and is replaced by 1. This keeps sprite names between
            // KanaPanel1 and KanaPanel9.
            if (UserData.GetExperimentQuestAnswer(i) == 0)
            {
                UserData.SetExperimentQuestAnswer(i, 1);
            }
            answer[i] = UserData.GetExperimentQuestAnswer(i);
            roomGO["Panel"+i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite0.GetSprite("KanaPanel" + answer[i]);
        }
    }

    private void OnClickPanel(int panelNumber)
    {
        if (UserData.GetFlag("ExperimentQuestClear")) { return; }
        Sound.PlaySE("pyoko");
        // Values wrap after 9. A panel at 9 goes back to 1, so getting from the starting 1 to 8
        // takes seven clicks.
        if (answer[panelNumber] < 9)
        {
            answer[panelNumber]++;
        }
        else
        {
            answer[panelNumber] = 1;
        }
        UserData.SetExperimentQuestAnswer(panelNumber,answer[panelNumber]);//変更をuserdataに書き込む
        roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite0.GetSprite("KanaPanel" + answer[panelNumber]);
    }

    private void AnswerCheck()
    {
        if (UserData.GetFlag("ExperimentQuestClear")) { return; }
        Sound.PlaySE("pyoko");
        // Stops at the first mismatch. For example, answer {0, 8, 6, 2, 5, 6} fails at index 5 and
        // sets isEpual to false.
        for (int i = 0; i <= answer.Length - 1; i++) 
        {
            if (!correctAnswer[i].Equals(answer[i]))
            {
                isEpual = false;
                break;
            }
        }

        AnswerJudge();
    }

    private void AnswerJudge()
    {
        if (!isEpual)
        {
            gameManager.ShowTapText("QuestFailure"); //ほかのシュチュエーションでも使えるように、テキスト表示専用関数では直接書かずここで指定する。
            // Reset also restores isEpual to true, so the next attempt is checked from scratch.
            Reset();
        }
        else
        {
            UserData.SetFlag("ExperimentQuestClear", true); //フラグを立てる
            gameManager.ShowTapText("QuestClear"); 
        }
    }
}
