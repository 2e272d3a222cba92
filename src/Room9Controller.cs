/*
 * Sets up room 9 each time its layout becomes active: it gathers child objects into roomGO, wires
 * the three hangar doors and both white cat states, resets the door flags, marks the first visit
 * and then applies saved flags. Each door needs two clicks. The first click sets its open flag,
 * plays a sound and tweens both door halves shut along x. The second stores a hangar number and
 * opens the Hangar detail view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using TMPro;
using DG.Tweening;

// クラスはここに。継承は【LayoutController】に
public class Room9Controller : LayoutController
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

		// （シーン遷移アローの表示切り替え）
		gameManager.SetArrow("B");

		// 【中央扉】
		ClickEvent.SetOnClickEvent(roomGO["DoorCenter"], () =>
		{
			// The open flag is read before CenterDoorOpen sets it, so the first click only opens
			// the door and the next one enters hangar 1.
			if (!UserData.GetFlag("CenterDoorOpen"))
			{
				CenterDoorOpen();
			}
			else
			{
				UserData.hangarNumber = 1;
				gameManager.ShowDetail("Hangar");
			}
		});

		// 【左扉】
		ClickEvent.SetOnClickEvent(roomGO["DoorLeft"], () =>
		{
			if (!UserData.GetFlag("LeftDoorOpen"))
			{
				LeftDoorOpen();
			}
			else
			{
				UserData.hangarNumber = 2;
				gameManager.ShowDetail("Hangar");
			}
		});

		// 【右扉】
		ClickEvent.SetOnClickEvent(roomGO["DoorRight"], () =>
		{
			if (!UserData.GetFlag("RightDoorOpen"))
			{
				RightDoorOpen();
			}
			else
			{
				UserData.hangarNumber = 3;
				gameManager.ShowDetail("Hangar");
			}
		});

		// 【白猫（クリア前）】
		ClickEvent.SetOnClickEvent(roomGO["WhiteCat1"], () =>
		{
			gameManager.ShowTapText("OnClickWhiteCatR9Before");
		});

		// 【白猫（クリア後）】
		ClickEvent.SetOnClickEvent(roomGO["WhiteCat2"], () =>
		{
			gameManager.ShowTapText("OnClickWhiteCatR9After");
		});

		// それぞれの扉を閉じた状態にする
		UserData.SetFlag("CenterDoorOpen", false);
		UserData.SetFlag("LeftDoorOpen", false);
		UserData.SetFlag("RightDoorOpen", false);

		// 【最初の到着時】
		UserData.SetFlag("FirstVisitR9", true);

		// フラグが真のオブジェクトの画像を、指定した画像に差し替える
		ChangeImagesByFlag();

		yield return null;
	}

	void ChangeImagesByFlag()
	{
		// 【ブラックライト】

		if (UserData.GetFlag("GetItemBlackLight"))
		{
			roomGO["BlackLight"].SetActive(false);
		}

		// 【検査ビーム】

		if (UserData.GetFlag("UseItemStonePlate3"))
		{
			roomGO["Infrared"].SetActive(false);
			// Once UseItemStonePlate3 is set, WhiteCat1 is swapped for WhiteCat2, which changes
			// the tap text from the Before message to the After one.
			roomGO["WhiteCat1"].SetActive(false);
			roomGO["WhiteCat2"].SetActive(true);
		}
	}

	// --- ↓【独自】↓ ---

	// 中央ハンガー入口開く
	void CenterDoorOpen()
	{
		UserData.SetFlag("CenterDoorOpen", true);
		Sound.PlaySE("autodoor");

		// DOScale tweens the scale to (0, 1, 2) over 0.5 seconds, so x shrinks to zero and this
		// half collapses.
		roomGO["CenterDoorLeft"].transform.DOScale(
			new Vector3(0, 1, 2), 0.5f);

		roomGO["CenterDoorRight"].transform.DOScale(
			new Vector3(0, 1, 2), 0.5f);
	}

	// 左ハンガー入口開く
	void LeftDoorOpen()
	{
		UserData.SetFlag("LeftDoorOpen", true);
		Sound.PlaySE("autodoor");

		roomGO["LeftDoorLeft"].transform.DOScale(
			new Vector3(0, 1, 2), 0.5f);

		roomGO["LeftDoorRight"].transform.DOScale(
			new Vector3(0, 1, 2), 0.5f);
	}

	// 右ハンガー入口開く
	void RightDoorOpen()
	{
		UserData.SetFlag("RightDoorOpen", true);
		Sound.PlaySE("autodoor");

		roomGO["RightDoorLeft"].transform.DOScale(
			new Vector3(0, 1, 2), 0.5f);

		roomGO["RightDoorRight"].transform.DOScale(
			new Vector3(0, 1, 2), 0.5f);
	}
}
