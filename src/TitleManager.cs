/*
 * Handles the title screen. On activation it clears the hint and game-over-animation flags,
 * restarts the title BGM, calls UserData.SetPlayCount, syncs the sound switch icon and removes the
 * banner. The GameStart flag decides where Start and Continue lead: without it both go to the
 * opening manga. Otherwise Start opens the continue popup and Continue goes to GameScene. The
 * remaining buttons open external pages, toggle sound, or open popups under the popup container.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using com.norriria.fenlera;


public class TitleManager : LayoutController
{

    public GameObject soundON;
    public GameObject soundOFF;
    public GameObject popup;

    public override IEnumerator OnActiveLayout()
    {
        UserData.SetFlag("IsHint", false);
        UserData.SetFlag("StartGameOverAnimation", false);
        Sound.StopAllSound();
        Sound.PlayBGM("Title", 1f);
        UserData.SetPlayCount();

        SoundSwitchImageChange();
        
        GameAdManager.Instance.RemoveBanner();

        yield return null;

    }

    void Update()
    {

    }

    public void OnClickStart()
    {
		Sound.PlaySE("pyoko", 1f);
        // With GameStart unset, the player goes to the opening manga. Otherwise the continue popup
        // lets them choose.
        if (!UserData.GetFlag("GameStart"))
        {
            ChangeScene("MangaScene");
        }
        else
        {
            OpenPopupContinue();
        }
    }

    public void OnClickContinue()
    {
		Sound.PlaySE("pyoko", 1f);
        if (!UserData.GetFlag("GameStart"))
        {
            ChangeScene("MangaScene");
        }
        else
        {
            ChangeScene("GameScene");
        }
    }

    public void OnClickOtherApp()
    {
		Sound.PlaySE("pyoko", 1f);
        Analytics.CustomEvent("OnClickOtherApp");
        Application.OpenURL(URL.OtherAppURL());
    }

    public void OnClickBanner()
    {
		  Sound.PlaySE("pyoko", 1f);
          Application.OpenURL(URL.HelpTheCat1URL());
    }

    public void OnClickPrivacyPolicy()
    {
		  Sound.PlaySE("pyoko", 1f);
          Application.OpenURL(URL.PrivacyPolicyURL());
    }

    public void SoundSwitchChange()
    {
        // Flips the state through the Sound helpers and then redraws the icons from
        // Sound.isEnable, so the icons always follow Sound rather than tracking their own state.
        if(!Sound.isEnable)
        {
            Sound.SetSoundEnable();
        }
        else
        {
            Sound.SetSoundDisable();
        }

        SoundSwitchImageChange();
    }

    void SoundSwitchImageChange()
    {
        // Exactly one of soundON and soundOFF is active, matching Sound.isEnable.
        if(!Sound.isEnable)
        {
            soundON.gameObject.SetActive(false);
            soundOFF.gameObject.SetActive(true);
        }
        else
        {
            soundON.gameObject.SetActive(true);
            soundOFF.gameObject.SetActive(false);
        }
    }

    public void OpenPopupContinue()
    {
        GameObject popup = Instantiate(Resources.Load("Prefabs/Popup/Popup_Continue")) as GameObject;
        popup.transform.SetParent(this.popup.transform, false);
    }

    public void OpenPopupReview()
    {
        GameObject popup = Instantiate(Resources.Load("Prefabs/Popup/Popup_Review")) as GameObject;
        popup.transform.SetParent(this.popup.transform, false);
    }

}
