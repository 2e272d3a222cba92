/*
 * Runs the control panel close-up. Using the battery from the inventory wakes four buttons, each
 * of which cycles through five sprite states, and OK compares them with a fixed code. A correct
 * answer starts a timed chain, QuestClearChange then PlateOpen then PlateOpenEnd, and the power
 * switch works only once that chain ends. Progress is kept in UserData flags and per-button
 * answers, so SetImage and ChangeImagesByFlag can rebuild the scene when the panel is reopened.
 * The chain steps call each other by method name through Invoke, so renaming any of them breaks
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class DetailControlPanelR1Controller : LayoutController
{
    private GameManager gameManager;
    /// <summary>
    /// Slot 0 is never changed by the buttons and stays 0, which matches correctAnswer[0], so only
    /// slots 1 to 4 decide the result; each of those holds a state from 1 to 5 that picks the
    /// button's sprite.
    /// </summary>
    private int[] answer = { 0, 1, 1, 1, 1 };
    /// <summary>
    /// Target states: button 1 at 3, button 2 at 1, button 3 at 5, button 4 at 4.
    /// </summary>
    private int[] correctAnswer = { 0, 3, 1, 5, 4 };
    /// <summary>
    /// Result of the last AnswerCheck, read by AnswerJudge.
    /// </summary>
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
            // Closing is blocked while the clear animation runs, because QuestClearChange sets
            // isAnimation and PlateOpenEnd clears it.
            if (UserData.isAnimation) return;
            gameManager.HideDetail();
            Sound.PlaySE("pyoko");
        });

        ClickEvent.SetOnClickEvent(roomGO["Battery1"], () => UseItemBattery());
        ClickEvent.SetOnClickEvent(roomGO["PowerSwitchOFF"], () => ButtonPush());

        for (int i = 1; i <= 4; i++)
        {
            int i_Copy = i;
            // i_Copy gives each lambda its own button number; capturing i directly would make
            // every handler see the loop's final value of 5.
            ClickEvent.SetOnClickEvent(roomGO["Button" + i], () => OnClickButton(i_Copy), true);
        }

        ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
        {
            if (UserData.GetFlag("FloorColorQuestClear")) return;
            AnswerCheck();
        });

        // SetImage runs first to load the saved button states, then ChangeImagesByFlag reapplies
        // the battery, button and plate stages on top of them.
        SetImage();
        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("UseItemBattery"))
        {
            roomGO["Battery1"].SetActive(false);
            roomGO["Battery2"].SetActive(true);
        }

        if (UserData.GetFlag("ButtonChange"))
        {
            roomGO["ButtonBefore"].SetActive(false);
        }

        if (UserData.GetFlag("QuestClearChange"))
        {
            // Sets the end values of the PlateOpen tween and the fades directly, so a reopened
            // panel shows the solved state without animating.
            roomGO["PowerSwitchPlate"].transform.localScale = new Vector3(120, 1, 1);
            roomGO["BaseMark2"].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            roomGO["ButtonAfter"].SetActive(true);
            for (int i = 1; i <= 4; i++)
            {
                roomGO["ButtonAfter" + i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
        }

        if (UserData.GetFlag("ButtonPush"))
        {
            roomGO["PowerSwitchOFF"].SetActive(false);
            roomGO["PowerSwitchON"].SetActive(true);
        }
    }

    private void UseItemBattery()
    {
        // Only item 1, the item the plastic bag gives, is accepted; any other selection is
        // ignored.
        if (UserData.selectedItem != 1) return;

        gameManager.UseItem(false);
        UserData.SetFlag("UseItemBattery", true);
        Sound.PlaySE("action");
        ChangeImagesByFlag();
        ButtonChange();
    }

    private void ButtonChange()
    {
        UserData.SetFlag("ButtonChange", true);

        roomGO["ButtonBefore1"].GetComponent<SpriteRenderer>().DOFade(0, 1f);
        roomGO["ButtonBefore2"].GetComponent<SpriteRenderer>().DOFade(0, 1f);
        roomGO["ButtonBefore3"].GetComponent<SpriteRenderer>().DOFade(0, 1f);
        roomGO["ButtonBefore4"].GetComponent<SpriteRenderer>().DOFade(0, 1f);

        // Hides the ButtonBefore group after the 1s fades have finished.
        Invoke("ChangeImagesByFlag", 1.2f);
    }

    private void QuestClearChange()
    {
        // Set before the tweens start so the close button stays locked until PlateOpenEnd clears
        // it.
        UserData.isAnimation = true;
        UserData.SetFlag("QuestClearChange", true);

        roomGO["ButtonAfter"].SetActive(true);
        for (int i = 1; i <= 4; i++)
        {
            roomGO["ButtonAfter" + i].GetComponent<SpriteRenderer>().DOFade(1, 1f);
        }
        roomGO["BaseMark2"].GetComponent<SpriteRenderer>().DOFade(1, 1f);

        // Timing: the fades run from 0s to 1s, the plate scales from 1s to 2s, and PlateOpenEnd
        // fires at 2.2s.
        Invoke("PlateOpen", 1f);
    }

    private void PlateOpen()
    {
        roomGO["PowerSwitchPlate"].transform.DOScale(new Vector3(120, 1, 1), 1f);
        Invoke("PlateOpenEnd", 1.2f);
    }

    private void PlateOpenEnd()
    {
        UserData.SetFlag("PlateOpenEnd", true);
        UserData.isAnimation = false;
        ChangeImagesByFlag();
    }

    private void ButtonPush()
    {
        // The switch responds only after the plate animation has finished, not as soon as the
        // quest is cleared.
        if (!UserData.GetFlag("PlateOpenEnd")) return;

        UserData.SetFlag("ButtonPush", true);
        Sound.PlaySE("startup");
        ChangeImagesByFlag();
    }

    private void Reset()
    {
        answer = new int[] { 0, 1, 1, 1, 1 };

        for (int i = 1; i <= answer.Length - 1; i++)
        {
            // Stores 1 for each button, so a reopened panel also starts from the reset state.
            UserData.SetFloorColorQuestAnswer(i, 1);

            roomGO["Button" + i].GetComponent<SpriteRenderer>().sprite =
                GameManager.atlasSprite1.GetSprite("DetailControlPanelR1_Button" + i + "_" + answer[i]);
        }

        isEpual = true;
    }

    private void SetImage()
    {
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            // A stored 0 means no value yet; it is raised to 1 because sprites exist only for
            // states 1 to 5.
            if (UserData.GetFloorColorQuestAnswer(i) == 0)
            {
                UserData.SetFloorColorQuestAnswer(i, 1);
            }

            answer[i] = UserData.GetFloorColorQuestAnswer(i);

            roomGO["Button" + i].GetComponent<SpriteRenderer>().sprite =
                GameManager.atlasSprite1.GetSprite("DetailControlPanelR1_Button" + i + "_" + answer[i]);
        }
    }

    private void OnClickButton(int buttonNumber)
    {
        if (UserData.GetFlag("FloorColorQuestClear")) return;
        if (!UserData.GetFlag("ButtonChange")) return;

        Sound.PlaySE("pyoko");
        // Cycles 1, 2, 3, 4, 5 and back to 1; for example, button 1 starting at 1 needs two clicks
        // to reach its target of 3.
        if (answer[buttonNumber] < 5)
        {
            answer[buttonNumber]++;
        }
        else
        {
            answer[buttonNumber] = 1;
        }

        // Saved on every click so SetImage can restore partial progress.
        UserData.SetFloorColorQuestAnswer(buttonNumber, answer[buttonNumber]);

        roomGO["Button" + buttonNumber].GetComponent<SpriteRenderer>().sprite =
            GameManager.atlasSprite1.GetSprite("DetailControlPanelR1_Button" + buttonNumber + "_" + answer[buttonNumber]);
    }

    private void AnswerCheck()
    {
        if (UserData.GetFlag("FloorColorQuestClear")) return;

        Sound.PlaySE("pyoko");

        isEpual = true;
        // Stops at the first mismatch.
        for (int i = 0; i <= answer.Length - 1; i++)
        {
            if (!correctAnswer[i].Equals(answer[i]))
            {
                isEpual = false;
                break;
            }
        }

        // Without the battery the comparison still runs, but no verdict is shown and the buttons
        // are not reset.
        if (UserData.GetFlag("UseItemBattery"))
        {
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
            // The flag is set first, so later OK and button clicks are ignored during and after
            // the animation.
            UserData.SetFlag("FloorColorQuestClear", true);
            gameManager.ShowTapText("QuestClear");
            QuestClearChange();
        }
    }

    /// <summary>
    /// Static, so it is shared by every instance of this class; OnActiveLayout reassigns it on each
    /// activation.
    /// </summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
