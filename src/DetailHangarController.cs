/*
 * Sets up the hangar detail view each time it becomes active: it marks the detail view as open,
 * gathers the layout's child objects into roomGO, wires click handlers, then shows or hides
 * objects according to saved flags. The escape pod leads to the game clear only once
 * CapsuleQuestClear is set. Picking up the black light stores the item, sets its flag and
 * reapplies the images, so the light disappears at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using TMPro;
using DG.Tweening;

// クラスはここに。継承は【LayoutController】に
public class DetailHangarController : LayoutController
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
		UserData.isDetail = true;

		// ―――シーン内に存在する【GameObject】を収集して変数に代入―――
		ObjectController.GetAllGameObject(this.gameObject);
		// roomGO is static and is rebound to ObjectController.ObjectGO, and every roomGO[...]
		// lookup below throws KeyNotFoundException if no object with that name was collected.
		roomGO = ObjectController.ObjectGO;

		// アクティブ時に【ObjectController.HideDictionary】を実行
		ObjectController.HideDictionary();

		// GameManager
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		// （シーン遷移アローの表示切り替え）
		gameManager.SetArrow("");

		// 【閉じるボタン】
		ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
		{
			gameManager.HideDetail();
			Sound.PlaySE("pyoko");
		});

		ClickEvent.SetOnClickEvent(roomGO["BlackLight"], () =>
		{
			GetItemBlackLight();
		});

		// 救命ポッド
		ClickEvent.SetOnClickEvent(roomGO["EscapePod"], () =>
		{
			if (!UserData.GetFlag("CapsuleQuestClear"))
			{
				gameManager.ShowTapText("OnClickEscapePod");
			}
			else
			{
				// ここからゲームクリア！
				GameClear();
			}

		});

		// 検査ビーム
		ClickEvent.SetOnClickEvent(roomGO["Infrared"], () =>
		{
			gameManager.ShowTapText("OnClickInfrared");
		});

		// フラグが真のオブジェクトの画像を、指定した画像に差し替える
		ChangeImagesByFlag();

		yield return null;
	}

	void ChangeImagesByFlag()
	{
		// hangarNumber is set by the Room9 door that was clicked (1 centre, 2 left, 3 right) and
		// picks which of Center, Left and Right is shown; any other value shows none of them.
		if (UserData.hangarNumber == 1)
		{
			roomGO["Center"].SetActive(true);
		}

		if (UserData.hangarNumber == 2)
		{
			roomGO["Left"].SetActive(true);
		}

		if (UserData.hangarNumber == 3)
		{
			roomGO["Right"].SetActive(true);
		}

		// 【ブラックライト】

		if (UserData.GetFlag("GetItemBlackLight"))
		{
			roomGO["BlackLight"].SetActive(false);
		}

		// 【検査ビーム】

		if (UserData.GetFlag("UseItemStonePlate3"))
		{
			roomGO["Infrared"].SetActive(false);
		}
	}


	//  アイテム取得【ブラックライト】
	void GetItemBlackLight()
	{
		// While ItemMax is set nothing is picked up and the flag stays false, so the black light
		// stays visible and clickable.
		if (UserData.GetFlag("ItemMax"))
		{
			gameManager.IsItemMax();
		}
		else
		{
			// 獲得アイテムのDB
			gameManager.GetItem(17, true);

			// フラグを立てる
			UserData.SetFlag("GetItemBlackLight", true);

			gameManager.ShowTapText("GetItemBlackLight");
			ChangeImagesByFlag();
		}
	}

	// ゲームクリア
	void GameClear()
	{
		UserData.SetFlag("GameClear", true);
		LayoutController.ChangeScene("MangaScene");
	}
}
