/*
 * Runs a nine-button toggle puzzle shown as a detail view. Each button flips between red (false)
 * and green (true), its state is saved through UserData, and every press compares the whole answer
 * array with a fixed pattern. OnActiveLayout wires the handlers and then SetImage loads the saved
 * states into answer, so taps depend on answer being filled first. Once the pattern matches,
 * BedQuestClear is set, and from then on a button press switches to the Safe detail instead of
 * toggling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class DetailBedQuestController : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;
    /// <summary>
    /// Index 0 is never a button and stays false, matching correctAnswer[0]; slots 1 to 9 mirror
    /// Button1 to Button9.
    /// </summary>
    private bool[] answer = new bool[10];
    /// <summary>
    /// Clear needs exactly buttons 1, 3, 5, 8 and 9 green and the other five red.
    /// </summary>
    private bool[] correctAnswer = { false, true, false, true, false, true, false, false, true, true  };
    private bool isEpual = true ;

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
                gameManager.ShowDetail("Safe");
                Sound.PlaySE("pyoko");
            }
        );

        for (int i = 1; i <= 9; i++)
        {
            // Each lambda captures its own copy; capturing i would give every handler the final
            // value 10, which indexes past the end of answer.
            int i_Copy = i;
            ClickEvent.SetOnClickEvent
            (
                roomGO["Button" + i_Copy],
                () => 
                {
                    OnClickButton(i_Copy);
                },
                true
            );
        }

        SetImage();
        ChangeImagesByFlag();
        yield return null;
    }
    private void ChangeImagesByFlag()
    {

    }
    private void SetImage()
    {
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            answer[i] = UserData.GetBedQuestAnswer(i);
            if (!answer[i])
            {
                roomGO["Button" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite1.GetSprite("DetailBedQuest_ButtonRed");
            }
            else
            {
                roomGO["Button" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite1.GetSprite("DetailBedQuest_ButtonGreen");
            }
        }
        isEpual = true;
    }

    private void OnClickButton(int buttonNumber)
    {
        if (UserData.GetFlag("BedQuestClear"))
        {
            gameManager.HideDetail();
            gameManager.ShowDetail("Safe");
        }
        else
        {
            Sound.PlaySE("pyoko");
            if (!answer[buttonNumber])
            {
                answer[buttonNumber] = true;
                roomGO["Button" + buttonNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite1.GetSprite("DetailBedQuest_ButtonGreen");
            }
            else
            {
                answer[buttonNumber] = false;
                roomGO["Button" + buttonNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite1.GetSprite("DetailBedQuest_ButtonRed");
            }
            // Saved on every toggle so that SetImage restores the same colours when the view
            // reopens.
            UserData.SetBedQuestAnswer(buttonNumber, answer[buttonNumber]);

            AnswerCheck();
        }
    }

    private void AnswerCheck()
    {
        for (int i = 0; i <= answer.Length - 1; i++)
        {
            if (!correctAnswer[i].Equals(answer[i]))
            {
                isEpual = false;
                break;
            }
        }
        // A mismatch only resets the flag, so the next press starts checking from true again.
        if (!isEpual)
        {
            isEpual = true;
        }
        else
        {
            // クリア
            UserData.SetFlag("BedQuestClear", true);
            gameManager.ShowTapText("BedQuestClear");
            ChangeImagesByFlag();
        }
    }
}
