/*
 * Keeps typed settings (string, float, int, bool, Vector2, Vector3) in six dictionaries and
 * persists them together as one JSON payload behind a 16-byte header. Setters mark the model as
 * changed. Save serializes it and skips the write when the CRC matches the last written one.
 * Otherwise it stores the framed bytes both as Base64 in PlayerPrefs, under the file name plus
 * "_bkdata", and as a file. LoadFromData reads that file; if the file is too short, has the wrong
 * magic or fails the CRC check, it falls back to the PlayerPrefs copy through LoadFromBackup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace com.norriria.fenlera
{
    [Serializable]
    public class XPlayerPrefsSaveModel
    {
        /// <summary>
        /// Recorded by each Save; the load methods take their own path and name arguments instead.
        /// </summary>
        private string savePath;
        private string saveName;
        private const string BK_SUFFIX = "_bkdata";

        /// <summary>
        /// LoadFromData sets this on every path, including a missing file and errors, so it means a
        /// load was attempted, not that data was found.
        /// </summary>
        private bool isLoaded = false;
        /// <summary>
        /// Set by every setter and by both loads; Save clears it before writing, and its catch sets
        /// it back.
        /// </summary>
        private bool isChanged = false;

        /// <summary>
        /// The pools built here compare keys ignoring case, so "Score" and "score" name one entry.
        /// The same key can still sit in several pools at once, one per type.
        /// </summary>
        [SerializeField]
        public Dictionary<string, UString> strPool =
            new Dictionary<string, UString>(StringComparer.OrdinalIgnoreCase);

        [SerializeField]
        public Dictionary<string, UFloat> floatPool =
            new Dictionary<string, UFloat>(StringComparer.OrdinalIgnoreCase);

        [SerializeField]
        public Dictionary<string, UInteger> intPool =
            new Dictionary<string, UInteger>(StringComparer.OrdinalIgnoreCase);

        [SerializeField]
        public Dictionary<string, UBoolean> boolPool =
            new Dictionary<string, UBoolean>(StringComparer.OrdinalIgnoreCase);

        [SerializeField]
        public Dictionary<string, UVector2> vector2Pool =
            new Dictionary<string, UVector2>(StringComparer.OrdinalIgnoreCase);

        [SerializeField]
        public Dictionary<string, UVector3> vector3Pool =
            new Dictionary<string, UVector3>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Holds the CRC of the payload last written to disk; Save compares against it to skip
        /// identical writes.
        /// </summary>
        private int lastCrc = -255;
        /// <summary>
        /// True while Save is building and writing; a Save called in that window returns at once.
        /// </summary>
        private bool inFSWrite = false;
        /// <summary>
        /// Holds the last framed buffer built by Save: header plus payload.
        /// </summary>
        private byte[] chunkdata = null;

        /// <summary>
        /// Each entry struct stores its key next to its value, so the key appears both as the
        /// dictionary key and inside the serialized value.
        /// </summary>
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

            public UFloat(string pKey, float pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        [Serializable]
        public struct UInteger
        {
            public string Key;
            public int Value;

            public UInteger(string pKey, int pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        [Serializable]
        public struct UBoolean
        {
            public string Key;
            public bool Value;

            public UBoolean(string pKey, bool pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        [Serializable]
        public struct UVector2
        {
            public string Key;
            public float ValueX;
            public float ValueY;

            public UVector2(string pKey, Vector2 vector2)
            {
                Key = pKey;
                ValueX = vector2.x;
                ValueY = vector2.y;
            }

            public Vector2 ToVector2()
            {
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

            public UVector3(string pKey, Vector3 vector3)
            {
                Key = pKey;
                ValueX = vector3.x;
                ValueY = vector3.y;
                ValueZ = vector3.z;
            }

            /// <summary>
            /// Drops ValueZ.
            /// </summary>
            public Vector2 ToVector2()
            {
                return new Vector2(ValueX, ValueY);
            }

            public Vector3 ToVector3()
            {
                return new Vector3(ValueX, ValueY, ValueZ);
            }
        }

        public bool IsLoaded
        {
            get { return isLoaded; }
        }

        /// <summary>
        /// Each getter looks only in its own type's pool. For example, SetInt("a", 1) followed by
        /// GetFloat("a", 0) returns 0.
        /// </summary>
        public int GetInt(string key, int defaultValue)
        {
            int value = defaultValue;
            if (intPool.ContainsKey(key)) value = intPool[key].Value;
            return value;
        }

        public string GetString(string key, string defaultValue)
        {
            string value = defaultValue;
            if (strPool.ContainsKey(key)) value = strPool[key].Value;
            return value;
        }

        public bool GetBool(string key, bool defaultValue)
        {
            bool value = defaultValue;
            if (boolPool.ContainsKey(key)) value = boolPool[key].Value;
            return value;
        }

        public float GetFloat(string key, float defaultValue)
        {
            float value = defaultValue;
            if (floatPool.ContainsKey(key)) value = floatPool[key].Value;
            return value;
        }

        public Vector2 GetVector2(string key, Vector2 defaultValue)
        {
            Vector2 value = defaultValue;
            if (vector2Pool.ContainsKey(key)) value = vector2Pool[key].ToVector2();
            return value;
        }

        public Vector3 GetVector3(string key, Vector3 defaultValue)
        {
            Vector3 value = defaultValue;
            if (vector3Pool.ContainsKey(key)) value = vector3Pool[key].ToVector3();
            return value;
        }

        public void SetInt(string key, int value)
        {
            isChanged = true;

            if (intPool.ContainsKey(key))
            {
                // The indexer returns a copy of the struct, so the copy is changed and stored
                // back. The stored Key keeps the casing of the first insert: SetInt("Score",1)
                // then SetInt("SCORE",2) leaves Key "Score" with Value 2.
                UInteger data = intPool[key];
                data.Value = value;
                intPool[key] = data;
            }
            else
            {
                intPool.Add(key, new UInteger(key, value));
            }
        }

        public void SetString(string key, string value)
        {
            isChanged = true;

            if (strPool.ContainsKey(key))
            {
                UString data = strPool[key];
                data.Value = value;
                strPool[key] = data;
            }
            else
            {
                strPool.Add(key, new UString(key, value));
            }
        }

        public void SetBool(string key, bool value)
        {
            isChanged = true;

            if (boolPool.ContainsKey(key))
            {
                UBoolean data = boolPool[key];
                data.Value = value;
                boolPool[key] = data;
            }
            else
            {
                boolPool.Add(key, new UBoolean(key, value));
            }
        }

        public void SetFloat(string key, float value)
        {
            isChanged = true;

            if (floatPool.ContainsKey(key))
            {
                UFloat data = floatPool[key];
                data.Value = value;
                floatPool[key] = data;
            }
            else
            {
                floatPool.Add(key, new UFloat(key, value));
            }
        }

        public void SetVector2(string key, Vector2 value)
        {
            isChanged = true;

            if (vector2Pool.ContainsKey(key))
            {
                // Vector entries are replaced whole, so their Key takes the casing of the latest
                // call.
                vector2Pool[key] = new UVector2(key, value);
            }
            else
            {
                vector2Pool.Add(key, new UVector2(key, value));
            }
        }

        public void SetVector3(string key, Vector3 value)
        {
            isChanged = true;

            if (vector3Pool.ContainsKey(key))
            {
                vector3Pool[key] = new UVector3(key, value);
            }
            else
            {
                vector3Pool.Add(key, new UVector3(key, value));
            }
        }

        public bool HasKey(string key)
        {
            // Checks all six pools, so a key set under any type counts.
            if (boolPool.ContainsKey(key)) return true;
            if (strPool.ContainsKey(key)) return true;
            if (intPool.ContainsKey(key)) return true;
            if (floatPool.ContainsKey(key)) return true;
            if (vector2Pool.ContainsKey(key)) return true;
            if (vector3Pool.ContainsKey(key)) return true;
            return false;
        }

        public void RemoveKey(string key)
        {
            // Removes the key from every pool it appears in, whatever its type.
            if (boolPool.ContainsKey(key)) boolPool.Remove(key);
            if (strPool.ContainsKey(key)) strPool.Remove(key);
            if (intPool.ContainsKey(key)) intPool.Remove(key);
            if (floatPool.ContainsKey(key)) floatPool.Remove(key);
            if (vector2Pool.ContainsKey(key)) vector2Pool.Remove(key);
            if (vector3Pool.ContainsKey(key)) vector3Pool.Remove(key);
        }

        public void DeleteAll()
        {
            // Clears memory only; the file and the PlayerPrefs backup are left as they are.
            boolPool.Clear();
            strPool.Clear();
            intPool.Clear();
            floatPool.Clear();
            vector2Pool.Clear();
            vector3Pool.Clear();
        }

        public void Save(string path, string fileName, Action onComplete)
        {
            // Nothing is done when no setter or load has run since the last save, or while a save
            // is already in progress.
            if (!isChanged || inFSWrite)
            {
                return;
            }

            // Cleared before writing; the catch sets it back, so a failed save is tried again on
            // the next call.
            isChanged = false;
            savePath = path;
            saveName = fileName;
            inFSWrite = true;
            try
            {
                string jsonStr = FrameworkUtils.JsonSerialize(this, false);
                // UTF-8 without a BOM makes the bytes, and so the CRC, depend only on the JSON
                // text.
                Encoding encode = new UTF8Encoding(false);
                byte[] data = encode.GetBytes(jsonStr);

                int crc = CRC32.GetCrc32(data);
                // When the content matches what was last written, neither the file nor the backup
                // is touched, but onComplete still runs.
                if (this.lastCrc == crc)
                {
                    inFSWrite = false;
                    onComplete();
                    return;
                }

                chunkdata = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(ms))
                    {
                        // The layout is "SAVE", "DATA", the CRC and the payload length (both
                        // little-endian Int32), then the payload. That makes a 16-byte header,
                        // which the loaders check first. For example, a 100-byte JSON payload
                        // gives a 116-byte chunk. Write(byte[]) writes raw bytes with no length
                        // prefix, so the explicit length field is the only record of the payload
                        // size.
                        bw.Write(encode.GetBytes("SAVE"));
                        bw.Write(encode.GetBytes("DATA"));
                        bw.Write(crc);

                        bw.Write(data.Length);
                        bw.Write(data);

                        bw.Flush();
                    }

                    chunkdata = ms.ToArray();
                }

                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }

                if (chunkdata != null)
                {
                    var tempFilePath = Path.Combine(savePath, saveName);

                    // The backup is written and flushed before the file, so if the file write
                    // fails, PlayerPrefs already holds the new data.
                    PlayerPrefs.SetString(saveName + BK_SUFFIX, EncodeBase64(chunkdata));
                    PlayerPrefs.Save();

                    // OpenWrite does not truncate an existing file, so SetLength(0) drops leftover
                    // bytes from a longer older save before the new data is written.
                    FileStream fs = File.OpenWrite(tempFilePath);
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.SetLength(0);
                    fs.Write(chunkdata, 0, chunkdata.Length);
                    fs.Flush();
                    fs.Close();

                    // Recorded only once the file is written, so a failed write is retried.
                    lastCrc = crc;
                    inFSWrite = false;
                    onComplete();
                }

                inFSWrite = false;
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, and onComplete is not called on this path.
                Debug.LogError(ex.Message);
                this.isChanged = true;
                inFSWrite = false;
            }
        }

        private static string EncodeBase64(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }

        private static byte[] DecodeBase64(string result)
        {
            return Convert.FromBase64String(result);
        }

        void LoadFromBackup(string path, string fileName)
        {
            // The backup key is the file name plus "_bkdata", matching what Save writes; the path
            // argument is not read here.
            fileName += BK_SUFFIX;
            isChanged = true;

            Encoding encoding = new UTF8Encoding(false);
            // Any exception in the block below, such as invalid Base64 or JSON, is swallowed
            // silently. The pools stay unchanged, and isLoaded has already been set by the caller.
            try
            {
                // When no backup key exists, this fixed default is decoded instead.
                string dataString = PlayerPrefs.GetString(fileName, "JTdCJTdE");
                if (!string.IsNullOrEmpty(dataString))
                {
                    byte[] buffer = DecodeBase64(dataString);
                    string id1 = string.Empty, id2 = string.Empty;
                    int crc = 0;
                    int length = 0;
                    byte[] data = new byte[0];

                    // A buffer too short for the header, wrong magic or a CRC mismatch returns
                    // early and keeps the current pools.
                    if (buffer.Length < 16)
                    {
                        this.isLoaded = true;
                        return;
                    }

                    using (MemoryStream ms = new MemoryStream(buffer))
                    {
                        using (BinaryReader br = new BinaryReader(ms))
                        {
                            br.BaseStream.Seek(0, SeekOrigin.Begin);
                            id1 = encoding.GetString(br.ReadBytes(4));
                            id2 = encoding.GetString(br.ReadBytes(4));
                            crc = br.ReadInt32();
                            length = br.ReadInt32();
                            data = br.ReadBytes(length);

                            int refcrc = CRC32.GetCrc32(data);
                            if (!id1.Equals("SAVE") || !id2.Equals("DATA"))
                            {
                                this.isLoaded = true;
                                return;
                            }

                            if (refcrc != crc)
                            {
                                this.isLoaded = true;
                                return;
                            }

                            // All six pools are replaced by the deserialized ones, so entries that
                            // existed only in memory are dropped.
                            var ins =
                                FrameworkUtils.JsonDeserialize<XPlayerPrefsSaveModel>(encoding
                                    .GetString(data));
                            this.intPool = ins.intPool;
                            this.boolPool = ins.boolPool;
                            this.floatPool = ins.floatPool;
                            this.strPool = ins.strPool;
                            this.vector2Pool = ins.vector2Pool;
                            this.vector3Pool = ins.vector3Pool;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void LoadFromData(string path, string fileName)
        {
            // Marking the model changed makes the next Save write even if no setter runs. Loads
            // leave lastCrc alone, so that write is skipped as a repeat only if this instance
            // already saved the same bytes.
            isChanged = true;

            try
            {
                var tempFilePath = Path.Combine(path, fileName);

                Encoding encoding = new UTF8Encoding(false);
                // If no file exists, the backup is not read: the pools keep their contents and
                // isLoaded is set below.
                if (File.Exists(tempFilePath))
                {
                    byte[] buffer = File.ReadAllBytes(tempFilePath);
                    string id1 = string.Empty, id2 = string.Empty;
                    int crc = 0;
                    int length = 0;
                    byte[] data = new byte[0];

                    // Any buffer under 16 bytes cannot hold the header, so the PlayerPrefs copy is
                    // tried instead. isLoaded is set first, so the flag holds whatever the backup
                    // does.
                    if (buffer.Length < 16)
                    {
                        this.isLoaded = true;
                        LoadFromBackup(path, fileName);
                        return;
                    }

                    using (MemoryStream ms = new MemoryStream(buffer))
                    {
                        using (BinaryReader br = new BinaryReader(ms))
                        {
                            br.BaseStream.Seek(0, SeekOrigin.Begin);

                            id1 = encoding.GetString(br.ReadBytes(4));
                            id2 = encoding.GetString(br.ReadBytes(4));
                            crc = br.ReadInt32();
                            length = br.ReadInt32();
                            // ReadBytes returns fewer bytes when the file is shorter than the
                            // stated length; the CRC check that follows then decides whether the
                            // backup is used.
                            data = br.ReadBytes(length);

                            int refcrc = CRC32.GetCrc32(data);
                            if (!id1.Equals("SAVE") || !id2.Equals("DATA"))
                            {
                                this.isLoaded = true;
                                LoadFromBackup(path, fileName);
                                return;
                            }

                            if (refcrc != crc)
                            {
                                this.isLoaded = true;
                                LoadFromBackup(path, fileName);
                                return;
                            }

                            var ins =
                                FrameworkUtils.JsonDeserialize<XPlayerPrefsSaveModel>(encoding
                                    .GetString(data));
                            this.intPool = ins.intPool;
                            this.boolPool = ins.boolPool;
                            this.floatPool = ins.floatPool;
                            this.strPool = ins.strPool;
                            this.vector2Pool = ins.vector2Pool;
                            this.vector3Pool = ins.vector3Pool;
                        }
                    }
                }
                this.isLoaded = true;
            }
            catch (Exception e)
            {
                // Read and parse errors are logged, and the backup is not consulted on this path.
                this.isLoaded = true;
                Debug.LogError(e.Message);
            }
        }
    }
}
