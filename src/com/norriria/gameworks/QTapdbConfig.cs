/*
 * Holds TapDB settings parsed from a JSON string. ReadConfig stores the result of Load, which
 * deserializes only when the text contains both braces. Otherwise Load returns an empty config
 * whose fields are null.
 */
using System;
using UnityEngine;
 
namespace com.norriria.gameworks
{
    public class QTapdbConfig {
        public QConfigFile Config;
        public QTapdbConfig()
        {
        }

        public void ReadConfig(string json)
        {
            this.Config = Load(json);
        } 

        public static QConfigFile Load(string json)
        {
            // A null json throws here; an empty string, or one without braces, gives the empty
            // config.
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
            public string TapDB_Tracker_AppID;
            public string TapDB_Tracker_ChannelID;
            public string GameVersion_ID;
            public QConfigFile()
            {
     
            }
        }
    }
}
