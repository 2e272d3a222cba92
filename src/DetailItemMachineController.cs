/*
 * Runs the close-up of a machine in which panel items switch on a slot, and a material placed in
 * that slot is turned into a new item. Item 3 (key panel) followed by item 4 (iron) yields item 5,
 * and item 16 (stone-plate panel) followed by item 18 (meteorite) yields item 19. OnActiveLayout
 * collects the child objects, wires the tap handlers and calls ChangeImagesByFlag, which rebuilds
 * what is visible from UserData flags alone. Each use or pickup sets its flag before updating
 * objects, so reopening the layout shows the same state. A conversion runs on Invoke timers and
 * then a DOTween sequence, while UserData.isAnimation blocks the guarded handlers.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DetailItemMachineController : LayoutController
{
    private GameManager gameManager = null;

    /// <summary>
    /// Static, so every instance shares it. It is reassigned on each activation to whatever
    /// ObjectController.ObjectGO holds after the scan, and every lookup below indexes it by child
    /// object name.
    /// </summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        // 詳細画面フラグ
        UserData.isDetail = true;

        // 対象の子オブジェクトを取得
        ObjectController.GetAllGameObject(this.gameObject);
        // Must come after GetAllGameObject, because roomGO takes the dictionary that this scan has
        // just filled.
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        // GameManagerを取得
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // 左右矢印を表示
        gameManager.SetArrow("");

        // UIにクリックを登録
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
        {
            // 押せないかチェック
            if (UserData.isAnimation) return;

            // 選択した詳細を削除
            gameManager.HideDetail();

            // SE再生
            Sound.PlaySE("pyoko");
        });

        // One tap target serves both panels, and the choice depends only on the selected item.
        // With nothing usable selected, the hint text appears only until the third stone plate has
        // been picked up; after that the tap does nothing.
        ClickEvent.SetOnClickEvent(roomGO["CardWindow"], () =>
        {
            // 押せないかチェック
            if (UserData.isAnimation) return;

            // 鍵パネル
            if (UserData.selectedItem == 3)
            {
                UseItemKeyPanel();
            }
            // 石板パネル
            else if (UserData.selectedItem == 16)
            {
                UseItemStonePlatePanel();
            }
            // 何もないとき
            else
            {
                // まだ石版を手には入れてない
                if (!UserData.GetFlag("GetItemStonePlate3"))
                {
                    gameManager.ShowTapText("UseItemPanelBefore");
                }
            }
        });

        // The slot accepts only iron (4) or meteorite (18). Any other selection is ignored without
        // feedback.
        ClickEvent.SetOnClickEvent(roomGO["ItemPlace"], () =>
        {
            // 押せないかチェック
            if (UserData.isAnimation) return;

            // 鉄
            if (UserData.selectedItem == 4)
            {
                UseItemIron();
            }
            // メテオライト
            else if (UserData.selectedItem == 18)
            {
                UseItemMeteorite();
            }
        });

        ClickEvent.SetOnClickEvent(roomGO["Key"], () =>
        {
            GetItemShowcaseKey();
        });

        ClickEvent.SetOnClickEvent(roomGO["StonePlate"], () =>
        {
            GetItemStonePlate3();
        });

        ClickEvent.SetOnClickEvent(roomGO["Door"], () =>
        {
            // 押せないかチェック
            if (UserData.isAnimation) return;

            // 閉じるときのみ
            gameManager.ShowTapText("OnClickItemMachineDoorClose");
        });

        // イベント失敗時の修正処理
        if (UserData.GetFlag("UseItemIron") && !UserData.GetFlag("KeyCompleted"))
        {
            // Covers the case where the layout was left after the material was placed but before
            // the sequence set the completion flag at its 2.5 s mark. The item is returned with
            // GetItem(4, false) and the use flag is cleared, so the player can place it again.
            gameManager.GetItem(4, false);
            UserData.SetFlag("UseItemIron", false);
        }
        if (UserData.GetFlag("UseItemMeteorite") && !UserData.GetFlag("StonePlateCompleted"))
        {
            gameManager.GetItem(18, false);
            UserData.SetFlag("UseItemMeteorite", false);
        }

        // Runs last, so the visible state already reflects any flags reset just above.
        ChangeImagesByFlag();
        yield break;
    }

    /// <summary>
    /// Applies the key chain first and the stone-plate chain second, and a later block can override
    /// an earlier one. For example, with UseItemKeyPanel and UseItemIron set, ItemPlace ends
    /// hidden, but if UseItemStonePlatePanel is also set it is shown again.
    /// </summary>
    private void ChangeImagesByFlag()
    {
        // 鍵パネルを使ったとき
        if (UserData.GetFlag("UseItemKeyPanel"))
        {
            roomGO["MonitorKey"].SetActive(true);
            roomGO["ItemPlace"].SetActive(true);
            // A Y scale of 0 collapses the door, the same end state that DoorOpen tweens toward,
            // so an unlocked slot opens already open. Once the item has been taken, this block
            // leaves the door at its scene scale.
            if (!UserData.GetFlag("GetItemShowcaseKey")) roomGO["Door"].transform.localScale = new Vector3(120, 0, 1); ;
        }

        // 鉄を使ったとき
        if (UserData.GetFlag("UseItemIron"))
        {
            roomGO["Iron"].SetActive(true);
            roomGO["ItemPlace"].SetActive(false);
        }

        // This check comes after the UseItemIron block so that the finished state wins: the iron
        // and the monitor are hidden and the key appears.
        if (UserData.GetFlag("KeyCompleted"))
        {
            roomGO["Iron"].SetActive(false);
            roomGO["Key"].SetActive(true);
            roomGO["MonitorKey"].SetActive(false);
        }

        if (UserData.GetFlag("GetItemShowcaseKey"))
        {
            roomGO["Key"].SetActive(false);
            roomGO["Iron"].SetActive(false);
        }


        // 石版パネルを使ったとき
        if (UserData.GetFlag("UseItemStonePlatePanel"))
        {
            roomGO["MonitorStonePlate"].SetActive(true);
            roomGO["ItemPlace"].SetActive(true);
            if (!UserData.GetFlag("GetItemStonePlate3")) roomGO["Door"].transform.localScale = new Vector3(120, 0, 1); ;
        }

        // メテオライトを使ったとき
        if (UserData.GetFlag("UseItemMeteorite"))
        {
            roomGO["Meteorite"].SetActive(true);
            roomGO["ItemPlace"].SetActive(false);
        }

        if (UserData.GetFlag("StonePlateCompleted"))
        {
            roomGO["Meteorite"].SetActive(false);
            roomGO["StonePlate"].SetActive(true);
            roomGO["MonitorStonePlate"].SetActive(false);
        }

        // Placed last in the stone-plate chain, so that after the pickup nothing earlier can
        // re-show the plate or the meteorite.
        if (UserData.GetFlag("GetItemStonePlate3"))
        {
            roomGO["StonePlate"].SetActive(false);
            roomGO["Meteorite"].SetActive(false);
        }
    }

    /// <summary>
    /// The selectedItem check repeats the caller's check, so this method also refuses a call made
    /// with another item selected.
    /// </summary>
    private void UseItemKeyPanel()
    {
        // 選択しているのが「鍵パネル」でなければ終了
        if (UserData.selectedItem != 3) return;

        // Consumes the selected panel and records the flag before anything visual happens, so
        // ChangeImagesByFlag reproduces the state on the next visit.
        gameManager.UseItem(false);
        UserData.SetFlag("UseItemKeyPanel", true);

        Sound.PlaySE("action");

        roomGO["MonitorKey"].SetActive(true);
        roomGO["ItemPlace"].SetActive(true);
        // The door starts opening 0.5 s after the tap and takes another 0.5 s to finish.
        Invoke(nameof(DoorOpen), 0.5f); // DOTween.Sequenceだとおかしくなる
    }

    private void DoorOpen()
    {
        // Tweens only to Y = 0 over 0.5 s. X stays at 120, and Z is set to -12, which differs from
        // the 1 used when the layout restores an open door.
        roomGO["Door"].transform.DOScale(new Vector3(120, 0f, -12f), 0.5f);
    }

    private void DoorClose()
    {
        // Restores Y to 120 over 0.5 s, covering the slot while the material converts.
        roomGO["Door"].transform.DOScale(new Vector3(120f, 120f, -12f), 0.5f);
    }

    /// <summary>
    /// Timeline from the tap: input is locked at once, the door closes from 1 s to 1.5 s, and
    /// IronChange starts at 1.5 s. Its 3 s sequence unlocks input at about 4.5 s.
    /// </summary>
    private void UseItemIron()
    {
        // 選択しているのが「鉄」でなければ終了
        if (UserData.selectedItem != 4) return;

        gameManager.UseItem(false);
        UserData.SetFlag("UseItemIron", true);

        Sound.PlaySE("mono_in");

        // Shows the iron in the slot and hides the slot marker at once, based on the flag set just
        // above.
        ChangeImagesByFlag();

        // 操作停止
        UserData.isAnimation = true;

        // ドアを閉じる
        Invoke(nameof(DoorClose), 1);

        Invoke(nameof(IronChange), 1.5f); // DOTween.Sequenceだとおかしくなる
    }

    private void IronChange()
    {
        // Appended steps run back to back: IronShine fades in from 0 to 1 s, then IronShine and
        // Iron fade out together from 1 to 1.5 s, then KeyShine fades from 1.5 to 2.5 s. Inserted
        // callbacks are timed from the sequence start, so the key and its shine appear at 0.5 s,
        // behind the fading iron.
        Sequence sequence = DOTween.Sequence()
            .OnStart(() =>
            {
                roomGO["IronShine"].SetActive(true);
                roomGO["IronShine"].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            })
            .Append(roomGO["IronShine"].GetComponent<SpriteRenderer>().DOFade(1f, 1f))
            .Append(roomGO["IronShine"].GetComponent<SpriteRenderer>().DOFade(0f, 0.5f))
            .Join(roomGO["Iron"].GetComponent<SpriteRenderer>().DOFade(0f, 0.5f))
            .InsertCallback(0.5f, () => // 鍵を表示
            {
                roomGO["Key"].SetActive(true);
            })
            .InsertCallback(0.5f, () => // 鍵光らせ終わる
            {
                roomGO["KeyShine"].SetActive(true);
            })
            .Append(roomGO["KeyShine"].GetComponent<SpriteRenderer>().DOFade(0f, 1f))
            .InsertCallback(2f, () => // モニター消す
            {
                roomGO["MonitorKey"].SetActive(false);
            })
            .InsertCallback(2.5f, () =>
            {
                // KeyCompleted is set only here, at 2.5 s. Leaving the layout before this point
                // lets the recovery step in OnActiveLayout hand the iron back.
                UserData.SetFlag("KeyCompleted", true);
            })
            .InsertCallback(2.5f, () =>
            {
                // 鍵が手に入る状態になったら扉を開ける
                DoorOpen();
            })
            .InsertCallback(3f, () => // 操作を戻す
            {
                // Releases the lock taken in UseItemIron. This is the only place this path clears
                // it.
                UserData.isAnimation = false;
            });
        sequence.Play();
    }

    /// <summary>
    /// When the inventory is full, the flag and the key stay as they are, so the key can be tapped
    /// again later.
    /// </summary>
    private void GetItemShowcaseKey()
    {
        // 所持アイテムが最大のとき
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            // ショーケースの鍵を手に入れる
            gameManager.GetItem(5);
            // Set before ChangeImagesByFlag so that the refresh hides the key and the iron.
            UserData.SetFlag("GetItemShowcaseKey", true);
            gameManager.ShowTapText("GetItemShowcaseKey");
            ChangeImagesByFlag();
        }
    }

    private void UseItemStonePlatePanel()
    {
        // 選択しているのが「石版パネル」でなければ終了
        if (UserData.selectedItem != 16) return;

        gameManager.UseItem(false);
        UserData.SetFlag("UseItemStonePlatePanel", true);

        Sound.PlaySE("action");

        roomGO["MonitorStonePlate"].SetActive(true);
        roomGO["ItemPlace"].SetActive(true);
        Invoke(nameof(DoorOpen), 0.5f); // DOTween.Sequenceだとおかしくなる
    }

    /// <summary>
    /// Same timing and flag pattern as UseItemIron, for meteorite 18 and the stone-plate objects.
    /// </summary>
    private void UseItemMeteorite()
    {
        // 選択しているのが「メテオライト」でなければ終了
        if (UserData.selectedItem != 18) return;

        gameManager.UseItem(false);
        UserData.SetFlag("UseItemMeteorite", true);

        Sound.PlaySE("mono_in");

        ChangeImagesByFlag();

        // 操作停止
        UserData.isAnimation = true;

        // ドアを閉じる
        Invoke(nameof(DoorClose), 1);

        Invoke(nameof(MeteoriteChange), 1.5f); // DOTween.Sequenceだとおかしくなる
    }

    /// <summary>
    /// Same 3 s timeline as IronChange. StonePlateCompleted is set at 2.5 s and input is unlocked
    /// at 3 s.
    /// </summary>
    private void MeteoriteChange()
    {
        Sequence sequence = DOTween.Sequence()
            .OnStart(() =>
            {
                roomGO["MeteoriteShine"].SetActive(true);
                roomGO["MeteoriteShine"].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            })
            .Append(roomGO["MeteoriteShine"].GetComponent<SpriteRenderer>().DOFade(1f, 1f))
            .Append(roomGO["MeteoriteShine"].GetComponent<SpriteRenderer>().DOFade(0f, 0.5f))
            .Join(roomGO["Meteorite"].GetComponent<SpriteRenderer>().DOFade(0f, 0.5f))
            .InsertCallback(0.5f, () => // 石版を表示
            {
                roomGO["StonePlate"].SetActive(true);
            })
            .InsertCallback(0.5f, () => // 石版光らせ終わる
            {
                roomGO["StonePlateShine"].SetActive(true);
            })
            .Append(roomGO["StonePlateShine"].GetComponent<SpriteRenderer>().DOFade(0f, 1f))
            .InsertCallback(2f, () => // モニター消す
            {
                roomGO["MonitorStonePlate"].SetActive(false);
            })
            .InsertCallback(2.5f, () =>
            {
                UserData.SetFlag("StonePlateCompleted", true);
            })
            .InsertCallback(2.5f, () =>
            {
                // 石版が手に入る状態になったら扉を開ける
                DoorOpen();
            })
            .InsertCallback(3f, () => // 操作を戻す
            {
                UserData.isAnimation = false;
            });
        sequence.Play();
    }

    /// <summary>
    /// Gives item 19. The GetItemStonePlate3 flag it sets also silences the CardWindow hint and
    /// leaves the door as it is on later visits.
    /// </summary>
    private void GetItemStonePlate3()
    {
        // 所持アイテムが最大のとき
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            // 石版を手に入れる
            gameManager.GetItem(19);
            UserData.SetFlag("GetItemStonePlate3", true);
            gameManager.ShowTapText("GetItemStonePlate3");
            ChangeImagesByFlag();
        }
    }
}
