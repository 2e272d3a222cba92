/*
 * Sets up the Moai close-up: it marks the game as in a detail view, collects this layout's objects
 * by name, and wires a close button and a stone plate panel that only shows a text. The panel is
 * hidden once GetItemStonePlatePanel is set, so an item taken in room 5 does not reappear here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DetailMoaiController : LayoutController {
  static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
  GameManager gameManager;

  public override IEnumerator OnActiveLayout() {
    UserData.isDetail = true;
    ObjectController.GetAllGameObject(gameObject);
    // roomGO is reassigned from ObjectController.ObjectGO right after GetAllGameObject runs on
    // this layout. Every name looked up below must exist, or the Dictionary indexer throws
    // KeyNotFoundException.
    roomGO = ObjectController.ObjectGO;
    ObjectController.HideDictionary();

    gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    gameManager.SetArrow("");

    ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => { gameManager.HideDetail(); Sound.PlaySE("pyoko"); }, false);
    ClickEvent.SetOnClickEvent(roomGO["StonePlatePanel"], () => { gameManager.ShowTapText("GravityStonePlatePanel"); }, false);

    ChangeImagesByFlag();
    yield return null;
  }

  void ChangeImagesByFlag() {
    if (UserData.GetFlag("GetItemStonePlatePanel")) {
      roomGO["StonePlatePanel"].SetActive(false);
    }
  }
}
