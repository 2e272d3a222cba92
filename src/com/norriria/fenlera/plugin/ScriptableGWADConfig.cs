using UnityEngine;

namespace com.norriria.fenlera.plugin
{
    /// <summary>
    /// Which ad SDK serves each kind of ad on Android (Resources/GWAdConfigData).
    /// </summary>
    public class ScriptableGWADConfig : ScriptableObject
    {
        public enum E_AndroidAdPlatform
        {
            NONE,
            GWADSDK,
        }

        public E_AndroidAdPlatform AndroidBannerPlatform = E_AndroidAdPlatform.NONE;
        public E_AndroidAdPlatform AndroidInstPlatform = E_AndroidAdPlatform.NONE;
        public E_AndroidAdPlatform AndroidVideoPlatform = E_AndroidAdPlatform.NONE;

        /// <summary>
        /// The JSON text the asset carries for the three choices; without it the fields stay as they are.
        /// </summary>
        public string ConfigureJson;

        public void LoadConfigureJson()
        {
            if (!string.IsNullOrEmpty(ConfigureJson))
            {
                Newtonsoft.Json.JsonConvert.PopulateObject(ConfigureJson, this);
            }
            Debug.LogFormat("[ScriptableGWADConfig] banner:{0} inst:{1} video:{2}", AndroidBannerPlatform, AndroidInstPlatform, AndroidVideoPlatform);
        }
    }
}
