/*
 * Popup asking the player to rate the app: activation fills the "Text" label by language. The
 * review button opens the store URL from URL.GetStoreURL and closes; the not-show button passes
 * true to UserData.SetGetNoReviewPopup before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class ReviewController : LayoutController
{
    AtlasSprite atlasSprite;
    
    private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
    
    
    // コンストラクタ
    public ReviewController(){}
    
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
            popMessage.text = "为了以后能做出更好的作品，请给我白猫一个评价喵~";
        else
            popMessage.text = "今後も楽しいアプリを\n提供していく為、\nアプリの評価をお願いします";
        
        yield return null;
    }
    
    private void SetImageOverseas()
    {
        // Swaps four children's sprites by atlas key, so the layout needs children named "Image",
        // "ButtonReview", "ButtonLater" and "ButtonNotShow".
        popupGO["Image"].GetComponent<Image>().sprite = atlasSprite.GetSprite("ReviewImage");
        popupGO["ButtonReview"].GetComponent<Image>().sprite = atlasSprite.GetSprite("ButtonEvaluation");
        popupGO["ButtonLater"].GetComponent<Image>().sprite = atlasSprite.GetSprite("ButtonLater");
        popupGO["ButtonNotShow"].GetComponent<Image>().sprite = atlasSprite.GetSprite("ButtonNotShow");
    }
    
    public void OnClickButtonReview()
    {
        // The URL opens before Hide, and because Destroy is deferred the call is not cut short
        // either way.
        Application.OpenURL(URL.GetStoreURL());
        Hide();
    }
    
    public void OnClickButtonNotShow()
    {
        UserData.SetGetNoReviewPopup(true);
        Hide();
    }
}
