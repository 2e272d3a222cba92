/*
 * Controls the room 5 scene: it wires the Moai, the tool box, a stone plate panel and a memo
 * pickup, and then draws the room from flags. The two pickups share the same pattern. Each guards
 * on ItemMax, grants an item number, sets its flag, shows a text and redraws through
 * ChangeImagesByFlag. OnClickLever decides which of the two gravity objects is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class Room5Controller : LayoutController {
  static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
  GameManager gameManager;

  public override IEnumerator OnActiveLayout() {
    UserData.isDetail = false;
    ObjectController.GetAllGameObject(gameObject);
    roomGO = ObjectController.ObjectGO;

    gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    gameManager.SetArrow("B");

    // The Moai close-up opens only while OnClickLever is unset. After that, the click is ignored.
    ClickEvent.SetOnClickEvent(roomGO["Moai1"], () => {
      if (UserData.GetFlag("OnClickLever")) {
      }
      else {
        gameManager.ShowDetail("Moai");
      }
    }, false);
    ClickEvent.SetOnClickEvent(roomGO["ToolBox1"], () => { gameManager.ShowDetail("ToolBox"); }, false);
    ClickEvent.SetOnClickEvent(roomGO["StonePlatePanel"], () => { GetItemStonePlatePanel(); }, false);
    ClickEvent.SetOnClickEvent(roomGO["Mouse1"], () => { GetItemMemo(); }, false);

    ChangeImagesByFlag();
    yield return null;
  }

  void ChangeImagesByFlag() {
    // Exactly one of Gravity and ZeroGravity is active after this if/else, whichever state
    // OnClickLever is in.
    if (!UserData.GetFlag("OnClickLever")) {
      roomGO["Gravity"].SetActive(true);
      roomGO["ZeroGravity"].SetActive(false);
    }
    else {
      roomGO["Gravity"].SetActive(false);
      roomGO["ZeroGravity"].SetActive(true);
    }
    // Taking the plate panel also swaps Moai1 for Moai3. Because Moai1 is deactivated, the click
    // on Moai1 wired above can no longer be reached from this layout.
    if (UserData.GetFlag("GetItemStonePlatePanel")) {
      roomGO["StonePlatePanel"].SetActive(false);
      roomGO["Moai1"].SetActive(false);
      roomGO["Moai3"].SetActive(true);
    }
    if (UserData.GetFlag("GetItemMemo")) {
      roomGO["Mouse1"].SetActive(false);
      roomGO["Mouse2"].SetActive(true);
    }
  }

  void GetItemStonePlatePanel() {
    // The ItemMax check comes first, so a full inventory leaves item 16 and its flag untouched and
    // the panel still clickable.
    if (UserData.GetFlag("ItemMax")) {
      gameManager.IsItemMax();
    }
    else {
      gameManager.GetItem(16);
      UserData.SetFlag("GetItemStonePlatePanel", true);
      gameManager.ShowTapText("GetItemStonePlatePanel");
      ChangeImagesByFlag();
    }
  }

  void GetItemMemo() {
    if (UserData.GetFlag("ItemMax")) {
      gameManager.IsItemMax();
    }
    else {
      // Item 21 is granted, and GetItemMemo then swaps Mouse1 for Mouse2 through
      // ChangeImagesByFlag.
      gameManager.GetItem(21);
      UserData.SetFlag("GetItemMemo", true);
      gameManager.ShowTapText("GetItemMemo");
      ChangeImagesByFlag();
    }
  }
}
