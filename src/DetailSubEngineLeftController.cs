using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Handles the left sub-engine close-up, where a stone plate is set into a hole. A click on the
/// hole runs UseItemStonePlate1, which tests the selected item, consumes it on a match, records
/// UseItemStonePlate1, shows the plate through ChangeImagesByFlag and starts the shine fade.
/// Because ChangeImagesByFlag also runs on activation, the placed plate stays visible whenever this
/// layout is shown again.
/// </summary>
public class DetailSubEngineLeftController : LayoutController {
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
    ClickEvent.SetOnClickEvent(roomGO["Hole"], () => { UseItemStonePlate1(); }, false);

    ChangeImagesByFlag();
    yield return null;
  }

  void ChangeImagesByFlag() {
    if (UserData.GetFlag("UseItemStonePlate1")) {
      roomGO["StonePlate"].SetActive(true);
    }
  }

  /// <summary>
  /// Acts only while UseItemStonePlate1 is unset. Item 6 is accepted. Items 11 and 19 get
  /// NotFitStonePlate, and anything else gets UseItemStonePlateBefore.
  /// </summary>
  void UseItemStonePlate1() {
    if (UserData.GetFlag("UseItemStonePlate1")) {
    }
    else {
      if (UserData.selectedItem == 6) {
        gameManager.UseItem(false);
        UserData.SetFlag("UseItemStonePlate1", true);
        gameManager.ShowTapText("UseItemStonePlate");
        ChangeImagesByFlag();
        MarkShine();
      }
      else {
        if (UserData.selectedItem == 11 || UserData.selectedItem == 19) {
          gameManager.ShowTapText("NotFitStonePlate");
        } else {
          gameManager.ShowTapText("UseItemStonePlateBefore");
        }
      }
    }
  }

  void MarkShine() {
    // Raises the mark's sprite alpha to 1 over one second, starting one second after the call.
    roomGO["PlateMarkShine"].GetComponent<SpriteRenderer>().DOFade(1f, 1f).SetDelay(1f);
  }
}
