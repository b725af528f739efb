/*
 * Singleton wrapper over Easy Save 2 that saves, deletes and loads values by string key;
 * DataKeyLocalize holds one such key for callers to use.
 */
using UnityEngine;
namespace evlera
{
    public class DataManager : MonoSingleton<DataManager>
    {
        public const string DataKeyLocalize = "localize";

        public DataManager()
        {
        }

        #region ストレージ保存操作

        /// <summary>
        /// 保存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SaveData<T>(string key, T value)
        {
            ES2.Save(value, key);
        }

        /// <summary>
        /// 該当のキーを削除
        /// </summary>
        /// <param name="key"></param>
        public void DeleteData(string key)
        {
            ES2.Delete(key);
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <returns>The data.</returns>
        /// <param name="key">Key.</param>
        public T GetData<T>(string key)
        {
            // Exists is checked first, so a missing key is logged and yields default(T), such as
            // null for a string or 0 for an int, instead of loading an absent key.
            if (ES2.Exists(key) == true)
            {
                return ES2.Load<T>(key);
            }
            else
            {
                Debug.Log("デフォ");
                return default(T);
            }
        }

        #endregion
    }
}
