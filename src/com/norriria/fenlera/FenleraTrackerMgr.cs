/*
 * Lazily sets up one tracker component on this object and forwards calls to it. Init and GetPlugin
 * call each other: isInit is set before GetPlugin runs, so the nested Init returns at once and the
 * recursion stops after one level.
 */
using com.norriria.fenlera.plugin;
using UnityEngine;

namespace com.norriria.fenlera
{
    public class FenleraTrackerMgr : SingletonMono<FenleraTrackerMgr>
    {
        private FenleraTrackerTemplate template;
        private bool isInit = false;

        public void Init()
        {
            if (isInit) return;

            isInit = true;

            this.gameObject.name = "FenleraTrackerMgr";

            if (template == null)
            {
                // On the first Init the plugin is found or added, and its own Init runs from here.
                template = GetPlugin();
                template.Init();
            }
        }

        /// <summary>
        /// Always yields the FenleraTrackerTD on this object, adding it on first use.
        /// </summary>
        public FenleraTrackerTemplate GetPlugin()
        {
            Init();

            template = this.gameObject.GetComponent<FenleraTrackerTD>();
            if (template == null)
            {
                template = this.gameObject.AddComponent<FenleraTrackerTD>();
            }

            return template;
        }

        public string GetChannelID()
        {
            return GetPlugin().GetChannelID();
        }
    }
}
