// ==============================
// 操作用のパネル
// ==============================
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Builds the detail view of a control panel where an antenna can be fitted into a display hole,
/// which swaps the broken display for a working one. OnActiveLayout gathers this layout's objects
/// into roomGO, wires the click handlers, then calls ChangeImagesByFlag so saved flags restore the
/// right sprites. Using the antenna sets "UseItemAntenna" and then MonitorChange sets
/// "MonitorChange", fades the broken display and re-runs ChangeImagesByFlag after a delay through
/// Invoke by name.
/// </summary>
public class DetailControlPanelR4Controller : LayoutController {

  // ゲームマネージャー
  GameManager gameManager;
  /// <summary>
  /// Static, so it is shared by every instance of this class and reassigned from
  /// ObjectController.ObjectGO on each activation; an object name missing from it makes the indexer
  /// throw KeyNotFoundException.
  /// </summary>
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
    ClickEvent.SetOnClickEvent(roomGO["Monitor2"], () => {
      // 詳細画面を表示する
      gameManager.ShowDetail("MonitorR4");
    });
    // ディスプレイ（穴）
    ClickEvent.SetOnClickEvent(roomGO["MonitorHole"], () => {
      // 使ったアイテムがアンテナならディスプレイに設置
      UseItemAntenna();
    });
    // ディスプレイ（故障状態）
    ClickEvent.SetOnClickEvent(roomGO["Monitor1"], () => {
      // info「スクリーンはバラバラなものが映ってわからない・・・」を表示
      gameManager.ShowTapText("OnClickMonitorSandstorm");
    });

    // 背景画像とクリック可能なオブジェクトのスプライト画像をフラグに応じて変更
    ChangeImagesByFlag();

    yield return null;
  }

  void ChangeImagesByFlag() {
    // フラグが立っているものを非表示
    // 「ディスプレイの穴」に「アンテナ使用済み」があるなら「ディスプレイの穴（ディスプレイに設置済み）」に変更
    if (UserData.GetFlag("UseItemAntenna") == true) {
      roomGO["MonitorHole"].SetActive(false);
      roomGO["MonitorAntenna"].SetActive(true);
    }

    // 「ディスプレイ(乱れ・故障状態)」に「アンテナをディスプレイの穴に設置？」があるなら「ディスプレイ(初期状態」に変更
    if (UserData.GetFlag("MonitorChange") == true) {
      roomGO["Monitor1"].SetActive(false);
      roomGO["Monitor2"].SetActive(true);
    }
  }

  // 使ったアイテムがアンテナならディスプレイに設置
  void UseItemAntenna() {
    // 選択中のアイテムがアンテナ以外ならリターン
    if (UserData.selectedItem != 2)
      return;

    // アイテム削除
    gameManager.UseItem(false);
    // 「アンテナをディスプレイの穴に設置済み」フラグtrue
    UserData.SetFlag("UseItemAntenna", true);
    // 音再生
    Sound.PlaySE("mono_in", 1f);

    // 画像を変更
    ChangeImagesByFlag();
    // Runs after ChangeImagesByFlag, so the hole-to-antenna swap shows at once while the display
    // swap waits for the fade.
    MonitorChange();
  }

  /// <summary>
  /// Monitor2 is shown underneath while Monitor1 fades to transparent over 1 second; the 1.2 second
  /// Invoke then hides Monitor1 through ChangeImagesByFlag, 0.2 seconds after the fade ends. Invoke
  /// finds the method by its name string, so renaming ChangeImagesByFlag would stop this delayed
  /// call.
  /// </summary>
  void MonitorChange() {
    // 「アンテナをディスプレイの穴に設置」フラグtrue
    UserData.SetFlag("MonitorChange", true);
    // ディスプレイ（通常）を表示
    roomGO["Monitor2"].SetActive(true);
    // ディスプレイ（故障状態）を1秒かけてフェードアウト
    roomGO["Monitor1"].GetComponent<SpriteRenderer>().DOFade(0, 1f);
    // 1.2秒後に画像を変更
    Invoke("ChangeImagesByFlag", 1.2f);
  }
}
