using UnityEngine;
using UnityEngine.UI;

namespace com.norriria.fenlera
{
    /// <summary>
    /// 广告SDK管理器
    /// </summary>
    public class FenleraAdMgr : SingletonMono<FenleraAdMgr>
    {
        private static plugin.ScriptableGWADConfig mScriptableGWADConfig = null;
        private FenleraAdTemplate bannerAdTemplate;
        private FenleraAdTemplate instAdTemplate;
        private FenleraAdTemplate rewardAdTemplate;

        private bool isInit = false;


        public static plugin.ScriptableGWADConfig GetConfig()
        {
            if (mScriptableGWADConfig == null)
            {
                mScriptableGWADConfig = Resources.Load<plugin.ScriptableGWADConfig>("GWAdConfigData");
                if (mScriptableGWADConfig != null)
                {
                    mScriptableGWADConfig.LoadConfigureJson();
                }
            }
            return mScriptableGWADConfig;
        }

        public void Init()
        {
            if (isInit)
            {
                return;
            }

            isInit = true;

            this.gameObject.name = "FenleraAdMgr";

            if (bannerAdTemplate == null)
            {
                bannerAdTemplate = GetBannerPlugin();
                bannerAdTemplate.Init();
            }
            else
            {
                bannerAdTemplate.Init();
            }

            if (instAdTemplate == null)
            {
                instAdTemplate = GetInstPlugin();
                instAdTemplate.Init();
            }
            else
            {
                instAdTemplate.Init();
            }

            if (rewardAdTemplate == null)
            {
                rewardAdTemplate = GetRewardPlugin();
                rewardAdTemplate.Init();
            }
            else
            {
                rewardAdTemplate.Init();
            }
#if !ENABLE_AD_TEST
            Debug.Log("[FenleraAdMgr]ENABLE_AD_TEST is disabled, if you wanner show ad TEST,add ENABLE_AD_TEST to Unity build options");
#endif
#if !ENABLE_AD_LOG
            Debug.Log("[FenleraAdMgr]ENABLE_AD_LOG is disabled, if you wanner show ad log,add ENABLE_AD_LOG to Unity build options");
#endif
        }

        #region initialized demo game object
        /// <summary>
        /// 添加示例组件到GameObject，用于在未集成渠道SDK现状下测试广告功能
        /// </summary>
        /// <returns>实例</returns>
        /// <param name="go">目标GameObejct</param>
        static T GetAdComponent<T>(GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }

            return component;
        }
        #endregion

        #region getSDKProxy

        private static bool IsModernModels()
        {
            return false;
        }

        public FenleraAdTemplate GetBannerPlugin()
        {
            if (Application.isEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                bannerAdTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                return bannerAdTemplate;
            }

            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {
                if (mScriptableGWADConfig.AndroidBannerPlatform == plugin.ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    bannerAdTemplate = GetAdComponent<plugin.FenleraGWADSDKAndroid>(this.gameObject);
                }
                else
                {
                    bannerAdTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                }
            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                bannerAdTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
            }
            return bannerAdTemplate;
        }

        public FenleraAdTemplate GetInstPlugin()
        {
            if (Application.isEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                instAdTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                return instAdTemplate;
            }

            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {
                if (mScriptableGWADConfig.AndroidInstPlatform == plugin.ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    instAdTemplate = GetAdComponent<plugin.FenleraGWADSDKAndroid>(this.gameObject);
                }
                else
                {
                    instAdTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                }
            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                instAdTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
            }
            return instAdTemplate;
        }

        public FenleraAdTemplate GetRewardPlugin()
        {
            if (Application.isEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                rewardAdTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                return rewardAdTemplate;
            }
            
            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {
                if (mScriptableGWADConfig.AndroidVideoPlatform == plugin.ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    rewardAdTemplate = GetAdComponent<plugin.FenleraGWADSDKAndroid>(this.gameObject);
                }
                else
                {
                    rewardAdTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                }
            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                rewardAdTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
            }
            return rewardAdTemplate;
        }
        #endregion
    }
}
