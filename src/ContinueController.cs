/*
 * Confirmation popup for when earlier progress exists: activation fills the "Text" label in
 * Japanese, or Chinese for any other language. Yes wipes all PlayerPrefs and loads "MangaScene";
 * No only closes the popup.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class ContinueController : LayoutController
{
    private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
    
    public void Hide()
    {
        Destroy(gameObject);
    }
    
    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(gameObject);
        popupGO = ObjectController.ObjectGO;
        
        TextMeshProUGUI popMessage = popupGO["Text"].GetComponent<TextMeshProUGUI>();
        if (Initializer.language != "Japanese")
            popMessage.text = "上次玩到一半哦，要重新开始吗?";
        else
            popMessage.text = "途中までの保存データがあります。\n最初から始める場合保存データは\n削除されます。\nよろしいですか？";
        
        yield return null;
    }
    
    public void OnClickButtonYes()
    {
        Hide();
        // Destroy takes effect at the end of the frame, so the deletion and scene change below
        // still run after Hide.
        PlayerPrefs.DeleteAll();
        ChangeScene("MangaScene");
    }
    
    public void OnClickButtonNo()
    {
        Hide();
    }
}
