/*
 * Sets up room 8 each time its layout becomes active: it marks the view as not a detail view and
 * gathers the child objects into roomGO. It then wires clicks for going back to room 9, the back
 * door and control panel details and a front door hint, and finally applies saved quest flags to
 * the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using TMPro;
using DG.Tweening;

// クラスはここに。継承は【LayoutController】に
public class Room8Controller : LayoutController
{
	// ゲームマネージャー呼び出し用
	private GameManager gameManager;

	// アクティブになるレイアウトの参照を格納している変数
	// static で、プロパティで保持しているのは【ObjectController.ObjectGO】！
	static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

	// レイアウトがアクティブになった時の処理
	public override IEnumerator OnActiveLayout()
	{
		// 画面の初期化
		UserData.isDetail = false;

		// ―――シーン内に存在する【GameObject】を収集して変数に代入―――
		ObjectController.GetAllGameObject(this.gameObject);
		roomGO = ObjectController.ObjectGO;

		// GameManager
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		// （シーン遷移アローの表示切り替え）B
		gameManager.SetArrow("B");

		// アローボタン戻る (9)
		ClickEvent.SetOnClickEvent(roomGO["BackDoorOpen"], () =>
		{
			// The room number is stored in UserData as well as passed to ChangeRoom, so the
			// current room stays recorded after the switch.
			UserData.nowRoomNumber = 9;
			gameManager.ChangeRoom(UserData.nowRoomNumber);
		});

		// 【背面扉】
		ClickEvent.SetOnClickEvent(roomGO["BackDoor"], () =>
		{
			gameManager.ShowDetail("BackDoorQuest");
		});

		// 【操作盤】
		ClickEvent.SetOnClickEvent(roomGO["ControlPanel"], () =>
		{
			gameManager.ShowDetail("ControlPanelR8");
		});

		// 【正面扉の当たり判定】
		ClickEvent.SetOnClickEvent(roomGO["FrontDoorCollider"], () =>
		{
			gameManager.ShowTapText("MemoQuestClearBefore");
		});

		// フラグが真のオブジェクトの画像を、指定した画像に差し替える
		ChangeImagesByFlag();

		yield return null;
	}

	void ChangeImagesByFlag()
	{
		// メモクリア済みの場合、モニターを切り替え、閉じている扉を開けておく
		if (UserData.GetFlag("MemoQuestClear"))
		{
			roomGO["Monitor1"].SetActive(false);
			roomGO["Monitor2"].SetActive(true);

			// Hiding the collider removes the click that shows the MemoQuestClearBefore text once
			// the doors are drawn open.
			roomGO["FrontDoorCollider"].SetActive(false);

			// Only x and y are replaced and z is carried over from the current position, so for
			// example the left panel ends at (-160, 0, its old z).
			roomGO["FrontDoorLeft"].transform.localPosition = new Vector3(-160, 0, roomGO["FrontDoorLeft"].transform.localPosition.z);
			roomGO["FrontDoorRight"].transform.localPosition = new Vector3(140, 0, roomGO["FrontDoorRight"].transform.localPosition.z);
		}

		// 背面扉を開く済みの場合、背面扉を開けておく
		if (UserData.GetFlag("BackDoorQuestClear"))
		{
			roomGO["BackDoor"].SetActive(false);
			roomGO["BackDoorOpen"].SetActive(true);
		}
	}
}
