// ==============================
// 3番目の部屋
// ==============================
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets up the third room's main view, routing clicks to room changes, detail views or tap texts
/// through GameManager. Unlike the detail layouts it sets isDetail to false, passes "N" to SetArrow
/// and does not call HideDictionary. The left door opens the "ExperimentQuest" detail until
/// "ExperimentQuestClear" is set and only then moves to room 2, while ChangeImagesByFlag swaps
/// objects as items are taken and a stone plate is placed.
/// </summary>
public class Room3Controller : LayoutController {

  // ゲームマネージャー
  GameManager gameManager;
  static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

  public override IEnumerator OnActiveLayout() {

    // 詳細画面を表示していない
    UserData.isDetail = false;
    // 背景画像とクリック可能なオブジェクトを格納
    ObjectController.GetAllGameObject(gameObject);
    roomGO = ObjectController.ObjectGO;

    // ゲームマネージャースクリプトを取得
    gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    gameManager.SetArrow("N");

    // 前の部屋のワープエリア
    ClickEvent.SetOnClickEvent(roomGO["WarpAreaRight"], () => {
      // 部屋番号変更
      UserData.nowRoomNumber = 1;
      // The room number is stored before ChangeRoom and the same value is passed, so the saved
      // room and the shown room stay in step.
      gameManager.ChangeRoom(UserData.nowRoomNumber);
    });
    // 新しい部屋のワープエリア
    ClickEvent.SetOnClickEvent(roomGO["WarpAreaLeft2"], () => {
      // 部屋番号変更
      UserData.nowRoomNumber = 7;
      gameManager.ChangeRoom(UserData.nowRoomNumber);
    });

    // 実験準備室に移動するドア
    ClickEvent.SetOnClickEvent(roomGO["DoorLeft"], () => {
      // 実験クエストクリアしているか判定
      if (UserData.GetFlag("ExperimentQuestClear") == false)
        // 実験準備準備室の説明
        gameManager.ShowDetail("ExperimentQuest");
      else {
        // 部屋番号変更
        UserData.nowRoomNumber = 2;
        gameManager.ChangeRoom(UserData.nowRoomNumber);
      }
    });
    // 製図室に移動するドア
    ClickEvent.SetOnClickEvent(roomGO["DoorRight"], () => {
      // 部屋番号変更
      UserData.nowRoomNumber = 4;
      gameManager.ChangeRoom(UserData.nowRoomNumber);
    });
    // 操作用のパネル
    ClickEvent.SetOnClickEvent(roomGO["ControlPanel"], () => {
      // 詳細画面表示
      gameManager.ShowDetail("ControlPanelR3");
    });
    // テーブル左
    ClickEvent.SetOnClickEvent(roomGO["ObjectLeft"], () => {
      // 詳細画面表示
      gameManager.ShowDetail("ObjectLeft");
    });
    // テーブル右
    ClickEvent.SetOnClickEvent(roomGO["ObjectRight"], () => {
      // 詳細画面表示
      gameManager.ShowDetail("ObjectRight");
    });
    // 石版とアンテナの飾り箱
    ClickEvent.SetOnClickEvent(roomGO["Showcase"], () => {
      // 詳細画面表示
      gameManager.ShowDetail("Showcase");
    });
    // 新しい部屋のワープエリア、エネルギー切れを表示
    ClickEvent.SetOnClickEvent(roomGO["WarpAreaLeft1"], () => {
      // 赤い警告を点灯させ、info「エネルギー切れ」を表示
      gameManager.ShowTapText("PowerOFF");
    });

    // 白猫
    ClickEvent.SetOnClickEvent(roomGO["WhiteCat"], () => {
      // 猫の鳴き声
      gameManager.ShowTapText("OnClickWhiteCatR3");
    });

    // 背景画像とクリック可能なオブジェクトのスプライト画像をフラグに応じて変更
    ChangeImagesByFlag();

    yield return null;
  }

  public void ChangeImagesByFlag() {
    // フラグが立っているものを非表示
    // 「右テーブルの物体」に「アンテナ」があるなら「アンテナ(右テーブル非表示版)」「スパナ」に変更
    if (UserData.GetFlag("GetItemAntenna") == true) {
      roomGO["ObjectRight1"].SetActive(false);
      roomGO["ObjectRight2"].SetActive(true);
    }

    // 「石版とアンテナの飾り箱」に「石版」がないなら「石版とアンテナの飾り箱(なし版)」に変更
    if (UserData.GetFlag("GetItemStonePlate") == true) {
      roomGO["Showcase1"].SetActive(false);
      roomGO["Showcase2"].SetActive(true);
    }

    // 「新しい部屋のエリア(石版セットしていない版)」に「石版セットしている」がないなら「新しい部屋のエリア(石版セットした版」に変更
    if (UserData.GetFlag("UseItemStonePlate1") == true) {
      // WarpAreaLeft1 answers clicks with the "PowerOFF" text; swapping it for WarpAreaLeft2
      // replaces that handler with the move to room 7.
      roomGO["WarpAreaLeft1"].SetActive(false);
      roomGO["WarpAreaLeft2"].SetActive(true);
    }

    // 「白猫」の「確率変動白猫なし」があるなら「白猫」を消す
    if (UserData.GetFlag("FirstVisitR7") == true) {
      // While "FirstVisitR7" is set the white cat is hidden, so its "OnClickWhiteCatR3" text can
      // no longer be reached here.
      roomGO["WhiteCat"].SetActive(false);
    }
  }
}
