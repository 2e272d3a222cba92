// ==============================
// 謎の魔法陣クエスト詳細画面
// ==============================
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a puzzle detail view where screws are removed with the driver (item 14 while "DeriverMinus"
/// is false), a lever (item 15) is fitted and toggled, and three panels are cycled to match a code.
/// Each panel click advances its value from 1 to 8, wrapping 8 back to 1, and saves it with
/// SetMisteryCircleQuestAnswer so SetImage can restore the panels on the next activation. ButtonOK
/// compares answer with correctAnswer; a mismatch shows "QuestFailure" and Reset returns every
/// panel to 1, while a match sets "MisteryCircleQuestClear", after which panel clicks are ignored
/// and ButtonOK closes the view.
/// </summary>
public class DetailMisteryCircleQuestController : LayoutController {
  // ゲームマネージャー
  GameManager gameManager;
  static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

  /// <summary>
  /// Index 0 is never changed or shown and stays 0 so it matches correctAnswer[0]; indices 1 to 3
  /// drive Panel1 to Panel3, each value 1 to 8 picking the sprite "DetailMisteryCircleQuest_Panel"
  /// plus that value.
  /// </summary>
  int[] answer = { 0, 1, 1, 1 };
  /// <summary>
  /// The target is Panel1 at 8, Panel2 at 3 and Panel3 at 6; the leading 0 only pairs with
  /// answer[0].
  /// </summary>
  int[] correctAnswer = { 0, 8, 3, 6 };

  /// <summary>
  /// Set false by a failed AnswerCheck and back to true only by Reset, which a failure always
  /// calls, so AnswerJudge reads the outcome of the latest check.
  /// </summary>
  bool isEpual = true;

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
    // ネジ下
    ClickEvent.SetOnClickEvent(roomGO["ScrewBottom"], () => {
      // 使ったアイテムがドライバーのプラスならネジを外す
      UseItemDriverPlus();
    });
    // ネジ上
    ClickEvent.SetOnClickEvent(roomGO["ScrewTop"], () => {
      // 使ったアイテムがドライバーのプラスならネジを外す
      UseItemDriverPlus();
    });
    // クエストの板
    ClickEvent.SetOnClickEvent(roomGO["QuestBaseCollider"], () => {
      // クエストパネルをクリックしたことを記録
      OnClickQuestPanel();
    });
    // レバー基盤左上
    ClickEvent.SetOnClickEvent(roomGO["LeverUp1"], () => {
      // 使ったアイテムがレバーならレバーセット
      UseItemLever();
    });
    // レバー基盤左上（レバーセット）
    ClickEvent.SetOnClickEvent(roomGO["LeverUp2"], () => {
      // レバーをクリックしたことを記録＆ロック解除
      OnClickLever();
    });
    // レバー
    ClickEvent.SetOnClickEvent(roomGO["LeverDown"], () => {
      // レバーをクリックしたことを記録＆ロック解除
      OnClickLever();
    });
    // クエストパネル
    for (int i = 1; i <= 3; i++) {
      // Each lambda captures its own copy; capturing the loop variable i would leave every handler
      // seeing its final value 4, which indexes past answer.
      int i_Copy = i;
      ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () => {
        // ON/OFFを変更する
        OnClickPanel(i_Copy);
      }, true); // 左クリック、右クリック有効
    }

    // 決定画像をクリック
    ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () => {
      // クリアしてる時解答できない
      if (UserData.GetFlag("MisteryCircleQuestClear") == false)
        // 回答チェック
        AnswerCheck();
      else
        gameManager.HideDetail();
    });

    // パネル画像を作成済みの画像に変更
    SetImage();

    // 背景画像とクリック可能なオブジェクトのスプライト画像をフラグに応じて変更
    ChangeImagesByFlag();

    yield return null;
  }

  void ChangeImagesByFlag() {
    // フラグが立っているものを非表示
    // 「×ボタン」に「もう調べたからいいや」があるなら「×ボタン」を消す
    if (UserData.GetFlag("ButtonDelete") == true) {
      roomGO["ButtonOK"].SetActive(false);
    }

    // 「マイナスのネジ」に「ドライバーのプラスを使用済み」があるなら「ネジ（取れた）」と「謎の魔法陣クエストの板（長方形のままの大きさ、クリック可能）」に変更
    if (UserData.GetFlag("UseItemDriverPlus") == true) {
      roomGO["ScrewBottom"].SetActive(false);
      roomGO["ScrewTop"].SetActive(false);
      roomGO["QuestBaseCollider"].SetActive(true);
    }

    // 「謎の魔法陣クエスト」に「データパネル見た」があるなら「謎の魔法陣クエスト」を消し、「謎の魔法陣クエストの板（タッチパネルが見える大きさになった）」「レバー（見えるようになったもの）」に変更
    if (UserData.GetFlag("OnClickQuestPanel") == true) {
      roomGO["Quest"].SetActive(false);
      roomGO["Lever"].SetActive(true);
    }

    // 「レバー基盤左上」さわった、「レバー基盤左上（レバーセット）」「レバー基盤左上（レバーセットがなくなった画像）」に変更
    if (UserData.GetFlag("UseItemLever") == true) {
      // LeverUp1 goes once the lever is fitted, and "OnClickLever" then picks LeverUp2 or
      // LeverDown, so each lever click flips between those two; before "UseItemLever" neither is
      // touched here.
      roomGO["LeverUp1"].SetActive(false);
      if (UserData.GetFlag("OnClickLever") == false) {
        roomGO["LeverUp2"].SetActive(true);
        roomGO["LeverDown"].SetActive(false);
      }
      else {
        roomGO["LeverUp2"].SetActive(false);
        roomGO["LeverDown"].SetActive(true);
      }
    }
  }

  // 使ったアイテムがドライバーのプラスならネジを外す
  void UseItemDriverPlus() {
    // 選択中のアイテムがドライバーのプラス以外なら
    if (UserData.selectedItem != 14)
      gameManager.ShowTapText("UseItemDriverBefore");
    // 選択中のアイテムがドライバーのマイナス
    else if (UserData.GetFlag("DeriverMinus") == true)
      // info「このドライバーはサイズが合わない。。。」を表示
      gameManager.ShowTapText("NotFitDriver");
    else {
      // アイテム削除
      gameManager.UseItem(true);
      // 「スクリュードライバーでプラスのネジを外した」フラグtrue
      UserData.SetFlag("UseItemDriverPlus", true);
      // 音再生
      Sound.PlaySE("driver", 1f);

      // 画像を変更
      ChangeImagesByFlag();
    }
  }

  // クエストパネルをクリックしたことを記録
  void OnClickQuestPanel() {
    // 「クエストパネルをクリックした」フラグtrue
    UserData.SetFlag("OnClickQuestPanel", true);
    // 画像を変更
    ChangeImagesByFlag();
  }

  // レバーをセットする
  void UseItemLever() {
    // 選択中のアイテムがレバー以外ならリターン
    if (UserData.selectedItem != 15)
      return;

    // アイテム削除
    gameManager.UseItem(false);
    // アイテム14のフラグをfalseにする
    gameManager.LostItem(14);
    // 「かばんのレバー使用済み」フラグtrue
    UserData.SetFlag("UseItemLever", true);
    // 音再生
    Sound.PlaySE("mono_in", 1f);

    // 画像を変更
    ChangeImagesByFlag();
  }

  // レバーをクリック
  void OnClickLever() {
    // レバー操作前
    if (UserData.GetFlag("OnClickLever") == false) {
      // 「クエストのレバーをクリックした」フラグtrue
      UserData.SetFlag("OnClickLever", true);
    }
    else {
      // 「クエストのレバーをクリックした」フラグfalse
      UserData.SetFlag("OnClickLever", false);
    }

    // info「カチ あかしに てごたえが あったぞ！」を表示
    gameManager.ShowTapText("OnClickLever");

    // 画像を変更
    ChangeImagesByFlag();
  }

  // 答えリセット
  void Reset() {
    // Index 0 is reset too so it still equals correctAnswer[0]; the loop then saves 1 for slots 1
    // to 3 and redraws each panel.
    answer = new int[] { 0, 1, 1, 1 };

    // 初期化した配列の内容をフラグに記録して、画像を変更
    for (int i = 1; i <= answer.Length - 1; i++) {
      UserData.SetMisteryCircleQuestAnswer(i, 1);
      roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite
              = GameManager.atlasSprite2.GetSprite("DetailMisteryCircleQuest_Panel" + answer[i]);
    }
    isEpual = true;
  }

  // 位置に合わせて画像をセット
  void SetImage() {
    for (int i = 1; i <= answer.Length - 1; i++) {
      // フラグのパネル状態取得
      if (UserData.GetMisteryCircleQuestAnswer(i) == 0) {
        // A saved 0 is stored as 1 before being copied, keeping answer within the 1 to 8 sprite
        // range.
        UserData.SetMisteryCircleQuestAnswer(i, 1);
      }

      // 状態を配列にコピー
      answer[i] = UserData.GetMisteryCircleQuestAnswer(i);
      roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite
              = GameManager.atlasSprite2.GetSprite("DetailMisteryCircleQuest_Panel" + answer[i]);
    }
  }

  // パネルをクリックしたら
  void OnClickPanel(int panelNumber) {
    // クリア済みなら解答できない
    if (UserData.GetFlag("MisteryCircleQuestClear") == true)
      return;

    // 音再生
    Sound.PlaySE("pyoko", 1f);

    // 配列に入っている状態（どこか）の1個増やす。だめなら1に。
    if (answer[panelNumber] < 8)
      answer[panelNumber] += 1;
    else
      answer[panelNumber] = 1;

    // フラグ記録
    UserData.SetMisteryCircleQuestAnswer(panelNumber, answer[panelNumber]);

    // 画像変更
    roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite
            = GameManager.atlasSprite2.GetSprite("DetailMisteryCircleQuest_Panel" + answer[panelNumber]);
  }

  // 位置がOK?
  void AnswerCheck() {
    // クリア済みなら解答できない
    if (UserData.GetFlag("MisteryCircleQuestClear") == true)
      return;

    // 音再生
    Sound.PlaySE("pyoko", 1f);

    // Walks all four entries, index 0 included, and stops at the first mismatch: answer {0, 8, 3,
    // 5} passes indices 0 to 2 and fails at index 3.
    for (int i = 0; i <= answer.Length - 1; i++) {
      // どこかが合ってない
      if (correctAnswer[i].Equals(answer[i]) == false) {
        // 不正解
        isEpual = false;
        break;
      }
    }

    // 不正解？正解？
    AnswerJudge();
  }

  // 不正解？正解？
  void AnswerJudge() {
    // 不正解なら
    if (isEpual == false) {
      // info「上手く読み込めませんでした。」を表示
      gameManager.ShowTapText("QuestFailure");
      // クエストリセット
      Reset();
    }
    // 正解なら
    else {
      // クリアフラグをtrue
      UserData.SetFlag("MisteryCircleQuestClear", true);

      // info「OK　かばんにレバーがあったなあ」を表示
      gameManager.ShowTapText("QuestClear");
    }
  }
}
