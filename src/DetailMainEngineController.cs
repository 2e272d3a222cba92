// ==============================
// メインエンジン詳細画面
// ==============================
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the main engine detail view as a three-step sequence: a flat-head driver opens the lower
/// board, a click exposes the lever, and a further click takes the lever as item 15. Each step sets
/// a flag named after its handler and calls ChangeImagesByFlag, which applies the flags in order so
/// the Lever1 to Lever4 objects show the current stage. Setup follows the same order as the other
/// detail layouts: gather objects into roomGO, save their visibility, fetch GameManager, wire
/// clicks, then apply flags.
/// </summary>
public class DetailMainEngineController : LayoutController {

  // ゲームマネージャー
  GameManager gameManager;
  static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

  public override IEnumerator OnActiveLayout() {

    // 詳細画面を表示している
    UserData.isDetail = true;
    // 背景画像とクリック可能なオブジェクトを格納
    ObjectController.GetAllGameObject(gameObject);
    // Reassigned on every activation so this class's static field points at this layout's objects;
    // the click handlers and ChangeImagesByFlag all look objects up here by name.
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
    // 下のメインエンジンの基盤（レバーがセットされてないもの）
    ClickEvent.SetOnClickEvent(roomGO["Lever1"], () => {
      // 使ったアイテムがドライバーのマイナスなら開く
      UseItemDriverMinus();
    });
    // 下のメインエンジンの基盤（レバーがセットされていないもの）（中の部品が見えてる）
    ClickEvent.SetOnClickEvent(roomGO["Lever2"], () => {
      // 上のメインエンジンの基盤をクリックしたことを記録
      OnClickMainEnginePlate();
    });
    // 基盤にセットされたレバー
    ClickEvent.SetOnClickEvent(roomGO["Lever3"], () => {
      // アイテム「レバー」を取得し、クリアフラグtrue
      GetItemLever();
    });

    // 背景画像とクリック可能なオブジェクトのスプライト画像をフラグに応じて変更
    ChangeImagesByFlag();

    yield return null;
  }

  /// <summary>
  /// The checks run in order and each later flag hides what the earlier one showed: with all three
  /// flags set, Lever2 and Lever3 are switched on and then off again, leaving Lever4 shown and
  /// Lever1 hidden.
  /// </summary>
  void ChangeImagesByFlag() {
    // フラグが立っているものを非表示
    // 「下の基盤（レバー未セット）」に「スクリュードライバー使用済み」があるなら「下の基盤（レバー未セット）（内部パーツむき出し）」に変更
    if (UserData.GetFlag("UseItemDriverMinus") == true) {
      roomGO["Lever1"].SetActive(false);
      roomGO["Lever2"].SetActive(true);
    }

    // 「下の基盤（レバー未セット）（内部パーツむき出し）」に「メインエンジンの基盤をクリック」があるなら「下の基盤（レバー未セット）（メインエンジンの基盤消失）」に変更
    if (UserData.GetFlag("OnClickMainEnginePlate") == true) {
      roomGO["Lever2"].SetActive(false);
      roomGO["Lever3"].SetActive(true);
    }

    // レバーをセットしたメインエンジンの基盤にメインエンジンの基盤消失
    if (UserData.GetFlag("GetItemLever") == true) {
      roomGO["Lever3"].SetActive(false);
      roomGO["Lever4"].SetActive(true);
    }
  }

  // 使ったアイテムがドライバーのマイナスなら基盤を開く
  void UseItemDriverMinus() {
    // 選択中のアイテムがドライバーのマイナス以外なら
    if (UserData.selectedItem != 14)
      gameManager.ShowTapText("UseItemDriverBefore");
    // 選択中のアイテムがドライバーのプラス
    else if (UserData.GetFlag("DeriverMinus") == false)
      // info「このドライバーはサイズが合わない。。。」を表示
      gameManager.ShowTapText("NotFitDriver");
    else {
      // アイテム削除
      gameManager.UseItem(true);
      // 「スクリュードライバーでマイナスのネジを外した」フラグtrue
      UserData.SetFlag("UseItemDriverMinus", true);
      // 音再生
      Sound.PlaySE("driver", 1f);

      // 画像を変更
      ChangeImagesByFlag();
    }
  }

  // 基盤をクリックしたことを記録
  void OnClickMainEnginePlate() {
    // 「基盤をクリックした」フラグをtrue
    UserData.SetFlag("OnClickMainEnginePlate", true);
    // 画像を変更
    ChangeImagesByFlag();
  }

  // アイテム「レバー」を取得
  void GetItemLever() {
    // アイテムカウントをチェック
    if (UserData.GetFlag("ItemMax"))
    {
      // While the "ItemMax" flag is set the lever is not taken and no flag changes, so Lever3
      // stays in place and the click can be repeated later.
      gameManager.IsItemMax();
    }
    else
    {
      // アイテム「レバー」の取得フラグを立てる
      gameManager.GetItem(15, true);
      // 「レバを外した」フラグをtrue
      UserData.SetFlag("GetItemLever", true);
      // info「レバーを外した」を表示
      gameManager.ShowTapText("GetItemLever");
      // 画像を変更
      ChangeImagesByFlag();
    }
  }
}
