/*
 * Handlers that set the UserData animation flag, play a sound effect, and leave for
 * MovieAdBeforeScene through a faded scene change.
 */
using UnityEngine;

public class GameOverAnimationController : MonoBehaviour
{
    GameManager gameManager;

    public GameOverAnimationController()
    {
    }

    void Start()
    {
        gameManager =GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void StartAnimation()
    {
        UserData.isAnimation = true;
    }

    void EndAnimation()
    {
        UserData.isAnimation = false;
    }

    /// <summary>
    /// The animation flag and the two stored flags are reset before the fade starts, so the next
    /// scene sees them cleared.
    /// </summary>
    void ChangeSceneGameOver()
    {
        UserData.isAnimation = false;
        UserData.SetFlag("OnClickSwitch", false);
        UserData.SetFlag("GetItemSkull", false);
        LayoutController.ChangeScene("MovieAdBeforeScene");
    }

    void SetSoundStupid()
    {
        Sound.PlaySE("stupid");
    }

    void ShowText()
    {
    }

    void HideText()
    {
    }
}
