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
        private FenleraAdTemplate bannerAdTemplateTemplate;
        private FenleraAdTemplate instAdTemplateTemplate;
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

            if (bannerAdTemplateTemplate == null)
            {
                bannerAdTemplateTemplate = GetBannerPlugin();
                bannerAdTemplateTemplate.Init();
            }
            else
            {
                bannerAdTemplateTemplate.Init();
            }

            if (instAdTemplateTemplate == null)
            {
                instAdTemplateTemplate = GetInstPlugin();
                instAdTemplateTemplate.Init();
            }
            else
            {
                instAdTemplateTemplate.Init();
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
                bannerAdTemplateTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                return bannerAdTemplateTemplate;
            }

            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {
                if (mScriptableGWADConfig.AndroidBannerPlatform == plugin.ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    bannerAdTemplateTemplate = GetAdComponent<plugin.FenleraGWADSDKAndroid>(this.gameObject);
                }
                else
                {
                    bannerAdTemplateTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                }
            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                bannerAdTemplateTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
            }
            return bannerAdTemplateTemplate;
        }

        public FenleraAdTemplate GetInstPlugin()
        {
            if (Application.isEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                instAdTemplateTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                return instAdTemplateTemplate;
            }

            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {
                if (mScriptableGWADConfig.AndroidInstPlatform == plugin.ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    instAdTemplateTemplate = GetAdComponent<plugin.FenleraGWADSDKAndroid>(this.gameObject);
                }
                else
                {
                    instAdTemplateTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
                }
            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                instAdTemplateTemplate = GetAdComponent<plugin.FenleraAdPCStub>(this.gameObject);
            }
            return instAdTemplateTemplate;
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
