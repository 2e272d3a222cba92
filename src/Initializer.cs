/*
 * Sets up shared state when it first runs. It restores the time scale, records the system
 * language, creates the ad and video objects and the blackout prefab and keeps them across scene
 * loads, initialises Sound, and then destroys its own GameObject. The static isInitialized flag
 * outlives scene changes, so any later instance returns before creating duplicates.
 */
using UnityEngine;

/// <summary>
/// 全てのシーン共通初期化シーン
/// </summary>
public class Initializer : MonoBehaviour
{
  /*================================================================================
    定数・定義
    ================================================================================*/

  /// <summary>
  /// 動作確認プラットフォーム種別 */
  public enum PlatformMode
  {
    /// <summary>Unityからの起動 */
    Auto,
    /// <summary>Unityエディタ上 */
    Editor,
    /// <summary>Android端末 */
    Android,
    /// <summary>iOS端末 */
    iOS,
    
  }

  /*================================================================================
    プロパティ
    ================================================================================*/

  /// <summary>初期化完了判定</summary>
  public static bool isInitialized = false;

  /// <summary>言語</summary>
  public static string language;

  /// <summary>プラットフォームモード */
  public static Initializer.PlatformMode platformMode
  {
    set
    {
      _platformMode = value;
    }
    get
    {
      return PlatformMode.Android;
    }
  }

    /*================================================================================
    データメンバー
    ================================================================================*/

  /// <summary>プラットフォームモード */
  private static Initializer.PlatformMode _platformMode = PlatformMode.Auto;

  /*================================================================================
    モジュール関数
    ================================================================================*/

  /*--------------------------------------------------------------------------------
  * Start
  --------------------------------------------------------------------------------*/
  /// <summary>
  /// アプリケーションの初期処理（MonoBehaviourオーバーライド）。
  /// static領域を初期化する。
  /// </summary>
  void Start ()
  {
        if (isInitialized == true)
        {
            return;
        }
    // A timeScale of 1 is normal speed, so tweens and timed updates run at full rate from the
    // start.
    Time.timeScale = 1f;
    // Stores the SystemLanguage enum name, such as "Japanese" or "English".
    language = Application.systemLanguage.ToString();
    isInitialized = true;

    GameObject adController = new GameObject("AdController");
    adController.AddComponent<AdController>();
    // DontDestroyOnLoad keeps these objects alive across scene loads. Because the isInitialized
    // guard lets this code run once, one of each exists.
    DontDestroyOnLoad(adController);

    GameObject videoScript = new GameObject("VideoScript");
    videoScript.AddComponent<VideoScript>();
    DontDestroyOnLoad(videoScript);


    GameObject blackOut = Instantiate(Resources.Load("Prefabs/BlackOut")) as GameObject;
    DontDestroyOnLoad(blackOut);

    Sound.Initialize();

    Destroy(this.gameObject);

  }
}
