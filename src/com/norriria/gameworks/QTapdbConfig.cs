using System;
using UnityEngine;
 
namespace com.norriria.gameworks
{
    public class QTapdbConfig {
        public QTapdbConfig.QConfigFile Config;
        public QTapdbConfig()
        {
        }

        public void ReadConfig(string json)
        {
            QTapdbConfig.QConfigFile qconfigFile = QTapdbConfig.Load(json);
            this.Config = qconfigFile;
        } 

        public static QTapdbConfig.QConfigFile Load(string json)
        {
            // A crude JSON check. Anything without braces yields an empty config with null fields.
            if (json.Contains("{") && json.Contains("}"))
            {
                Debug.Log("Load QConfigFile... ok");
                return FrameworkUtils.JsonDeserialize<QTapdbConfig.QConfigFile>(json);
            }
            else
            {
                Debug.Log("Load QConfigFile... failed");
                return new QTapdbConfig.QConfigFile(); 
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
