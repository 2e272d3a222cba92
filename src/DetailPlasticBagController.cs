/*
 * Runs the plastic bag close-up, where items are taken in a fixed order. Taking the meat bun lets
 * the tissue be moved aside, and moving the tissue lets the battery be taken. Each step sets a
 * UserData flag that the next step checks, and ChangeImagesByFlag hides items already taken when
 * the view reopens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class DetailPlasticBagController : LayoutController
{
    private GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("");

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
        {
            gameManager.HideDetail();
            Sound.PlaySE("pyoko");
        });

        ClickEvent.SetOnClickEvent(roomGO["MeatBun"], () => GetItemMeatBun());
        ClickEvent.SetOnClickEvent(roomGO["Tissue"], () => OnClickTissue());
        ClickEvent.SetOnClickEvent(roomGO["Battery"], () => GetItemBattery());

        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("GetItemMeatBun"))
        {
            roomGO["MeatBun"].SetActive(false);
        }

        if (UserData.GetFlag("GetItemBattery"))
        {
            roomGO["Battery"].SetActive(false);
        }
    }

    private void GetItemMeatBun()
    {
        // A full inventory shows the item-max message and changes nothing.
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            // Adds item 7 and sets the flag that hides the bun later and unlocks the tissue.
            gameManager.GetItem(7, true);
            UserData.SetFlag("GetItemMeatBun", true);
            gameManager.ShowTapText("GetItemMeatBun");
            ChangeImagesByFlag();
        }
    }

    private void OnClickTissue()
    {
        if (!UserData.GetFlag("GetItemMeatBun")) return;
        UserData.SetFlag("OnClickTissue", true);
        // Slides the tissue to a fixed local position over 0.5s, uncovering the battery.
        roomGO["Tissue"].transform.DOLocalMove(new Vector3(-115, 160, -8), 0.5f);
    }

    private void GetItemBattery()
    {
        // The full-inventory check comes before the tissue check, so with a full inventory the
        // message shows even when the tissue has not been moved.
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
        }
        else
        {
            if (!UserData.GetFlag("OnClickTissue")) return;
            // Item 1 is the item that the control panel's UseItemBattery accepts.
            gameManager.GetItem(1, true);
            UserData.SetFlag("GetItemBattery", true);
            gameManager.ShowTapText("GetItemBattery");
            ChangeImagesByFlag();
        }
    }

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
