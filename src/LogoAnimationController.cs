/*
 * Decides what follows the logo animation. Every third play count shows the review popup unless
 * the player opted out; other counts go to an empty company-ad step.
 */
using UnityEngine;

public class LogoAnimationController : MonoBehaviour
{
    TitleManager titleManager;

    public LogoAnimationController()
    {
    }

    void Start()
    {
        titleManager = GameObject.Find("TitleManager").GetComponent<TitleManager>();
    }

    void EndAnimation()
    {
        // PlayCountを見て会社広告かレビューを読んでの処理
        if (UserData.GetPlayCount() % 3 == 0)
        {
            // タイトル終了時にレビューを読むもので表示する。
            ShowReviewPopup();
        }
        else
        {
            ShowCompanyAd();
        }
    }

    void ShowCompanyAd()
    {
    }

    void ShowReviewPopup()
    {
        // フラグが立たっていないなら、レビューをタイトル起き上がって時に読んで欲しい
        if (UserData.IsGetNoReviewPopup())
        {
            return;
        }
        else
        {
            titleManager.OpenPopupReview();
        }
    } 
}
