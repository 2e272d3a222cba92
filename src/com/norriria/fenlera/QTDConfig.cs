/*
 * Holds the analytics app ID and channel ID read from JSON text; ReadConfig parses the text into
 * Config, which stays null until then.
 */
using System;
using UnityEngine;

namespace com.norriria.fenlera
{
    /// <summary>
    /// 加载TD更新配置
    /// </summary>
    public class QTDConfig
    {
        public QConfigFile Config;

        public QTDConfig()
        {
        }

        public void ReadConfig(string json)
        {
            Config = Load(json);
        }

        public static QConfigFile Load(string json)
        {
            // This only checks that both braces appear somewhere. Text without them yields an
            // empty QConfigFile whose fields are null, and a null json throws on Contains.
            if (json.Contains("{") && json.Contains("}"))
            {
                Debug.Log("Load QConfigFile... ok");
                return FrameworkUtils.JsonDeserialize<QConfigFile>(json);
            }
            else
            {
                Debug.Log("Load QConfigFile... failed");
                return new QConfigFile();
            }
        }

        [Serializable]
        public class QConfigFile
        {
            /// <summary>
            /// TalkingData App_ID
            /// </summary>
            public string AnalyticsAppID;

            /// <summary>
            /// TalkingData 渠道号
            /// </summary>
            public string AnalyticsChannelID;
        }
    }
}
