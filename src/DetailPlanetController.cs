/*
 * Shows the view through the window. Before the telescope is placed, only the Window image
 * appears. Afterwards, the planet is shown on a backdrop tinted opaque black. The close button is
 * the only input.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DetailPlanetController : LayoutController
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

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => {
            gameManager.HideDetail();
            Sound.PlaySE("pyoko", 1.0f);
        });

        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag () {
        if (!UserData.GetFlag("UseItemTelescope")) {
            roomGO["Window"].SetActive(true);
        } else {
            roomGO["Planet"].SetActive(true);
            // Tinting the base sprite to black with full alpha turns the whole background dark
            // behind the planet.
            roomGO["DetailBase"].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        }
    }
}
