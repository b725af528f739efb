/*
 * In-memory store behind XPlayerPrefs, with one dictionary per value type and a file format to
 * persist them. Set methods insert or overwrite an entry in the pool for their type, and Get
 * methods return the stored value or the given default. HasKey, RemoveKey and DeleteAll work
 * across all six pools. Save serializes the whole model to JSON on the calling thread, adds a
 * 16-byte header with a CRC32 and the data length, and writes the result from a new thread under a
 * shared static lock. LoadFromData reads that format back, checks the header and the CRC, and
 * replaces the pools with the deserialized ones.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;

namespace com.norriria.gameworks
{
    [Serializable]
    public class XPlayerPrefsSaveModel
    {
        /// <summary>
        /// The lock is static, so saves from any instance and any thread are written one at a time.
        /// </summary>
        private static ReaderWriterLockSlim FWriteLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Set at the end of every LoadFromData path, including failed and rejected loads. It means
        /// a load was attempted, not that data was found.
        /// </summary>
        bool isLoaded;

        public bool IsLoaded { get {
                return isLoaded;
            } }

        /// <summary>
        /// Keys compare without regard to case, so "Coins" and "coins" share one entry. Pools
        /// loaded from a file replace these dictionaries, and their comparer then comes from the
        /// deserializer.
        /// </summary>
        [SerializeField]
        public Dictionary<string, UString> strPool = new Dictionary<string, UString>(StringComparer.OrdinalIgnoreCase);
        [SerializeField]
        public Dictionary<string, UFloat> floatPool = new Dictionary<string, UFloat>(StringComparer.OrdinalIgnoreCase);
        [SerializeField]
        public Dictionary<string, UInteger> intPool = new Dictionary<string, UInteger>(StringComparer.OrdinalIgnoreCase);
        [SerializeField]
        public Dictionary<string, UBoolean> boolPool = new Dictionary<string, UBoolean>(StringComparer.OrdinalIgnoreCase);
        [SerializeField]
        public Dictionary<string, UVector2> vector2Pool = new Dictionary<string, UVector2>(StringComparer.OrdinalIgnoreCase);
        [SerializeField]
        public Dictionary<string, UVector3> vector3Pool = new Dictionary<string, UVector3>(StringComparer.OrdinalIgnoreCase);

        public XPlayerPrefsSaveModel() { }
         

        [Serializable]
        public struct UString
        {
            public string Key;
            public string Value;
            public UString(string pKey, string pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }
        
        [Serializable]
        public struct UFloat
        {
            public string Key;
            public float Value;
            public UFloat(string pKey, float pValue) {
                Key = pKey;
                Value = pValue;
            }
        }
        
        [Serializable]
        public struct UInteger
        {
            public string Key;
            public int Value;
            public UInteger(string pKey, int pValue) {
                Key = pKey;
                Value = pValue;
            }
        }
        
        [Serializable]
        public struct UBoolean
        {
            public string Key;
            public bool Value;
            public UBoolean(string pKey, bool pValue) {
                Key = pKey;
                Value = pValue;
            }
        }

        /// <summary>
        /// Vectors are stored as separate float components and rebuilt by ToVector2; for example,
        /// (1.5, -2) is stored as ValueX 1.5 and ValueY -2.
        /// </summary>
        [Serializable]
        public struct UVector2
        {
            public string Key;
            public float ValueX;
            public float ValueY;

            public UVector2(string pKey, Vector2 vector2) {
                Key = pKey;
                ValueX = vector2.x;
                ValueY = vector2.y;
            }

            public Vector2 ToVector2() {
                return new Vector2(ValueX, ValueY);
            }
        }

        [Serializable]
        public struct UVector3
        {
            public string Key;
            public float ValueX;
            public float ValueY;
            public float ValueZ;

            public UVector3(string pKey, Vector3 vector3) {
                Key = pKey;
                ValueX = vector3.x;
                ValueY = vector3.y;
                ValueZ = vector3.z;
            }

            public Vector2 ToVector2() {
                return new Vector2(ValueX, ValueY);
            }
            
            public Vector3 ToVector3() {
                return new Vector3(ValueX, ValueY, ValueZ);
            }
        }
        
        public int GetInt(string key, int defaultValue)
        {
            int ret = defaultValue;
            if (intPool.ContainsKey(key))
            {
                ret = intPool[key].Value;
            }
            return ret;
        }
        
        public string GetString(string key, string defaultValue)
        {
            string ret = defaultValue;
            if (strPool.ContainsKey(key))
            {
                ret = strPool[key].Value;
            }
            return ret;
        }
        
        public bool GetBool(string key, bool defaultValue)
        {
            bool ret = defaultValue;
            if (boolPool.ContainsKey(key))
            {
                ret = boolPool[key].Value;
            }
            return ret;
        }
        
        public float GetFloat(string key, float defaultValue)
        {
           float ret = defaultValue;
            if (floatPool.ContainsKey(key))
            {
                ret = floatPool[key].Value;
            }
            return ret;
        }
        
        public Vector2 GetVector2(string key, Vector2 defaultValue)
        {
            Vector2 ret = defaultValue;
            if (vector2Pool.ContainsKey(key))
            {
                ret = vector2Pool[key].ToVector2();
            }
            return ret;
        }
        
        public Vector3 GetVector3(string key, Vector3 defaultValue)
        {
            Vector3 ret = defaultValue;
            if (vector3Pool.ContainsKey(key))
            {
                ret = vector3Pool[key].ToVector3();
            }
            return ret;
        }

        public void SetInt(string key, int value)
        {
            if (intPool.ContainsKey(key))
            {
                // The pool holds structs, so the entry is copied out, changed and written back;
                // changing only the copy would leave the stored value as it was. The stored Key
                // keeps its first spelling: after SetInt("Coins", 1) and then SetInt("coins", 2),
                // the entry has Key "Coins" and Value 2.
                UInteger uInt = intPool[key];
                uInt.Value = value;
                intPool[key] = uInt;
            } 
            else
            {
                intPool.Add(key, new UInteger(key, value));
            }
        }

        public void SetString(string key, string value)
        {
            if (strPool.ContainsKey(key))
            {
                UString us = strPool[key];
                us.Value = value;
                strPool[key] = us;
            }
            else
            {
                strPool.Add(key, new UString(key, value));
            }
        }
        
        public void SetBool(string key, bool value)
        {
            if (boolPool.ContainsKey(key))
            {
                UBoolean bl = boolPool[key];
                bl.Value = value;
                boolPool[key] = bl;
            }
            else
            {
                boolPool.Add(key, new UBoolean(key, value));
            }
        }

        public void SetFloat(string key, float value) {
            if (floatPool.ContainsKey(key))
            {
                UFloat fl = floatPool[key];
                fl.Value = value;
                floatPool[key] = fl;
            }
            else
            {
                floatPool.Add(key, new UFloat(key, value));
            }
        }

        public void SetVector2(string key, Vector2 value) {
            if (vector2Pool.ContainsKey(key))
            {
                // Unlike the scalar setters, the vector setters replace the whole entry, so Key
                // takes the latest spelling of the key.
                vector2Pool[key] = new UVector2(key, value);
            }
            else
            {
                vector2Pool.Add(key, new UVector2(key, value));
            }
        }

        public void SetVector3(string key, Vector3 value) {
            if (vector3Pool.ContainsKey(key))
            {
                vector3Pool[key] = new UVector3(key, value);
            }
            else
            {
                vector3Pool.Add(key, new UVector3(key, value));
            }
        }

        /// <summary>
        /// 检测是否包含键
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool HasKey(string key)
        {
            // The same key can be set as several types at once, each in its own pool; a match in
            // any pool counts.
            if (boolPool.ContainsKey(key)) { return true; }
            if (strPool.ContainsKey(key)) { return true; }
            if (intPool.ContainsKey(key)) { return true; }
            if (floatPool.ContainsKey(key)) { return true; }
            if (vector2Pool.ContainsKey(key)) { return true; }
            if (vector3Pool.ContainsKey(key)) { return true; }
            return false;
        }
 
        /// <summary>
        /// 移除键
        /// </summary>
        /// <param name="key"></param>
        public void RemoveKey(string key)
        {
            // Removes the key from every pool, so a name used for several types is cleared for all
            // of them.
            if (boolPool.ContainsKey(key)) { 
                boolPool.Remove(key);
            }
            if (strPool.ContainsKey(key)) {
                strPool.Remove(key);
            }
            if (intPool.ContainsKey(key)) {
                intPool.Remove(key);
            }
            if (floatPool.ContainsKey(key)) {
                floatPool.Remove(key);
            }
            if (vector2Pool.ContainsKey(key)) { 
                vector2Pool.Remove(key);
            }
            if (vector3Pool.ContainsKey(key)) { 
                vector3Pool.Remove(key);
            }
        }
 
        /// <summary>
        /// 移除所有Key
        /// </summary>
        public void DeleteAll()
        {
            boolPool.Clear();
            strPool.Clear();
            intPool.Clear();
            floatPool.Clear();
            vector2Pool.Clear();
            vector3Pool.Clear();
        }
 
        /// <summary>
        /// 强制写入硬盘
        /// </summary>
        public void Save(string path, string fileName, System.Action onComplete){
            // The background thread writes to this call's own path and name, so a second Save
            // cannot redirect it.
            try
            {
                // The JSON snapshot and the header are built here on the calling thread, so
                // changes made after Save returns do not reach this write.
                string fileContent = FrameworkUtils.JsonSerialize(this, false);
                // UTF-8 without a byte-order mark, the same encoding LoadFromData uses to decode.
                Encoding encoding = new UTF8Encoding(false);
                byte[] content = encoding.GetBytes(fileContent);
                // The checksum covers only the JSON bytes, not the header.
                int crc32 = CRC32.GetCrc32(content);

                byte[] chunkdata = null; 
                using (MemoryStream ms = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(ms))
                    {
                        // File layout: 4 bytes "SAVE", 4 bytes "DATA", the CRC32 and the JSON
                        // length as 4-byte little-endian ints, then the JSON itself. A 100-byte
                        // JSON gives a 116-byte file. Writing a byte array adds no length prefix,
                        // so each marker takes exactly 4 bytes.
                        bw.Write(encoding.GetBytes("SAVE"));
                        bw.Write(encoding.GetBytes("DATA"));
                        bw.Write(crc32);
                        bw.Write(content.Length);
                        bw.Write(content);
                    }
                    chunkdata = ms.ToArray();
                }
                // Both the write and the callback run on this new thread, not on the Unity main
                // thread.
                var subThread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        FWriteLock.PerformUsingWriteLock(() =>
                        {
                            if (!System.IO.Directory.Exists(path))
                            {
                                System.IO.Directory.CreateDirectory(path);
                            }
                            // Replaces the whole file in one call; an older file is overwritten,
                            // not appended to.
                            File.WriteAllBytes(Path.Combine(path, fileName), chunkdata);
                            if (onComplete != null)
                            {
                                onComplete.Invoke();
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        // A failed write is logged here, on the worker thread; onComplete does not run.
                        Debug.LogError(ex.Message);
                    }
                });
                // A foreground thread keeps the process alive, so a save started at quit finishes.
                subThread.IsBackground = false;
                subThread.Start();

            }
            catch (Exception ex)
            {
                // Catches failures while serializing or while starting the thread; in that case
                // the file on disk stays as it was.
                Debug.LogError(ex.Message);
            }
  
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="path"></param>
        public void LoadFromData(string path, string fileName) { 
             
            try
            {
                string filepath = Path.Combine(path, fileName);
                Encoding encoding = new UTF8Encoding(false);
                if (File.Exists(filepath))
                {
                    byte[] rawdata = File.ReadAllBytes(filepath);
                    string headID = string.Empty;
                    string fileID = string.Empty;
                    int crc32 = 0;
                    int dataLen = 0;
                    byte[] data = new byte[0];

                    // A file shorter than 16 bytes cannot hold the header, so it is ignored and
                    // the pools stay as they are.
                    if (rawdata.Length < 16) {
                        isLoaded = true; return;
                    }

                    using (MemoryStream ms = new MemoryStream(rawdata))
                    {
                        using (BinaryReader br = new BinaryReader(ms))
                        {
                            br.BaseStream.Seek(0, SeekOrigin.Begin);
                            headID = encoding.GetString(br.ReadBytes(4));
                            fileID = encoding.GetString(br.ReadBytes(4));
                            crc32 = br.ReadInt32();
                            dataLen = br.ReadInt32();
                            // ReadBytes returns fewer bytes if the file ends early. A negative
                            // length throws, and the outer catch logs it.
                            data = br.ReadBytes(dataLen); 
                            // The CRC is computed over the bytes actually read, before the header
                            // is checked.
                            int value = CRC32.GetCrc32(data);

                            // A wrong header or checksum rejects the file without logging. The
                            // model keeps its current pools, which are empty for a fresh model.
                            if (!headID.Equals("SAVE") || !fileID.Equals("DATA"))
                            {
                                isLoaded = true;
                                return;
                            }

                            if (value != crc32)
                            {
                                isLoaded = true;
                                return;
                            }

                            // The pools are replaced only after both checks pass, so a rejected
                            // file never leaves some pools loaded and others not.
                            XPlayerPrefsSaveModel model = FrameworkUtils.JsonDeserialize<XPlayerPrefsSaveModel>(encoding.GetString(data));
                            intPool = model.intPool;
                            boolPool = model.boolPool;
                            floatPool = model.floatPool;
                            strPool = model.strPool;
                            vector2Pool = model.vector2Pool;
                            vector3Pool = model.vector3Pool; 
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors while reading, decoding or deserializing are logged, and the model
                // carries on with whatever pools it already had.
                Debug.LogError(ex.Message);
            }
            isLoaded = true;
        }

    }
}
