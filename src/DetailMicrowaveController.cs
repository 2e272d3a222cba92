/*
 * Drives the microwave close-up: the button item (20) unlocks the door, opening the door exposes a
 * slot for the meat bun (item 7), and the bun heats in a timed DOTween sequence before the hot bun
 * (item 8) can be taken. Progress lives in UserData flags, and ChangeImagesByFlag redraws the
 * lasting parts from them when the view opens and after each change. UserData.isAnimation stays
 * true for the length of the heating sequence, and the close button and door ignore taps while it
 * does.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class DetailMicrowaveController : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;

    /**
    * 詳細画像がアクティブになった時の関数
    */
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("");

        // Blocking the close button while isAnimation is true keeps the player in the view until
        // the sequence clears that flag at 4.2 seconds.
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => {
            if (UserData.isAnimation) {
                return;
            }
            gameManager.HideDetail();
            Sound.PlaySE("pyoko", 1.0f);
        });

        ClickEvent.SetOnClickEvent(roomGO["Button1"], () => {
            UseItemButton();
        });

        ClickEvent.SetOnClickEvent(roomGO["DoorClose"], () => {
            if (UserData.isAnimation) {
                return;
            }
            OnClickDoor();
        });

        ClickEvent.SetOnClickEvent(roomGO["MeatBunCollider"], () => {
            UseItemMeatBun();
        });

        ClickEvent.SetOnClickEvent(roomGO["MeatBun3"], () => {
            GetItemHotMeatBun();
        });

        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag () {
        if (UserData.GetFlag("UseItemButton")) {
            roomGO["Button1"].SetActive(false);
            roomGO["Button2"].SetActive(true);
        }

        // MeatBun3 is switched on by this block and off by the next one, so the checks must stay
        // in this order; once the hot bun is taken it stays hidden on every later visit.
        if (UserData.GetFlag("UseItemMeatBun")) {
            roomGO["MeatBun3"].SetActive(true);
        }

        if (UserData.GetFlag("GetItemHotMeatBun")) {
            roomGO["MeatBun3"].SetActive(false);
        }
    }

    /**
    * 謎ボタン使用処理
    */
    void UseItemButton () {
        if (UserData.selectedItem != 20) {
            // SelectedItemが謎ボタンじゃない時
            gameManager.ShowTapText("UseItemButtonBefore");
            return;
        }

        gameManager.UseItem(false);
        UserData.SetFlag("UseItemButton", true);
        Sound.PlaySE("mono_in", 1.0f);

        ChangeImagesByFlag();
    }

    /**
    * 扉クリック時の処理
    */
    void OnClickDoor () {
        // The opened door is not stored as a flag, so each visit starts with the door closed and
        // needs another tap to open it.
        if (!UserData.GetFlag("UseItemButton")) {
            // フラグが成り立っていない時
            return;
        }

        roomGO["DoorClose"].SetActive(false);
        roomGO["DoorOpen"].SetActive(true);

        // The slot collider appears only while the bun has not been placed, so the same bun cannot
        // be inserted twice.
        if (!UserData.GetFlag("UseItemMeatBun")) {
            roomGO["MeatBunCollider"].SetActive(true);
        }
    }

    /**
    * 肉まん使用処理
    */
    void UseItemMeatBun () {
        if (UserData.selectedItem != 7) {
            // SelectedItemが肉まんじゃない時
            return;
        }

        gameManager.UseItem(false);
        // The flag is set before the animation starts, so a later visit shows MeatBun3 directly
        // through ChangeImagesByFlag without replaying the sequence.
        UserData.SetFlag("UseItemMeatBun", true);
        Sound.PlaySE("mono_in", 1.0f);

        MeatBunAnimation();
    }

    void MeatBunAnimation () {
        // Timeline in seconds: at start the raw bun appears, the slot collider goes and taps are
        // locked; at 1 the door closes; at 2 MeatBun1 swaps to MeatBun2; at 4 it swaps to
        // MeatBun3; at 4.2 the message shows, MeatBunAnimationEnd is set and the lock is released.
        var sequence = DOTween.Sequence()
            .OnStart(() => {
                roomGO["MeatBun1"].SetActive(true);
                roomGO["MeatBunCollider"].SetActive(false);
                UserData.isAnimation = true;
            })
            .InsertCallback(1, () => {
                roomGO["DoorOpen"].SetActive(false);
            })
            .InsertCallback(1, () => {
                roomGO["DoorClose"].SetActive(true);
            })
            .InsertCallback(2, () => {
                roomGO["MeatBun1"].SetActive(false);
            })
            .InsertCallback(2, () => {
                roomGO["MeatBun2"].SetActive(true);
            })
            .InsertCallback(4, () => {
                roomGO["MeatBun2"].SetActive(false);
            })
            .InsertCallback(4, () => {
                roomGO["MeatBun3"].SetActive(true);
            })
            .InsertCallback(4.2f, () => {
                gameManager.ShowTapText("UseItemMeatBun");
            })
            .InsertCallback(4.2f, () => {
                UserData.SetFlag("MeatBunAnimationEnd", true);
            })
            .InsertCallback(4.2f, () => {
                UserData.isAnimation = false;
            })
        ;
        sequence.Play();
    }

    /**
    * ホット肉まん入手処理
    */
    void GetItemHotMeatBun () {
        if (UserData.GetFlag("ItemMax")) {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(8, true);
        UserData.SetFlag("GetItemHotMeatBun", true);
        gameManager.ShowTapText("GetItemHotMeatBun");

        ChangeImagesByFlag();
    }
}
