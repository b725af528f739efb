using System;

//  EasySaveに保存・ロードするクラス
public class EasySaveUtils
{
    /// <summary>
    /// データを保存
    /// </summary>
    /// <param name="saveJson">保存するデータのjson形式</param>
    /// <param name="_key">保存するキー名</param>
    public static void SaveData(String saveJson, String _key) { ES2.Save(saveJson, _key); }

    /// <summary>
    /// データのロード
    /// </summary>
    /// <param name="_key">保存したキー名</param>
    /// <returns>保存データの場合はjson形式のstring、データがない場合はnullを返す</returns>
    public static String LoadData(String _key)
    {
        String str = null;
        // Exists is checked first so that an absent key returns null.
        if (ES2.Exists(_key)){ str = ES2.Load<String>(_key); }
        return str;
    }

    /// <summary>
    /// データを保存
    /// </summary>
    /// <typeparam name="T">保存するデータの型</typeparam>
    /// <param name="_data">保存するデータ</param>
    /// <param name="_key">保存するキー名</param>
    public static void SaveData<T>(T _data, String _key) { ES2.Save(_data, _key); }

    /// <summary>
    /// データのロード
    /// </summary>
    /// <typeparam name="T">受け取るデータの型</typeparam>
    /// <param name="_key">保存したキー名</param>
    /// <returns>保存データの場合は指定した型、データがない場合はnullを返す</returns>
    public static T LoadData<T>(string _key)
    {
        // A missing key reads as default(T): null, 0 or false. This is indistinguishable from a
        // saved 0 or false.
        if (ES2.Exists(_key)){ return ES2.Load<T>(_key); }
        return default(T);
    }

    /// <summary>
    /// 保存したデータの削除
    /// </summary>
    /// <param name="_key">保存したキー名</param>
    public static void DeleteData(string _key) { ES2.Delete(_key); }
}
