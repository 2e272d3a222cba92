/*
 * Shows a poster as a static detail view with no puzzle state. OnActiveLayout collects the child
 * objects by name, hides the dictionary objects, clears the navigation arrows and wires only the
 * close button. That button hides the detail and plays a sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class DetailPosterR10Controller : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;

        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow("");

        ClickEvent.SetOnClickEvent
        (
            roomGO["ButtonBatsu"],
            () =>
            {
                gameManager.HideDetail();
                Sound.PlaySE("pyoko");
            }
        );

        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {

    }
}
