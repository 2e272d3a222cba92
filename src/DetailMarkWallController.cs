/*
 * Shows the mark wall close-up, where using item 17 on the mark swaps it for a shining version.
 * Only the close button and the mark react to clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class DetailMarkWallController : LayoutController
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

        ClickEvent.SetOnClickEvent(roomGO["Mark"], () => UseItemBlackLight());

        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
    }

    private void UseItemBlackLight()
    {
        // Any other selected item does nothing. The swap changes only the scene objects and sets
        // no UserData flag.
        if (UserData.selectedItem != 17) return;

        roomGO["Mark"].SetActive(false);
        roomGO["Shine"].SetActive(true);
        Sound.PlaySE("discovery");
    }

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
