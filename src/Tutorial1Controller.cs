/*
 * Two-page tutorial popup advanced by taps: the first tap hides "Tutorial1" and shows "Tutorial2",
 * and the second sets the "TutorialFinish" flag and closes the popup, clearing UserData.showPopup.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class Tutorial1Controller : LayoutController
{
    /// <summary>
    /// Per instance, so each newly created tutorial starts again from the first page; taps past the
    /// second match no branch and do nothing.
    /// </summary>
    int clickCount = 0;
    
    private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
    
    
    // コンストラクタ
    public Tutorial1Controller(){}
    
    // 返却値なしの関数
    public void Hide()
    {
        UserData.showPopup = false;
        Destroy(gameObject);
    }
    
    // コルーチン
    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(gameObject);
        popupGO = ObjectController.ObjectGO;
        
        yield return null;
    }
    
    public void OnClickTutorial()
    {
        clickCount++;
        
        if(clickCount == 1)
        {
            Next();
        }
        else if(clickCount == 2)
        {
            Finish();
        }
    }
    
    // 返却値なしの関数
    private void Next()
    {
        popupGO["Tutorial1"].SetActive(false);
        popupGO["Tutorial2"].SetActive(true);
    }
    
    private void Finish()
    {
        UserData.SetFlag("TutorialFinish", true);
        Hide();
    }
}
