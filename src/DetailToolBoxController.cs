using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Runs the tool box close-up. A click on the closed door sets ToolBoxDoorOpen, and a click on the
/// revealed driver adds item 14 unless ItemMax is set. Both actions write a flag and then call
/// ChangeImagesByFlag, which also rebuilds the visible state from the flags on every activation.
/// </summary>
public class DetailToolBoxController : LayoutController {
  static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
  GameManager gameManager;

  public override IEnumerator OnActiveLayout() {
    UserData.isDetail = true;
    ObjectController.GetAllGameObject(gameObject);
    roomGO = ObjectController.ObjectGO;
    ObjectController.HideDictionary();

    gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    gameManager.SetArrow("");

    ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => { gameManager.HideDetail(); Sound.PlaySE("pyoko"); }, false);
    ClickEvent.SetOnClickEvent(roomGO["DoorClose"], () => { ToolBoxDoorOpen(); }, false);
    ClickEvent.SetOnClickEvent(roomGO["Driver"], () => { GetItemDriver(); }, false);

    ChangeImagesByFlag();
    yield return null;
  }

  /// <summary>
  /// The order matters. The door block turns Driver on, and the later GetItemDriver block turns it
  /// off again, so after pickup the driver stays hidden even with the door open.
  /// </summary>
  void ChangeImagesByFlag() {
    if (UserData.GetFlag("ToolBoxDoorOpen")) {
      roomGO["DoorClose"].SetActive(false);
      roomGO["DoorOpen"].SetActive(true);
      roomGO["Driver"].SetActive(true);
    }
    if (UserData.GetFlag("GetItemDriver")) {
      roomGO["Driver"].SetActive(false);
    }
  }

  void ToolBoxDoorOpen() {
    UserData.SetFlag("ToolBoxDoorOpen", true);
    ChangeImagesByFlag();
  }

  void GetItemDriver() {
    // When ItemMax is set, nothing is granted and no flag changes, so the driver remains
    // clickable.
    if (UserData.GetFlag("ItemMax")) {
      gameManager.IsItemMax();
    }
    else {
      gameManager.GetItem(14);
      UserData.SetFlag("GetItemDriver", true);
      gameManager.ShowTapText("GetItemDriver");
      ChangeImagesByFlag();
    }
  }
}
