// ==============================
// ディスプレイ詳細画面
// ==============================
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Shows the display detail view for the working screen: after the shared setup it wires the close
/// button and a display click that only shows the "OnClickMonitorR4" tap text.
/// </summary>
public class DetailMonitorR4Controller : LayoutController {

  // ゲームマネージャー
  GameManager gameManager;
  static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

  public override IEnumerator OnActiveLayout() {
    // 詳細画面を表示している
    UserData.isDetail = true;
    // 背景画像とクリック可能なオブジェクトを格納
    ObjectController.GetAllGameObject(gameObject);
    roomGO = ObjectController.ObjectGO;
    // オブジェクトの表示状態をディクショナリに保存
    ObjectController.HideDictionary();

    // ゲームマネージャースクリプトを取得
    gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    gameManager.SetArrow("");

    //×ボタン
    ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => {
      // 詳細画面を非表示にする
      gameManager.HideDetail();
      Sound.PlaySE("pyoko", 1f);
    });
    // ディスプレイ（通常）
    ClickEvent.SetOnClickEvent(roomGO["Monitor"], () => {
      // 文字「ディスプレイは●●が起こったみたいだ。」を表示
      gameManager.ShowTapText("OnClickMonitorR4");
    });

    // 背景画像とクリック可能なオブジェクトのスプライト画像をフラグに応じて変更
    ChangeImagesByFlag();

    yield return null;
  }

  /// <summary>
  /// Empty, so the call at the end of OnActiveLayout changes nothing; no flag alters this view.
  /// </summary>
  void ChangeImagesByFlag() {
  }
}
