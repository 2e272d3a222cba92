/*
 * Static sound manager. Initialize builds a persistent parent object and three name-keyed tables
 * for BGM, effects and voices, and it must run before any play or stop call because the tables are
 * null until then. Each play call creates a child GameObject with a SoundPlayer and a clip loaded
 * from Resources; stop calls fade players out and drop them from the table. Only one BGM and one
 * voice stay in their tables, and playing an effect also silences voices. The on/off switch mutes
 * AudioListener globally and is saved in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
public class Sound : MonoBehaviour
{
    /// <summary>
    /// This value is multiplied into each clip's volume when the clip starts, so changing it later
    /// does not affect players already running.
    /// </summary>
    public static float masterVolume = 1;
    static bool _isEnable = true;
    static Transform parent;
    static Dictionary<string, SoundPlayer> BGM;
    static Dictionary<string, SoundPlayer> SE;
    static Dictionary<string, SoundPlayer> Voice;
    public static bool isLipAnimation = false;
    static bool isInitialized = false;

    public static bool isEnable { get { return _isEnable; } }

    /// <summary>SEManager初期化</summary>
    public static void Initialize()
    {
        // A second call returns early, so the Sound object and the tables are created once per
        // run.
        if (isInitialized)
        {
            return;
        }
        
        var soundObject = new GameObject("Sound");
        parent = soundObject.transform;
        // The Sound object is kept across scene loads, so players parented here keep playing
        // through LayoutController.ChangeScene.
        DontDestroyOnLoad(soundObject);
        BGM = new Dictionary<string, SoundPlayer>();
        SE = new Dictionary<string, SoundPlayer>();
        Voice = new Dictionary<string, SoundPlayer>();

        // A missing key defaults to 1, so sound starts enabled on first launch.
        _isEnable = PlayerPrefs.GetInt("Sound_enable", 1) == 1;

        if (!_isEnable)
        {
            AudioListener.volume = 0;
        }

        isInitialized = true;
    }

    /// <summary>BGM再生</summary>
    /// <param name="fileName">ファイル名</param>
    /// <param name="volume">ボリューム</param>
    public static void PlayBGM(string fileName, float volume = 1.0f)
    {
        // 重複防止
        if (BGM.ContainsKey(fileName))
        {
            return;
        }

        // BGMストップ
        StopBGM(0.2f);

        var soundObject = new GameObject("BGM_" + fileName);
        soundObject.transform.parent = parent;
        BGM[fileName] = soundObject.AddComponent<SoundPlayer>();
        BGM[fileName].Play(Resources.Load("Sounds/BGM/" + fileName) as AudioClip, volume, true);
    }

    /// <summary>BGM停止</summary>
    public static void StopBGM(float fadeTime = 0.5f)
    {
        foreach (var a in BGM)
            a.Value.FadeOut(fadeTime);
        // A new table replaces the old one, and each fading player destroys its own object once
        // its fade completes.
        BGM = new Dictionary<string, SoundPlayer>();
    }

    /// <summary>SE再生</summary>
    /// <param name="fileName">ファイル名</param>
    /// <param name="volume">ボリューム</param>
    public static void PlaySE(string fileName, float volume = 1.0f)
    {
        StopSE(fileName);
        StopAllVoice();
        var soundObject = new GameObject("SE_" + fileName);
        soundObject.transform.parent = parent;
        SE[fileName] = soundObject.AddComponent<SoundPlayer>();
        SE[fileName].Play(Resources.Load("Sounds/SE/" + fileName) as AudioClip, volume, false);
    }

    /// <summary>SE停止</summary>
    public static void StopSE(string fileName)
    {
        // Unknown names are tolerated, as are entries whose player already destroyed itself after
        // finishing, which Unity's null check reports as null.
        if (!SE.ContainsKey(fileName)) return;

        if (SE[fileName] != null)
        {
            SE[fileName].FadeOut(0.5f);
        }
        SE.Remove(fileName);
    }

    /// <summary>全てのSE停止</summary>
    public static void StopAllSE()
    {
        foreach (var a in SE)
        {
            if (a.Value == null) continue;

            a.Value.FadeOut(0.5f);
        }
        SE = new Dictionary<string, SoundPlayer>();
    }

    /// <summary>ボイス再生</summary>
    /// <param name="characterName">キャラクター名</param>
    /// <param name="fileName">ファイル名</param>
    /// <param name="volume">ボリューム</param>
    public static void PlayVoice(string characterName, string fileName, float volume = 1.0f)
    {
        // Only one voice entry survives, whatever characterName it was stored under.
        StopAllVoice();
        var soundObject = new GameObject("Voice_" + fileName);
        soundObject.transform.parent = parent;
        Voice[characterName] = soundObject.AddComponent<SoundPlayer>();
        Voice[characterName].Play(Resources.Load("Sounds/Voise/" + fileName) as AudioClip, volume, false);
        // Cleared when any non-looping clip, effect or voice, finishes playing, or voices stop.
        isLipAnimation = true;
    }

    /// <summary>ボイス停止</summary>
    public static void StopVoice(string characterName)
    {
        if (!Voice.ContainsKey(characterName)) return;

        if (Voice[characterName] != null)
        {
            Voice[characterName].FadeOut(0);
        }
        Voice.Remove(characterName);
        isLipAnimation = false;
    }

    /// <summary>全てのボイス停止</summary>
    public static void StopAllVoice()
    {
        foreach (var a in Voice)
        {
            if (a.Value == null) continue;
            a.Value.FadeOut(0);
        }
        Voice = new Dictionary<string, SoundPlayer>();
        isLipAnimation = false;
        
    }

    // <summary>全てのサウンド停止</summary>
    public static void StopAllSound()
    {
        StopBGM(0.5f);
        StopAllSE();
        StopAllVoice();
    }

    /// <summary>
    /// Unmuting changes only AudioListener.volume; masterVolume and per-clip volumes stay as they
    /// were.
    /// </summary>
    public static void SetSoundEnable()
    {
        _isEnable = true;
        AudioListener.volume = 1;
        Debug.Log("音出る");
        PlayerPrefs.SetInt("Sound_enable", 1);
    }

    public static void SetSoundDisable()
    {
        _isEnable = false;
        AudioListener.volume = 0;
        Debug.Log("音出ない");
        PlayerPrefs.SetInt("Sound_enable", 0);
    }
}
