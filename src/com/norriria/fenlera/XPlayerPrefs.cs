/*
 * Keeps a process-wide store of ints, floats, bools, strings and vectors, in the style of
 * PlayerPrefs, backed by one file in the Android app's files directory. Every public entry point
 * first calls PreCheckSaveData. On first use it hooks the app listener and loads the model from
 * disk, so callers need not call Init before reading or writing. Getters and setters work on the
 * model held in a static field, and writing to disk goes through Save, which DeleteAll also calls.
 */
using System;
using System.IO;
using UnityEngine;

namespace com.norriria.fenlera
{
    public class XPlayerPrefs
    {
        /// <summary>
        /// Only the file name is fixed here. The directory comes from GetSaveDirectory at each load
        /// and save, so the full path is the files directory joined with this name.
        /// </summary>
        private const string SaveFileName = "xplayerprefs.sav";
        /// <summary>
        /// Guards the one-time setup in PreCheckSaveData. saveModel stays null until that setup
        /// runs, so no method may touch it without calling PreCheckSaveData first.
        /// </summary>
        private static bool isLoaded = false;
        private static XPlayerPrefsSaveModel saveModel = null;

        /// <summary>
        /// Asks the current Unity activity for its internal files directory through JNI and returns
        /// that directory's canonical path. Each AndroidJavaObject is released by its using block,
        /// in reverse order of creation.
        /// </summary>
        public static string GetSaveDirectory()
        {
            using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var joActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (var joFilesDir = joActivity.Call<AndroidJavaObject>("getFilesDir"))
                    {
                        return joFilesDir.Call<string>("getCanonicalPath");
                    }
                }
            }
        }

        /// <summary>
        /// Same directory joined with SaveFileName. Load and Save below pass the two parts
        /// separately instead of using this.
        /// </summary>
        public static string GetSavePath()
        {
            return Path.Combine(GetSaveDirectory(), SaveFileName);
        }

        public static void Init()
        {
            PreCheckSaveData();
        }

        /// <summary>
        /// The flag is set only after LoadFromData returns. If loading throws, the next call
        /// repeats the whole block, including HookListener and a fresh model.
        /// </summary>
        private static void PreCheckSaveData()
        {
            if (!isLoaded)
            {
                XPlayerPrefsAppListener.Instance.HookListener();
                saveModel = new XPlayerPrefsSaveModel();
                saveModel.LoadFromData(GetSaveDirectory(), SaveFileName);
                isLoaded = true;
            }
        }

        /// <summary>
        /// Each TrySet method has one shape: make sure the model is loaded, forward to the model,
        /// and turn any exception into a logged message and a false result so it does not
        /// propagate.
        /// </summary>
        public static bool TrySetInt(string key, int value)
        {
            PreCheckSaveData();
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

        /// <summary>
        /// The plain setters discard the TrySet result, so a failed write shows up only in the log.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            TrySetInt(key, value);
        }

        public static int GetInt(string key, int defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetInt(key, defaultValue);
        }

        /// <summary>
        /// Without a default, a missing key reads as 0. The single-argument float, string and
        /// vector getters below fall back to 0, an empty string and the zero vector in the same
        /// way.
        /// </summary>
        public static int GetInt(string key)
        {
            PreCheckSaveData();
            return saveModel.GetInt(key, 0);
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
            return GetFloat(key, 0);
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
            return GetString(key, "");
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

        public static bool HasKey(string key)
        {
            PreCheckSaveData();
            return saveModel.HasKey(key);
        }
        
        /// <summary>
        /// Removes the key from the model but, unlike DeleteAll, does not call Save.
        /// </summary>
        public static void DeleteKey(string key)
        {
            PreCheckSaveData();
            saveModel.RemoveKey(key);
        }


        /// <summary>
        /// Clears the model and then persists the empty state at once through Save.
        /// </summary>
        public static void DeleteAll()
        {
            PreCheckSaveData();
            saveModel.DeleteAll();
            Save();
        }

        /// <summary>
        /// Writes the whole model to the files directory. The callback passed here only logs a line
        /// when the model invokes it.
        /// </summary>
        public static void Save()
        {
            PreCheckSaveData();
            saveModel.Save(GetSaveDirectory(), SaveFileName,
                () => { Debug.Log("XPlayerPref Data saved."); }
            );
        }
    }
}
