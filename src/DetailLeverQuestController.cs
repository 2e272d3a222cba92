/*
 * Runs the lever close-up, where pressing two levers in a five-press order clears the black light
 * quest and takes item 12 out of play in exchange for a key. OnClickLever records each press in
 * order, and AnswerCheck compares the whole sequence once the fifth press arrives, resetting on
 * failure. Tapping Key1 fades it away and tapping Key2 gives item 12; both are stored as UserData
 * flags that ChangeImagesByFlag reapplies on reopening.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class DetailLeverQuestController : LayoutController
{
    private GameManager gameManager;
    /// <summary>
    /// Index 0 is never written and stays 0, which matches correctAnswer[0]; slots 1 to 5 hold the
    /// lever pressed on each turn.
    /// </summary>
    private int[] answer = new int[6];
    /// <summary>
    /// The required order is lever 2, 1, 1, 2, 1.
    /// </summary>
    private int[] correctAnswer = { 0, 2, 1, 1, 2, 1 };
    /// <summary>
    /// Presses in the current attempt; it is also the slot that the next press fills.
    /// </summary>
    private int pushCount = 0;

    private bool isEpual = true;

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
        });

        ClickEvent.SetOnClickEvent(roomGO["Key1"], () => KeyChangeAnimation());
        ClickEvent.SetOnClickEvent(roomGO["Key2"], () => GetItemFloorDoorKey());

        for (int i = 1; i <= 2; i++)
        {
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Lever" + i], () => OnClickLever(i_Copy), true);
        }

        // Lever progress is not saved, so every opening starts a fresh attempt.
        Reset();
        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("KeyChangeAnimation"))
        {
            roomGO["Key1"].SetActive(false);
        }

        if (UserData.GetFlag("GetItemFloorDoorKey"))
        {
            roomGO["Key2"].SetActive(false);
        }
    }

    private void KeyChangeAnimation()
    {
        UserData.SetFlag("KeyChangeAnimation", true);
        Sound.PlaySE("holy");
        // Fades over 1.5s, then deactivates at 2s; the flag is set first so a reopened view hides
        // Key1 at once.
        DOTween.Sequence().Append(roomGO["Key1"].GetComponent<SpriteRenderer>().DOFade(0, 1.5f))
        .InsertCallback(2, () => roomGO["Key1"].SetActive(false)).Play();
    }

    private void GetItemFloorDoorKey()
    {
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            gameManager.GetItem(12, true);
            UserData.SetFlag("GetItemFloorDoorKey", true);
            gameManager.ShowTapText("GetItemFloorDoorKey");
            ChangeImagesByFlag();
        }
    }

    private void Reset()
    {
        for (int i = 1; i <= 5; i++)
        {
            answer[i] = 0;
        }

        pushCount = 0;
        isEpual = true;
    }

    private void OnClickLever(int leverNumber)
    {
        // Levers stop responding once the quest is cleared.
        if (UserData.GetFlag("BlackLightQuestClear")) return;

        pushCount++;
        Sound.PlaySE("pyoko");
        // Example: presses 2, 1, 1, 2, 1 fill answer[1] to answer[5] with exactly correctAnswer's
        // values, and any other five presses fail and Reset clears them.
        answer[pushCount] = leverNumber;

        if (pushCount == 5)
        {
            AnswerCheck();
        }
    }

    private void AnswerCheck()
    {
        isEpual = true;

        for (int i = 0; i <= answer.Length - 1; i++)
        {
            if (!correctAnswer[i].Equals(answer[i]))
            {
                isEpual = false;
                break;
            }
        }

        if (!isEpual)
        {
            gameManager.ShowTapText("QuestFailure");
            Reset();
        }
        else
        {
            gameManager.ShowTapText("QuestClear");
            UserData.SetFlag("BlackLightQuestClear", true);
            // Removes item 17, the item that the mark wall accepts.
            gameManager.LostItem(17);
            ChangeImagesByFlag();
        }
    }

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
