/*
 * Popup shown when no video ad is available, asking the player to try again later. Activation
 * writes the message into the "Text" label in Japanese, or in Chinese for every other language,
 * and Hide destroys the popup.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class NoMovieController : LayoutController
{
    private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
    
    
    // コンストラクタ
    public NoMovieController(){}
    
    public void View()
    {}
    
    // 返却値なしの関数
    public void Hide()
    {
        Destroy(gameObject);
    }
    
    // コルーチン
    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(gameObject);
        popupGO = ObjectController.ObjectGO;
        
        TextMeshProUGUI popMessage = popupGO["Text"].GetComponent<TextMeshProUGUI>();
        if (Initializer.language != "Japanese")
            popMessage.text = "广告资源载入中···载入失败，请稍后再试喵";
        else
            popMessage.text = "ただいま見れる動画はありません\n時間をおいてから\n再度お試しください";
        
        yield return null;
    }
}
