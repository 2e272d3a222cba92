/*
 * Drives the hint screen. The story flags pick a stage number from 1 to 20, and that number
 * selects the text from HintSetting and keys the flags that record whether the second hint and the
 * answer are unlocked. The first hint is always shown. While the second hint or the answer is
 * locked, its button opens a movie popup and records which button asked in buttonName. Update then
 * waits for GameAdManager.watchVideo, sets the matching unlock flag, fills the text and refreshes
 * the menu icons. Each text view shows the ad banner and sends an analytics event carrying the
 * stage number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Analytics;
using com.norriria.fenlera;

public class HintManager : LayoutController
{
    private  AtlasSprite atlasSprite;
    private HintSettingBase hintData;
    private HintSetting hintSetting;
    private string buttonName;
    public GameObject popup;
    /// <summary>
    /// Scene objects keyed by name, filled in OnActiveLayout. The Show and Set methods index it, so
    /// they must not run before activation.
    /// </summary>
    private Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
    private int hintCount = 18;

    /// <summary>
    /// Checks the stages in order and returns the first one whose start flag is set and end flag is
    /// not. For example, with ButtonPush set and UseItemAntenna unset, the result is 2. Stage 15
    /// lasts until both the panel flag and the memo flag are set, and stage 16 needs both of them.
    /// When no branch matches, including after GameClear, the result is 20.
    /// </summary>
    private int showHintNumber()
    {
        int hintNumber;
        
        if (!UserData.GetFlag("ButtonPush"))
        {
            //１日目：初期スタート
            hintNumber = 1;
        }
        else if (UserData.GetFlag("ButtonPush") && (!UserData.GetFlag("UseItemAntenna")))
        {
            //２日目：レバーを引く
            hintNumber = 2;
        }
        else if (UserData.GetFlag("UseItemAntenna") && (!UserData.GetFlag("ExperimentQuestClear")))
        {
            //３日目：Antenna獲得、映像観察
            hintNumber = 3;
        }
        else if (UserData.GetFlag("ExperimentQuestClear") && (!UserData.GetFlag("GetItemShowcaseKey")))
        {
            //４日目：テレビ裏側
            hintNumber = 4;
        }
        else if (UserData.GetFlag("GetItemShowcaseKey") && (!UserData.GetFlag("UseItemStonePlate1")))
        {
            //５日目：ShoecaseKey獲得
            hintNumber = 5;
        }
        else if (UserData.GetFlag("UseItemStonePlate1") && (!UserData.GetFlag("UseItemHotMeatBun")))
        {
            //６日目：石板1を使う
            hintNumber = 6;
        }
        else if (UserData.GetFlag("UseItemHotMeatBun") && (!UserData.GetFlag("GetItemLaserGun")))
        {
            //７日目：石板2を開ける
            hintNumber = 7;
        }
        else if (UserData.GetFlag("GetItemLaserGun") && (!UserData.GetFlag("GetItemSaturn")))
        {
            //８日目：転がったホットドッグ１を拾う
            hintNumber = 8;
        }
        else if (UserData.GetFlag("GetItemSaturn") && (!UserData.GetFlag("GetItemStonePlate2")))
        {
            //９日目：土星を獲得
            hintNumber = 9;
        }
        else if (UserData.GetFlag("GetItemStonePlate2") && (!UserData.GetFlag("GetItemFloorDoorKey")))
        {
            //１０日目：石板２を獲得
            hintNumber = 10;
        }
        else if (UserData.GetFlag("GetItemFloorDoorKey") && (!UserData.GetFlag("UseItemTelescope")))
        {
            //１１日目：開かずの机を開ける
            hintNumber = 11;
        }
        else if (UserData.GetFlag("UseItemTelescope") && (!UserData.GetFlag("MisteryCircleQuestClear")))
        {
            //１２日目：望遠鏡を獲得
            hintNumber = 12;
        }
        else if (UserData.GetFlag("MisteryCircleQuestClear") && (!UserData.GetFlag("UseItemDriverPlus")))
        {
            //１３日目：鏡をきれいに
            hintNumber = 13;
        }
        else if (UserData.GetFlag("UseItemDriverPlus") && (!UserData.GetFlag("GetItemLever")))
        {
            //１４日目：ドライバー＋を獲得
            hintNumber = 14;
        }
        else if (UserData.GetFlag("GetItemLever") && (!UserData.GetFlag("GetItemStonePlatePanel") || !UserData.GetFlag("GetItemMemo")))
        {
            //１５日目：レバーを獲得
            hintNumber = 15;
        }
        else if (UserData.GetFlag("GetItemStonePlatePanel") && UserData.GetFlag("GetItemMemo") && (!UserData.GetFlag("MemoQuestClear")))
        {
            //１6日目：メモとパネルを獲得　
            hintNumber = 16;
        }
        else if (UserData.GetFlag("MemoQuestClear") && (!UserData.GetFlag("BackDoorQuestClear")))
        {
            //１7日目：解読終了
            hintNumber = 17;
        }
        else if (UserData.GetFlag("BackDoorQuestClear") && (!UserData.GetFlag("BlackLightQuestClear")))
        {
            //１8日目：裏扉開ける
            hintNumber = 18;
        }
        else if (UserData.GetFlag("BlackLightQuestClear") && (!UserData.GetFlag("GetItemStonePlate3")))
        {
            //１9日目：特殊なライトを使って、口をしらべる
            hintNumber = 19;
        }
        else if (UserData.GetFlag("GetItemStonePlate3") && (!UserData.GetFlag("GameClear")))
        {
            //２０日目：石板３を開ける
            hintNumber = 20;
        }
        else
        {
            hintNumber = 20;
        }
        
        return hintNumber;
    }

    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(GameObject.Find("Canvas"));
        GO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        // IsHint stays true while this screen is open; TitleManager clears it again.
        UserData.SetFlag("IsHint", true);
        atlasSprite = new AtlasSprite("Images/GameUI_Texture");

        // Persistent count of visits to the hint screen: it is read, raised by one and stored
        // back.
        int showHintCount = UserData.GetInt("showHintCount");
        showHintCount++;
        UserData.SetInt("showHintCount",showHintCount);
        // hintSetting and atlasSprite must both be ready before SetHintMenu, which reads them.
        hintSetting = GameObject.Find("HintSetting").GetComponent<HintSetting>();
        SetHintMenu();

        yield return null;
    }

    /// <summary>
    /// Polls every frame for a finished movie. MovieFinishAction clears watchVideo, so each movie
    /// is handled once.
    /// </summary>
    private void Update()
    {
        if (!GameAdManager.watchVideo)
        {
            return;
        }
        MovieFinishAction();
    }

    void SetHintMenu()
    {
        // Unlock state is keyed by stage, for example HintSecondOpen_3 at stage 3. When the story
        // advances to a new stage, its locked icons show again.
        hintData = hintSetting.GetHintData(showHintNumber());
        if(!UserData.GetFlag("HintSecondOpen_" + showHintNumber()))
        {
            GO["ButtonHintSecond"].GetComponent<Image>().sprite = atlasSprite.GetSprite("HintMenuBaseBefore");
            GO["KeyHint"].GetComponent<Image>().sprite = atlasSprite.GetSprite("HintMenuKeyBefore");
        }
        else
        {
            GO["ButtonHintSecond"].GetComponent<Image>().sprite = atlasSprite.GetSprite("HintMenuBaseAfter");
            GO["KeyHint"].GetComponent<Image>().sprite = atlasSprite.GetSprite("HintMenuKeyAfter");
        }
        
        if(!UserData.GetFlag("AnswerOpen_" + showHintNumber()))
        {
            GO["ButtonAnswer"].GetComponent<Image>().sprite = atlasSprite.GetSprite("HintMenuBaseBefore");
            GO["KeyAnswer"].GetComponent<Image>().sprite = atlasSprite.GetSprite("HintMenuKeyBefore");
        }
        else
        {
            GO["ButtonAnswer"].GetComponent<Image>().sprite = atlasSprite.GetSprite("HintMenuBaseAfter");
            GO["KeyAnswer"].GetComponent<Image>().sprite = atlasSprite.GetSprite("HintMenuKeyAfter");
        }
        // The menu hides the banner, and the three text views show it again.
        GameAdManager.Instance.RemoveBanner();
}

void SetHintFirst()
{
    // Re-reads hintData for the current stage on each call, so the text follows any flags changed
    // since the screen opened.
    hintData = hintSetting.GetHintData(showHintNumber());
    GO["TextFirst"].GetComponent<TextMeshProUGUI>().text = hintData.hintFirst;

    GameAdManager.Instance.ShowBanner();
    Analytics.CustomEvent("HintFirst" , new Dictionary<string, object>
        {
            { "HintFirst", showHintNumber()}
        }
    );
    Debug.Log("Tester SetHintFirst" + hintData.hintFirst);
}

void SetHintSecond()
{
    hintData = hintSetting.GetHintData(showHintNumber());
    GO["TextSecond"].GetComponent<TextMeshProUGUI>().text = hintData.hintSecond;


    GameAdManager.Instance.ShowBanner();
    Analytics.CustomEvent("HintSecond" , new Dictionary<string, object>
        {
            { "HintSecond", showHintNumber()}
        }
    );
    Debug.Log("Tester SetHintSecond" + hintData.hintSecond);

}

void SetAnswer()
{
    hintData = hintSetting.GetHintData(showHintNumber());
    GO["TextAnswer"].GetComponent<TextMeshProUGUI>().text = hintData.answer;

    GameAdManager.Instance.ShowBanner();
    Analytics.CustomEvent("Answer" , new Dictionary<string, object>
        {
            { "Answer", showHintNumber()}
        }
    );
    Debug.Log("Tester SetAnswer" + hintData.answer);

}

void OpenPopupShowMovie()
{
    var popup = Instantiate(Resources.Load("Prefabs/Popup/Popup_ShowMovie")) as GameObject;
    // With worldPositionStays false, the popup keeps its prefab layout relative to the popup
    // container.
    popup.transform.SetParent(this.popup.transform, false);
}

public void OpenPopupNoMovie()
{
    var popup = Instantiate(Resources.Load("Prefabs/Popup/Popup_NoMovie")) as GameObject;
    popup.transform.SetParent(this.popup.transform, false);

}

void MovieFinishAction()
{
    // buttonName is set by ShowHintSecond or ShowAnswer. When it is neither, no flag is set and
    // only the menu icons are refreshed.
    if (buttonName == "Hint")
    {
        UserData.SetFlag("HintSecondOpen_" + showHintNumber(), true);
        SetHintSecond();
    }
    else if (buttonName == "Answer")
    {
        UserData.SetFlag("AnswerOpen_" + showHintNumber(), true);
        SetAnswer();
    }
    Debug.Log("Tester MovieFinishAction" + UserData.GetFlag("HintSecondOpen_" + showHintNumber()));
    SetHintMenu();
    // Cleared last, so Update stops calling this method until the next movie finishes.
    GameAdManager.watchVideo = false;
}

public void ShowHintMenu()
{
    // Each Show method activates exactly one of the four panels and deactivates the other three.
    GO["HintMenu"].SetActive(true);
    GO["HintFirst"].SetActive(false);
    GO["HintSecond"].SetActive(false);
    GO["Answer"].SetActive(false);
    SetHintMenu();
}

public void ShowHintFirst()
{
    GO["HintMenu"].SetActive(false);
    GO["HintFirst"].SetActive(true);
    GO["HintSecond"].SetActive(false);
    GO["Answer"].SetActive(false);
    SetHintFirst();
}

public void ShowHintSecond()
{
    // While locked, this only records the request and opens the movie popup. The panel opens on a
    // later call, after the flag has been set.
    if (!UserData.GetFlag("HintSecondOpen_" + showHintNumber()))
    {
        buttonName = "Hint";
        OpenPopupShowMovie();
    }
    else
    {
        GO["HintMenu"].SetActive(false);
        GO["HintFirst"].SetActive(false);
        GO["HintSecond"].SetActive(true);
        GO["Answer"].SetActive(false);
        SetHintSecond();
    }

}

public void ShowAnswer()
{
    // Same gate as ShowHintSecond, but keyed by AnswerOpen_ and the current stage.
    if (!UserData.GetFlag("AnswerOpen_" + showHintNumber()))
    {
        buttonName = "Answer";
        OpenPopupShowMovie();
    }
    else
    {
        GO["HintMenu"].SetActive(false);
        GO["HintFirst"].SetActive(false);
        GO["HintSecond"].SetActive(false);
        GO["Answer"].SetActive(true);
        SetAnswer();
    }

}

public void OnClickButtonBack()
{
    Sound.PlaySE("pyoko", 1f);
    ChangeScene("GameScene");
}

public void OpenPopupTutorial()
{
    GameObject popup = Instantiate(Resources.Load("Prefabs/Popup/Popup_Tutorial1")) as GameObject;
    popup.transform.SetParent(this.popup.transform, false);
}
}
