/*
 * A static key-value store in the style of PlayerPrefs. It keeps one XPlayerPrefsSaveModel in
 * memory and writes it to xplayerprefs.sav in the persistent data folder. Every public call first
 * runs PreCheckSaveData, which loads the file the first time it is needed, so calling Init is
 * optional. Setters and DeleteKey change only the in-memory model. The file is written by Save,
 * which DeleteAll calls and which XPlayerPrefsAppListener calls on quit and when the app goes to
 * the background. Each value type lives in its own pool, so reading a key with a different type
 * than it was set with returns the default.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace com.norriria.gameworks
{
    public class XPlayerPrefs
    {
        const string SaveFileName = "xplayerprefs.sav";
        private static bool isLoaded = false;
        static XPlayerPrefsSaveModel saveModel;
        private static System.Action onSaveComplete;

        public XPlayerPrefs() { }
 
        public static string GetSaveDirectory() {
            return Application.persistentDataPath; 
        }

        public static string GetSavePath() {
            return Path.Combine(Application.persistentDataPath, SaveFileName);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            PreCheckSaveData();
        }

        /// <summary>
        /// 校验存储数据
        /// </summary>
        static void PreCheckSaveData()
        {
            // Guards the one-time load; after it, the static saveModel is reused for the life of
            // the process.
            if (!isLoaded)
            {
                // Touches the listener singleton before loading; HookListener itself has an empty
                // body.
                SingletonMono<XPlayerPrefsAppListener>.Instance.HookListener();
                saveModel = new XPlayerPrefsSaveModel();
                // A missing, short or corrupt file leaves the model empty instead of failing,
                // because LoadFromData marks itself loaded on those paths too.
                saveModel.LoadFromData(GetSaveDirectory(), SaveFileName);
                isLoaded = true;
            }
        }

        public static bool TrySetInt(string key, int value)
        {
            PreCheckSaveData();
            // Returns false only when a setter throws, for example on a null key, which the
            // dictionary rejects with ArgumentNullException. The error is logged, not rethrown.
            try
            {
                saveModel.SetInt(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }
        
        public static bool TrySetFloat(string key, float value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetFloat(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }

        public static bool TrySetBool(string key, bool value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetBool(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }
        
        public static bool TrySetString(string key, string value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetString(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }
        
        public static bool TrySetVector2(string key, Vector2 value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetVector2(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }

        public static bool TrySetVector3(string key, Vector3 value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetVector3(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }
        
        public static void SetInt(string key, int value)
        {
            // The TrySetInt result is discarded, so a failed set shows up only in the log.
            TrySetInt(key, value);
        }
 
        public static int GetInt(string key, int defaultValue)
        {
            PreCheckSaveData();
            // Unlike the setters, the getters have no try/catch, so a null key throws to the
            // caller.
            return saveModel.GetInt(key, defaultValue);
        }
 
        public static int GetInt(string key)
        {
            PreCheckSaveData();
            // Returns 0 when the key is not in the int pool, even if it is stored under another
            // type.
            int defaultValue = 0;
            return saveModel.GetInt(key, defaultValue);
        }
 
        public static void SetFloat(string key, float value)
        {
            TrySetFloat(key, value);
        }
        
        public static void SetBool(string key, bool value)
        {
            TrySetBool(key, value);
        }
 
        public static float GetFloat(string key, float defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetFloat(key, defaultValue);
        }
        
        public static float GetFloat(string key)
        {
            return GetFloat(key, 0F);
        }
        
        public static void SetString(string key, string value)
        {
            TrySetString(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetString(key, defaultValue);
        }
        
        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }
        
        public static void SetVector2(string key, Vector2 value)
        {
            TrySetVector2(key, value);
        }
        
        public static Vector2 GetVector2(string key, Vector2 defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetVector2(key, defaultValue);
        }
        
        public static Vector2 GetVector2(string key)
        {
            PreCheckSaveData();
            return saveModel.GetVector2(key, Vector2.zero);
        }
 
        public static void SetVector3(string key, Vector3 value)
        {
            TrySetVector3(key, value);
        }
        
        public static Vector3 GetVector3(string key, Vector3 defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetVector3(key, defaultValue);
        }
      
        public static Vector3 GetVector3(string key)
        {
            PreCheckSaveData();
            return saveModel.GetVector3(key, Vector3.zero);
        }

        /// <summary>
        /// 检测是否包含键
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool HasKey(string key)
        {
            PreCheckSaveData();
            // Returns true if the key exists in any typed pool, whatever type it was stored as.
            return saveModel.HasKey(key);
        }
 
        /// <summary>
        /// 移除键
        /// </summary>
        /// <param name="key"></param>
        public static void DeleteKey(string key)
        {
            PreCheckSaveData();
            // Removes the key from every pool that holds it. As with the setters, the change is
            // not written to disk until the next Save.
            saveModel.RemoveKey(key);
        }
 
        /// <summary>
        /// 移除所有Key
        /// </summary>
        public static void DeleteAll()
        {
            PreCheckSaveData();
            saveModel.DeleteAll();
            // Writes at once, so the cleared state survives even if the app is killed before the
            // next save.
            Save();
        }
 
        /// <summary>
        /// 强制写入硬盘
        /// </summary>
        public static void Save(){
            PreCheckSaveData();
            // The write runs on a separate thread, so this method returns before the file is on
            // disk. The log callback runs on that thread once the write has finished.
            saveModel.Save(GetSaveDirectory(), SaveFileName, ()=>{ 
                Debug.Log("XPlayerPref Data saved." );
            });
        }
    } 
}
