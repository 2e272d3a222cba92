/*
 * Runs the main play screen, where rooms are shown one at a time. On activation it loads sprite
 * atlases, gathers the UI objects into a name-keyed dictionary, builds the current room prefab and
 * draws the item bag. Rooms, detail views and popups are prefabs placed under the room, detail,
 * detail2 and popup parents, and they are destroyed to replace them, mostly inside a
 * BlackOutController transition. State kept across scenes lives in UserData: the room number, six
 * item slots, the selected item, and the flags isDetail, isDetail2, showPopup and isAnimation that
 * gate input. Navigation buttons set the static isPushReload flag, and Update clears it after 0.7
 * seconds to throttle repeated taps.
 */
using DG.Tweening;
using com.norriria.fenlera;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : LayoutController
{
	public GameObject room;							// ルームの親
	public GameObject detail;						// 詳細オブジェクトの親
	public GameObject detail2;						// 詳細オブジェクトの親（ポップアップ系）
	public GameObject popup;						// ポップアップオブジェクトの親
	public Button[] itemButton;						// アイテムボタン
	public ItemSetting itemSetting;					// アイテムセッティングデータ
	public ItemSettingBase itemData;				// アイテムセッティングデータベース
	public TapTextSetting tapTextSetting;           // タップテキストセッティングデータ
	public TapTextSettingBase tapTextData;          // タップテキストセッティングデータベース
	private TextMeshProUGUI normalTapTM;            // テンプレート用テキスト
	private TextMeshProUGUI iconTapTM;              // テンプレート用テキスト
	private TextMeshProUGUI roomNameTM;				// ルームネームテキスト

	// テクスチャ
	public static AtlasSprite atlasSprite0 = null;
	public static AtlasSprite atlasSprite1 = null;
	public static AtlasSprite atlasSprite2 = null;
	public static AtlasSprite atlasSprite3 = null;
	public static AtlasSprite atlasSprite4 = null;
	public static AtlasSprite iconAtlasSprite = null;

	// パラメータ
	private string baseId;							// ベースID
	/// <summary>
	/// Continuation index for the current tap text: 0 for the base record, then 1, 2 and so on for
	/// each chained record, reset to 0 when the chain ends.
	/// </summary>
	private int tapTextCount;						// タップテキストカウント

	// 辞書
	public Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

	// ルーム名
	private string[] roomName = { "", "地下1F:仓库", "1F:医疗实验室", "1F:玄关", "1F:中央动力室", "1F:宝物库", "2F:寝室", "2F:食堂", "2F:通道", "2F:格纳库", "3F:操纵室" };

	// 点滅間隔
	private float pastTime = 0.7f;

	// アイテム数
	private int maxItemCount = 6;
	/// <summary>
	/// Working copy of the saved "ItemCount" value; it is reloaded from UserData before every
	/// change, so the saved value is the one that counts.
	/// </summary>
	private int itemCount = 0;

	/// <summary>
	/// Item number for the item popup, assigned in GetItem and when a selected bag item is tapped
	/// again, before OpenPopup runs.
	/// </summary>
	public int popItemNumber = 0;
	/// <summary>
	/// Static, so the tap lock is shared by every GameManager and survives scene changes until
	/// Update counts pastTime down past zero.
	/// </summary>
	public static bool isPushReload = false;	// 連続タップ禁止
	/// <summary>
	/// When true, the next OpenPopup does nothing; GetItem sets it back to false, so a caller must
	/// set it just before GetItem to suppress that one popup.
	/// </summary>
	public bool notShowPopup = false;

	public override IEnumerator OnActiveLayout()
	{
		// GameStartフラグをオン
		UserData.SetFlag("GameStart", true);

		Sound.StopAllSound();
		Sound.PlayBGM("game", 1F);

		// GameObject辞書を取得
		ObjectController.GetAllGameObject(GameObject.Find("CanvasUI"));
		// The dictionary must be filled here, before the text lookups, SetArrow and
		// SetItemBagImage read keys such as "NText" or "Item_1" from it.
		GO = ObjectController.ObjectGO;

		ObjectController.HideDictionary();
		
		// テクスチャアトラスを取得
		atlasSprite0 = new AtlasSprite("Images/Common_Texture");
		atlasSprite1 = new AtlasSprite("Images/Room_Texture1");
		atlasSprite2 = new AtlasSprite("Images/Room_Texture2");
		atlasSprite3 = new AtlasSprite("Images/Room_Texture3");
		atlasSprite4 = new AtlasSprite("Images/Room_Texture4");
		// The static atlases are rebuilt on every activation; iconAtlasSprite must exist before
		// SetItemBagImage and ShowTapText use it.
		iconAtlasSprite = new AtlasSprite("Images/Item_Texture");

		// テキスト所得
		normalTapTM = GO["NText"].GetComponent<TextMeshProUGUI>();
		iconTapTM = GO["IText"].GetComponent<TextMeshProUGUI>();
		roomNameTM = GO["RoomName"].GetComponent<TextMeshProUGUI>();

		// 各ボタンのリスナーをセット
		for (int count = 1; count <= maxItemCount; count++)
		{
			// Slots run from 1 to maxItemCount, so itemButton needs at least 7 elements, and
			// element 0 never gets a listener. Each listener captures its own slot number.
			AddButtonEvent(itemButton[count], count);
		}

		// チュートリアルを起動
		if (!UserData.GetFlag("TutorialFinish"))
		{
			OpenPopupTutorial();
		}

		// 初期ROOM処理
		FirstRoom();

		// ルーム作成
		SetRoom();
		// FirstRoom has to run before SetRoom so that nowRoomNumber is settled before the room
		// prefab is loaded.
		SetItemBagImage();

		// インタースティシャル広告
		if (UserData.GetInt("showHintCount") >= GameAdManager.InstCounter)
		{
			// Once the saved hint-view count reaches GameAdManager.InstCounter, an interstitial is
			// shown and the count starts again at 0.
			GameAdManager.Instance.ShowInterstitial();
			UserData.SetInt("showHintCount", 0);
		}

		GameAdManager.Instance.ShowBanner();

		yield return null;
	}

	private void Update()
	{
		if (isPushReload)
		{
			// Counts down from 0.7 seconds while the lock is held; when it falls below zero it is
			// restored to 0.7 and the lock is released.
			pastTime -= Time.deltaTime;
			if (pastTime < 0)
			{
				pastTime = 0.7f;
				isPushReload = false;
			}
		}

		// ポーズ回数が規定に達していたらインタースティシャル広告を表示
		if (UserData.GetFlag("pause"))
		{
			if (UserData.GetInt("PausedCount") >= GameAdManager.InstCounter)
			{
				GameAdManager.Instance.ShowInterstitial();
				UserData.SetInt("PausedCount", 0);
			}

			// The pause flag is consumed on the first frame it is seen, whether or not an ad was
			// shown, so each pause is checked only once.
			UserData.SetFlag("pause", false);
		}


	}

	// 初期ROOMをSelectSlotで指定する場合の処理
	private void FirstRoom()
	{
		// Returning from the hint scene or continuing after game over keeps the saved room and
		// consumes only the first flag that is set. Any other entry starts in room 1.
		if(UserData.GetFlag("IsHint"))
		{
			UserData.SetFlag("IsHint", false);
		}
		else if(UserData.GetFlag("GameOverContinue"))
		{
			UserData.SetFlag("GameOverContinue", false);
		}
		else
		{
			UserData.nowRoomNumber = 1;
		}
	}

	// 各ROOMをセット
	private void SetRoom()
	{
		// For room 3 this loads "Prefabs/Room3/Room3". Passing false to SetParent keeps the
		// prefab's local layout under the room parent.
		GameObject prefab = Instantiate(Resources.Load("Prefabs/Room" + UserData.nowRoomNumber + "/Room" + UserData.nowRoomNumber)) as GameObject;
		prefab.transform.SetParent(room.transform, false);

		// ルーム名をセット
		roomNameTM.text = roomName[UserData.nowRoomNumber];
	}

	// 各ROOM移動
	public void ChangeRoom(int _roomNumber)
	{
		BlackOutController.ToBlack(delegate
		{
			// 現在のROOM削除
			for (int count = room.transform.childCount, i = 0; i < count; ++i)
			{
				Transform child = room.transform.GetChild(i);
				// Unity's Destroy takes effect at the end of the frame, so the child count read at
				// the start of the loop stays valid while it runs.
				Destroy(child.gameObject);
			}

			// 次のROOMを作成
			UserData.nowRoomNumber = _roomNumber;
			// Input is unlocked again here, after the old room is torn down and before the new one
			// is built.
			UserData.isAnimation = false;
			SetRoom();
			BlackOutController.FromBlack();
		});
	}

	// 詳細表示
	public void ShowDetail(string _detailName)
	{
		BlackOutController.ToBlack(delegate
		{
			// 現在の詳細表示
			for (int count = detail.transform.childCount, i = 0; i < count; ++i)
			{
				Transform child = detail.transform.GetChild(i);
				Destroy(child.gameObject);
			}

			// 詳細をセット
			GameObject prefab = Instantiate(Resources.Load("Prefabs/Room" + UserData.nowRoomNumber + "/Detail_" + _detailName)) as GameObject;
			prefab.transform.SetParent(detail.transform, false);

			BlackOutController.FromBlack();
		});
	}

	// 詳細2表示
	public void ShowDetailPop(string _detailName)
	{
		BlackOutController.ToBlack(delegate
		{
			// 詳細2をセット
			GameObject prefab = Instantiate(Resources.Load("Prefabs/Room" + UserData.nowRoomNumber + "/Detail_" + _detailName)) as GameObject;
			// Unlike ShowDetail, this does not clear detail2 first, so the new view stacks on any
			// that are already there.
			prefab.transform.SetParent(detail2.transform, false);

			BlackOutController.FromBlack();
		});
	}

	// 詳細非表示
	public void HideDetail()
	{
		BlackOutController.ToBlack(delegate
		{
			// 詳細を削除
			for (int count = detail.transform.childCount, i = 0; i < count; ++i)
			{
				Transform child = detail.transform.GetChild(i);
				Destroy(child.gameObject);
			}

			// 現在のROOM削除
			for (int count = room.transform.childCount, i = 0; i < count; ++i)
			{
				Transform child = room.transform.GetChild(i);
				Destroy(child.gameObject);
			}

			// 元のROOMを再度作成
			SetRoom();

			UserData.isDetail = false;

			// タップテキスト非表示
			HideTapText();

			BlackOutController.FromBlack();
		});
	}

	public void HideDetail2()
	{
		BlackOutController.ToBlack(delegate
		{
			// 詳細2削除
			for (int count = detail2.transform.childCount, i = 0; i < count; ++i)
			{
				Transform child = detail2.transform.GetChild(i);
				Destroy(child.gameObject);
			}

			// 詳細名取得
			string detailName = detail.transform.GetChild(0).name;
			string[] rmv = detailName.Split('(');
			detailName = rmv[0];

			// 詳細削除
			for (int count = detail.transform.childCount, i = 0; i < count; ++i)
			{
				Transform child = detail.transform.GetChild(i);
				Destroy(child.gameObject);
			}

			// 詳細をセット
			var prefab = Instantiate(Resources.Load("Prefabs/Room" + UserData.nowRoomNumber + "/" + detailName)) as GameObject;
			prefab.transform.SetParent(detail.transform, false);

			UserData.isDetail2 = false;

			// タップテキスト非表示
			HideTapText();

			BlackOutController.FromBlack();
		});
	}

	// 矢印をセットする
	public void SetArrow(string _arrow = "")
	{
		// Arrow codes use L for left, R for right and B for the down button; in a detail view
		// every code except "N" shows only the down button.
		if (!UserData.isDetail)
		{
			// 通常のROOMの時の処理
			switch (_arrow)
			{
				case "L":
					GO["LeftButton"].SetActive(true);
					GO["RightButton"].SetActive(false);
					GO["DownButton"].SetActive(false);
					break;

				case "R":
					GO["LeftButton"].SetActive(false);
					GO["RightButton"].SetActive(true);
					GO["DownButton"].SetActive(false);
					break;

				case "LR":
					GO["LeftButton"].SetActive(true);
					GO["RightButton"].SetActive(true);
					GO["DownButton"].SetActive(false);
					break;

				case "BL":
					GO["LeftButton"].SetActive(true);
					GO["RightButton"].SetActive(false);
					GO["DownButton"].SetActive(true);
					break;

				case "BR":
					GO["LeftButton"].SetActive(false);
					GO["RightButton"].SetActive(true);
					GO["DownButton"].SetActive(true);
					break;

					case "A":
						GO["LeftButton"].SetActive(true);
						GO["RightButton"].SetActive(true);
						GO["DownButton"].SetActive(true);
						break;

					case "B":
						GO["LeftButton"].SetActive(false);
						GO["RightButton"].SetActive(false);
						GO["DownButton"].SetActive(true);
						break;

					case "N":
					GO["LeftButton"].SetActive(false);
					GO["RightButton"].SetActive(false);
					GO["DownButton"].SetActive(false);
					break;
			}
		}
		else if (UserData.isDetail)
		{
			// 詳細の時の処理
			switch (_arrow)
			{
				case "N":
					GO["LeftButton"].SetActive(false);
					GO["RightButton"].SetActive(false);
					GO["DownButton"].SetActive(false);
					break;

				default:
					GO["LeftButton"].SetActive(false);
					GO["RightButton"].SetActive(false);
					GO["DownButton"].SetActive(true);
					break;
			}
		}
		else if (UserData.isDetail2)
		{
			// 詳細の時の処理
			GO["LeftButton"].SetActive(false);
			GO["RightButton"].SetActive(false);
			GO["DownButton"].SetActive(true);
		}

		// The arrow container is turned on whatever code is passed, including unknown codes that
		// leave the three buttons as they were.
		GO["ArrowButton"].SetActive(true);
	}

	// アイテム取得
	public void GetItem(int _itemNumber, bool _showPopup = true)
	{
		popItemNumber = _itemNumber;
        // リュックサックにセットできていない場合はセットする
        for (int count = 1; count <= maxItemCount; count++)
        {
            // The item goes into the first empty slot. If all six slots are full, nothing is
            // stored, no popup opens and the bag is not redrawn.
            if (UserData.GetItemNumber(count) == 0)
            {
                UserData.SetItemNumber(count, _itemNumber);
                itemCount = UserData.GetInt("ItemCount");
                itemCount++;
                UserData.SetInt("ItemCount", itemCount);

                if (_showPopup)
                {
                    OpenPopup();
                }
                
                SetItemBagImage();
                break;
            }
        }

        // This runs after the loop whether or not a slot was found, so the suppression lasts for
        // one GetItem call at most.
        notShowPopup = false;
		// ItemMax is set only when the saved count equals maxItemCount exactly, which is 6 here.
		if (UserData.GetInt ("ItemCount") == maxItemCount) {
			UserData.SetFlag ("ItemMax", true);
		}
	}

	// アイテムがMAXである通知
	public void IsItemMax()
	{
		GameObject prefab = Instantiate(Resources.Load("Prefabs/Popup/Popup_ItemMax")) as GameObject;
		prefab.transform.SetParent(popup.transform, false);
	}
	
	// アイテムを使う
	public void UseItem(bool lostItem = false) {
		// SelectItemがカラだったら確認をとらない
		if (UserData.selectedItem == 0) 
		{
			return;
		}

		// With the default false, the selected item is removed from the bag; with true, it stays
		// in the bag and is only deselected.
		if (!lostItem) {
			LostItem (UserData.selectedItem);
		} else {
			UserData.selectedItem = 0;
			SetItemBagImage ();
		}
	}
	
	// アイテムを失う
	public void LostItem(int itemNumber) {
		for (int count = 1; count <= maxItemCount; count++) {
			// Only the first slot holding this number is cleared. ItemMax and the selection are
			// reset even if no slot matched.
			if (itemNumber == UserData.GetItemNumber(count)) {
				UserData.SetItemNumber(count, 0);
				itemCount = UserData.GetInt("ItemCount");
				itemCount--;
				UserData.SetInt("ItemCount", itemCount);
				break;
			}
		}

		UserData.SetFlag ("ItemMax", false);
		UserData.selectedItem = 0;
		SetItemBagImage ();
	}
	
	// アイテムバックの画像をセットする
	private void SetItemBagImage()
	{
		for (int count = 1; count <= maxItemCount; count++)
		{
			// アイテム画像をセットする
			if (UserData.GetItemNumber(count) == 0)
			{
				GO["Item_" + count].SetActive(false);
				GO["ItemSelect_" + count].SetActive(false);
				
			}
			else
			{
				itemData = itemSetting.GetItemData(UserData.GetItemNumber(count));
				GO["Item_" + count].GetComponent<Image>().sprite = iconAtlasSprite.GetSprite(itemData.itemImage);
				GO["Item_" + count].GetComponent<Image>().SetNativeSize();
				GO["Item_" + count].SetActive(true);
				
				// Selection is matched by item number, so if two slots hold the same number both
				// are highlighted.
				if (UserData.GetItemNumber(count) == UserData.selectedItem)
				{
					GO["ItemSelect_" + count].SetActive(true);
				}
				else
				{
					GO["ItemSelect_" + count].SetActive(false);
				}
			}
		}
	}

	// ボタンイベント処理をセットする
	private void AddButtonEvent(Button _button, int _buttonNumber)
	{
		_button.onClick.AddListener(() => OnClickItemBag(_buttonNumber));
	}

	// アイテムバッグのボタンを押したとき
	private void OnClickItemBag(int _buttonNumber)
	{
		if (UserData.isAnimation)
		{
			return;
		}

		// Taps are ignored while UserData.isAnimation is set. Tapping an empty slot deselects;
		// tapping the selected item opens its popup; any other item becomes the selection.
		if (UserData.GetItemNumber(_buttonNumber) == 0)
		{
			// アイテムをセットしていないスロットをタップしたらアイテム選択を解除
			UserData.selectedItem = 0;
			SetItemBagImage();
			return;
		}

		if (UserData.GetItemNumber(_buttonNumber) == UserData.selectedItem)
		{
			// 選択していたアイテムをもう1回タップしたら＞ポップアップを表示
			popItemNumber = UserData.selectedItem;
			OpenPopup();
		}
		else
		{
			// 今選択したアイテムをセットする
			UserData.selectedItem = UserData.GetItemNumber(_buttonNumber);
		}

		SetItemBagImage();
	}

	// アイテムポップアップを表示
	public void OpenPopup() {
		if (notShowPopup) {
			return;
		}

		// Existing popup children are destroyed first, so a second call replaces the popup rather
		// than stacking another one.
		HidePopup();
		GameObject prefab = Instantiate (Resources.Load ("Prefabs/Popup/Popup_GetItem")) as GameObject;
		prefab.transform.SetParent (popup.transform, false);
		UserData.showPopup = true;
	}

	// アイテムポップアップ① - チュートリアル（遊び方説明画面）を表示
	public void OpenPopupTutorial()
	{
		GameObject prefab = Instantiate(Resources.Load("Prefabs/Popup/Popup_Tutorial1")) as GameObject;
		prefab.transform.SetParent(popup.transform, false);
		UserData.showPopup = true;
    }

	// ポップアップを非表示
	public void HidePopup()
	{
		for (int count = popup.transform.childCount, i = 0; i < count; ++i)
		{
			Transform child = popup.transform.GetChild(i);
			// Destroying every child and clearing showPopup lets the arrow and hint buttons
			// respond again.
			Destroy(child.gameObject);
		}
		UserData.showPopup = false;
	}

	// タップテキスト表示
	public void ShowTapText(string _textId)
	{
        tapTextData = tapTextSetting.GetTapTextData(_textId);
        // The base id is kept so that HideTapText can build continuation ids from it.
        baseId = _textId;

        // An empty iconImage selects the plain text layout; any other value selects the icon
        // layout, with the icon sprite taken from the item atlas.
        if (tapTextData.iconImage == "")
        {
            normalTapTM.text = tapTextData.text;
            GO["NormalText"].SetActive(true);
            GO["IconText"].SetActive(false);
            GO["TextArea"].SetActive(true);
        }
        else
        {
            iconTapTM.text = tapTextData.text;
            GO["Icon"].GetComponent<Image>().sprite = iconAtlasSprite.GetSprite(tapTextData.iconImage);
            GO["Icon"].GetComponent<Image>().SetNativeSize();
            GO["IconText"].SetActive(true);
            GO["NormalText"].SetActive(false);
            GO["TextArea"].SetActive(true);
        }

        // A sound effect plays only when the record names one.
        if (tapTextData.se != "")
        {
            Sound.PlaySE(tapTextData.se, 1F);
        }

    }

	// タップテキスト非表示
	public void HideTapText()
	{
        // Nothing happens when no tap text is shown, so the continuation counter does not advance
        // on stray calls.
        if (!GO["TextArea"].activeSelf)
        {
            return;
        }

        // ポップアップ表示中にタップテキストを消すとタップテキストが消えなくなるのでポップアップを強制的に非表示
        HidePopup();

        // A record marked continuation is not hidden but followed by the next one. For base
        // "Door", the next ids are "DoorContinuation1", "DoorContinuation2" and so on, until a
        // record without the mark ends the chain and hides the text.
        if (tapTextData.continuation)
        {
            tapTextCount++;
            ChangeTapText(baseId);
        }
        else
        {
            tapTextCount = 0;
            GO["TextArea"].SetActive(false);
        }        
    }

	// タップテキスト非表示連続
	public void ChangeTapText(string _baseId)
	{
		// TextArea stays active from the earlier record, so only the layout inside it is switched.
		string Id = _baseId + "Continuation" + tapTextCount;
		tapTextData = tapTextSetting.GetTapTextData(Id);

        if (tapTextData.iconImage == "")
        {
            normalTapTM.text = tapTextData.text;
            GO["NormalText"].SetActive(true);
            GO["IconText"].SetActive(false);
        }
        else
        {
            iconTapTM.text = tapTextData.text;
            GO["Icon"].GetComponent<Image>().sprite = iconAtlasSprite.GetSprite(tapTextData.iconImage);
            GO["Icon"].GetComponent<Image>().SetNativeSize();
            GO["IconText"].SetActive(true);
            GO["NormalText"].SetActive(false);
        }

        if (tapTextData.se != "")
        {
			Sound.PlaySE(tapTextData.se, 1F);
		}
    }

    // ゲームオーバー
    public void SetGameOver()
	{
		ChangeScene("GameOverScene");
	}

	// ヒントボタン
	public void OnClickHintButton()
	{
		// ポップアップ表示中は処理を止める
		if (UserData.showPopup)
		{
			return;
		}

		// The tap lock, room animations and a running blackout all block this button. It is also
		// blocked while a popup is open, which the check above handles.
		if (!isPushReload && !UserData.isAnimation && !BlackOutController.isBlackOuting)
		{
			isPushReload = true;
			Sound.PlaySE("pyoko", 1F);

			ChangeScene("HintScene");
		}
	}

	// 左ボタン
	public void OnClickLeftButton()
	{
		// ポップアップ表示中は処理を止める
		if (UserData.showPopup)
		{
			return;
		}

		if (!isPushReload && !UserData.isAnimation && !BlackOutController.isBlackOuting)
		{
			isPushReload = true;
			Sound.PlaySE("pyoko", 1F);
			// The room number changes here with no bounds check, so the arrows set for each room
			// must not offer a move out of the range 1 to 10.
			UserData.nowRoomNumber--;
			ChangeRoom(UserData.nowRoomNumber);
		}
	}

	// 右ボタン
	public void OnClickRightButton()
	{
		// ポップアップ表示中は処理を止める
		if (UserData.showPopup)
		{
			return;
		}

		if (!isPushReload && !UserData.isAnimation && !BlackOutController.isBlackOuting)
		{
			isPushReload = true;
			Sound.PlaySE("pyoko", 1F);
			UserData.nowRoomNumber++;
			ChangeRoom(UserData.nowRoomNumber);
		}
	}

	// 下ボタン
	public void OnClickDownButton()
	{
		// ポップアップ表示中は処理を止める
		if (UserData.showPopup)
		{
			return;
		}

		if (!isPushReload && !UserData.isAnimation && !BlackOutController.isBlackOuting)
		{
			isPushReload = true;
			Sound.PlaySE("pyoko", 1F);

			// The down button first closes whichever detail layer is open, detail2 before detail.
			// With no detail open, it moves between rooms by a fixed map: 2 and 4 go to 3, 5 goes
			// to 4, 6, 8 and 10 go to 7, and 9 goes to 8. Other rooms stay put, but the sound
			// still plays and the tap lock is still set.
			if (UserData.isDetail && !UserData.isDetail2)
			{
				// ポップアップ表示したら非表示
				HideDetail();

				// ポップアップ表示のままだったら非表示
				HidePopup();
			}
			else if (UserData.isDetail2)
			{
				// ポップアップ表示したら非表示
				HideDetail2();
			}
			else
			{
				// 各ルームに存在する、詳細がないタイミングで下矢印を押したときはROOMを移動する
				if (UserData.nowRoomNumber == 2)
				{
					UserData.nowRoomNumber = 3;
					ChangeRoom(UserData.nowRoomNumber);
				}
				else if(UserData.nowRoomNumber == 4)
				{
					UserData.nowRoomNumber = 3;
					ChangeRoom(UserData.nowRoomNumber);
				}
				else if (UserData.nowRoomNumber == 5)
				{
					UserData.nowRoomNumber = 4;
					ChangeRoom(UserData.nowRoomNumber);
				}
				else if (UserData.nowRoomNumber == 6)
					{
						UserData.nowRoomNumber = 7;
						ChangeRoom(UserData.nowRoomNumber);
					}
                    else if (UserData.nowRoomNumber == 8)
					{
						UserData.nowRoomNumber = 7;
						ChangeRoom(UserData.nowRoomNumber);
					}
                    else if (UserData.nowRoomNumber == 9)
					{
						UserData.nowRoomNumber = 8;
						ChangeRoom(UserData.nowRoomNumber);
					}
                    else if (UserData.nowRoomNumber == 10)
					{
						UserData.nowRoomNumber = 7;
						ChangeRoom(UserData.nowRoomNumber);
				}
			}
		}
	}
}
