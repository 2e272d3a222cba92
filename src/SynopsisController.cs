/*
 * Popup showing the story so far: activation writes the synopsis into the "Text" label, in
 * Japanese or in English for any other language, and Hide destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class SynopsisController : LayoutController
{
    AtlasSprite atlasSprite;
    
    private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
    
    
    // コンストラクタ
    public SynopsisController(){}
    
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
            popMessage.text = "A white cat that was misunderstood by the pirates and caught.\n\nThe white cat escaped safely from the pirate ship,With Mr.Mouse you met there If I were wandering the sea to go home on a boat.";
        else
            popMessage.text = "海賊たちに勘違いをされ捕まってしまった白ねこ。 \n\n海賊船から無事に脱出したが、そこで出会ったねずみくんと一緒にボートで帰ろうと海を彷徨っていたら・・。";
        
        yield return null;
    }
    
    private void SetImageOverseas()
    {
        // Loads the "PreviousImage" sprite from atlasSprite into the "Image" child; SetNativeSize
        // then resizes the Image to that sprite's pixel dimensions, so the layout follows the new
        // artwork rather than the old size.
        popupGO["Image"].GetComponent<Image>().sprite = atlasSprite.GetSprite("PreviousImage");
        popupGO["Image"].GetComponent<Image>().SetNativeSize();
    }
}
