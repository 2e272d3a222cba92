using UnityEngine;

namespace com.norriria.fenlera
{
    /// <summary>
    /// The app-rating prompt: opens the store's review page.
    /// </summary>
    public class FenleraAppRate
    {
        private static string reviewUrl = null;

        public static void Init()
        {
            reviewUrl = GameConsts.GAME_REVIEW_URL;
        }

        public static void ShowRateApp()
        {
            Application.OpenURL(reviewUrl ?? GameConsts.GAME_REVIEW_URL);
        }
    }
}
