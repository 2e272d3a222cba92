/*
 * Controls the room 4 scene: it marks a non-detail view, wires the door, the control panel, the
 * main engine, the three sub-engines and the quest panel, and then draws the room from flags.
 * Sub-engine clicks open close-ups whose plate flags feed back into this room's images. The door
 * leads to room 5 only after MisteryCircleQuestClear. All visual state is rebuilt from UserData
 * flags on each activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Room4Controller : LayoutController {
  static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
  GameManager gameManager;

  public override IEnumerator OnActiveLayout() {
    UserData.isDetail = false;
    ObjectController.GetAllGameObject(gameObject);
    roomGO = ObjectController.ObjectGO;

    gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    gameManager.SetArrow("B");

    ClickEvent.SetOnClickEvent(roomGO["Door"], () => {
      if (UserData.GetFlag("MisteryCircleQuestClear")) {
        // nowRoomNumber is set before ChangeRoom is called, and ChangeRoom receives that same
        // value, 5.
        UserData.nowRoomNumber = 5;
        gameManager.ChangeRoom(UserData.nowRoomNumber);
      } else {
        gameManager.ShowTapText("MisteryCircleQuestClearBefore");
      }
    }, false);

    ClickEvent.SetOnClickEvent(roomGO["ControlPanel"], () => { gameManager.ShowDetail("ControlPanelR4"); }, false);
    ClickEvent.SetOnClickEvent(roomGO["MainEngine"], () => { gameManager.ShowDetail("MainEngine"); }, false);
    // Each sub-engine opens its close-up only while its own plate flag is unset. Once the plate is
    // placed, a click does nothing.
    ClickEvent.SetOnClickEvent(roomGO["SubEngineCenter"], () => {
      if (UserData.GetFlag("UseItemStonePlate3")) {
      }
      else {
        gameManager.ShowDetail("SubEngineCenter");
      }
    }, false);
    ClickEvent.SetOnClickEvent(roomGO["SubEngineLeft"], () => {
      if (UserData.GetFlag("UseItemStonePlate1")) {
      }
      else {
        gameManager.ShowDetail("SubEngineLeft");
      }
    }, false);
    ClickEvent.SetOnClickEvent(roomGO["SubEngineRight"], () => {
      if (UserData.GetFlag("UseItemStonePlate2")) {
      }
      else {
        gameManager.ShowDetail("SubEngineRight");
      }
    }, false);
    ClickEvent.SetOnClickEvent(roomGO["QuestPanelCollider"], () => { gameManager.ShowDetail("MisteryCircleQuest"); }, false);
    // ButtonDelete is set here every time this layout activates with the quest already cleared.
    if (UserData.GetFlag("MisteryCircleQuestClear")) {
      UserData.SetFlag("ButtonDelete", true);
    }

    ChangeImagesByFlag();
    yield return null;
  }

  /// <summary>
  /// Each block switches objects only toward the flag-set state. An unset flag leaves them as the
  /// layout loaded them, except for the lever pair inside the UseItemLever block.
  /// </summary>
  void ChangeImagesByFlag() {
    if (UserData.GetFlag("UseItemAntenna")) {
      roomGO["ControlPanel1"].SetActive(false);
      roomGO["ControlPanel2"].SetActive(true);
    }
    if (UserData.GetFlag("UseItemStonePlate1")) {
      roomGO["SubEngineLeft1"].SetActive(false);
      roomGO["SubEngineLeft2"].SetActive(true);
    }
    if (UserData.GetFlag("UseItemStonePlate2")) {
      roomGO["SubEngineRight1"].SetActive(false);
      roomGO["SubEngineRight2"].SetActive(true);
    }
    if (UserData.GetFlag("MisteryCircleQuestClear")) {
      // Scaling both door halves to zero on x and y collapses them to nothing while leaving the
      // objects active.
      roomGO["DoorLeft"].transform.localScale = new Vector3(0f, 0f, 1f);
      roomGO["DoorRight"].transform.localScale = new Vector3(0f, 0f, 1f);
    }
    if (UserData.GetFlag("OnClickQuestPanel")) {
      roomGO["QuestPanel"].SetActive(false);
      roomGO["LeverHole1"].SetActive(true);
    }
    if (UserData.GetFlag("UseItemLever")) {
      roomGO["LeverHole1"].SetActive(false);
      // With UseItemLever set, LeverHole2 shows while OnClickLever is unset, and LeverHole3 shows
      // once it is set.
      if (!UserData.GetFlag("OnClickLever")) {
        roomGO["LeverHole2"].SetActive(true);
        roomGO["LeverHole3"].SetActive(false);
      }
      else {
        roomGO["LeverHole2"].SetActive(false);
        roomGO["LeverHole3"].SetActive(true);
      }
    }
    if (UserData.GetFlag("UseItemStonePlate3")) {
      roomGO["SubEngineCenter1"].SetActive(false);
      roomGO["SubEngineCenter2"].SetActive(true);
    }
  }
}
