/*
 * Popup telling the player the inventory is full: activation writes a Japanese message into the
 * "Text" label, or a Chinese one for any other Initializer.language, and Hide destroys the popup.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class ItemMaxController : LayoutController
{
    private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
    
    
    // コンストラクタ
    public ItemMaxController(){}
    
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
        // The field is static, so it holds the lookup built by whichever instance activated last.
        popupGO = ObjectController.ObjectGO;
        
        TextMeshProUGUI popMessage = popupGO["Text"].GetComponent<TextMeshProUGUI>();
        if (Initializer.language != "Japanese")
            popMessage.text = "道具栏满啦喵，拿不了了";
        else
            popMessage.text = "アイテムがいっぱいで\n入手できません";
        
        yield return null;
    }
}
