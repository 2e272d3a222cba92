using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Offers to play a video ad in return for a hint.
/// </summary>
public class ShowMovieController : LayoutController
{
    private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
    
    
    // コンストラクタ
    public ShowMovieController(){}
    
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
            popMessage.text = "看个广告，获得提示吧喵";
        else
            popMessage.text = "動画を視聴して\nヒントを見ますか？";
        
        yield return null;
    }
    
    static System.Action wi;
    public void OnClickShow()
    {
        Debug.Log("Tester OnClickShow");
        // The popup closes before any sound stops or the ad starts.
        Hide();
        
        // Sound effects and background music fade out over 0.5 s as the ad starts.
        Sound.StopAllSE();
        Sound.StopBGM(0.5f);
        
        GameAdManager.Instance.ShowVideo(() =>
        {
            Debug.Log("播放视频广告成功");
            // Other code reads watchVideo. It is true only after a successful ad and false after a
            // failure.
            GameAdManager.watchVideo = true;
            // The tap already closed the popup; it is gone by the time an ad reports back.
            if (this != null) Hide();
        }, () =>
        {
            Debug.Log("播放视频广告失败");
            GameAdManager.watchVideo = false;
            GameObject.Find("HintManager").GetComponent<HintManager>().OpenPopupNoMovie();
        });
    }
}
