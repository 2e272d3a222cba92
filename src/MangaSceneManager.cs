/*
 * Plays the opening or ending manga as a strip of panels that slides left by one panel width per
 * Next press. On activation, the GameClear flag picks which strip is shown. clickCount starts at 0
 * and is the shared position that Next and Return step; both compute the target x from it.
 * Pressing Next on the last panel changes scene: GameScene after the opening, ClearScene after the
 * ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using com.norriria.fenlera;

public class MangaSceneManager : LayoutController
{
    public string status;
    private Transform moveTF;
    private int clickCount;
    /// <summary>
    /// Panel width step: clickCount 2 gives a target of x = -2000.
    /// </summary>
    private  float moveDistance = -1000f;
    public  Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Largest clickCount before Next leaves the scene. The opening has panels 0 to 5 (six in all),
    /// and the ending has panels 0 to 4.
    /// </summary>
    private int openingMax = 5;
    private int endingMax = 4;
    public GameObject popup;
    private float movePosition;

    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(GameObject.Find("CanvasManga"));
        GO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        Sound.StopAllSound();
        Sound.PlayBGM("manga", 1f);

        ClickEvent.SetOnClickEvent(GO["ButtonNext"], () => OnClickButtonNext(), true, 0);
        ClickEvent.SetOnClickEvent(GO["ButtonReturn"], () => OnClickButtonReturn(), true, 0);

        if (UserData.GetFlag("GameClear"))
        {
            status = "Ending";
        }
        else
        {
            status = "Opening";
        }

        if(status == "Opening")
        {
            GO["Opening"].SetActive(true);
            GO["Ending"].SetActive(false);
            moveTF = GO["Opening"].transform;
        }
        else if(status == "Ending")
        {
            GO["Opening"].SetActive(false);
            GO["Ending"].SetActive(true);
            moveTF = GO["Ending"].transform;
        }

        // Resets the strip and the counter so that re-entering the scene starts at the first
        // panel.
        moveTF.localPosition = new Vector3(0,0,0);

        clickCount = 0;

        GameAdManager.Instance.RemoveBanner();



        yield return null;
    }

    public void OnClickButtonNext()
    {
        // click count は 0 から始まる
		Sound.PlaySE("pyoko", 1f);
        if(status == "Opening")
        {
            if(clickCount >= openingMax)
            {
                ChangeScene("GameScene");
                return;
            }
        }
        else if(status == "Ending")
        {
            if(clickCount >= endingMax)
            {
                ChangeScene("ClearScene");
                return;
            }
        }

        clickCount ++;

        movePosition = moveDistance * clickCount;

        // Tweens over 0.5 s from the current position toward an absolute target, so where the
        // strip ends up depends only on clickCount.
        moveTF.DOLocalMove(new Vector3(movePosition,0,0),0.5f);

        SetButtonReturn();
    }

    public void OnClickButtonReturn()
    {

		Sound.PlaySE("pyoko", 1f);
        // Already on the first panel, so there is nothing to move back to; the sound still plays.
        if(clickCount == 0)
        {
            return;
        }

        clickCount --;

        movePosition = moveDistance * clickCount;

        moveTF.DOLocalMove(new Vector3(movePosition,0,0),0.5f);

        SetButtonReturn();
    }

    void SetButtonReturn()
    {
        // Hides Return on the first panel and shows it on every other panel. A status other than
        // Opening or Ending leaves it unchanged.
        if(status == "Opening")
        {
            if(clickCount == 0)
            {
                GO["ButtonReturn"].SetActive(false);
            }
            else
            {
                GO["ButtonReturn"].SetActive(true);
            }
        }
        else if(status == "Ending")
        {
            if(clickCount == 0)
            {
                GO["ButtonReturn"].SetActive(false);
            }
            else
            {
                GO["ButtonReturn"].SetActive(true);
            }
        }
    }


    public void OpenPopupSynopsis()
    {
        GameObject popup = Instantiate(Resources.Load("Prefabs/Popup/Popup_Synopsis")) as GameObject;
        popup.transform.SetParent(this.popup.transform, false);
    }

}
