/*
 * Base for layout components: a static faded scene change, a hook that runs one frame after each
 * enable, and child lookups by path relative to this transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LayoutController : MonoBehaviour
{
    public static void ChangeScene(string sceneName)
    {
        // LoadScene runs inside the fade-to-black callback so the switch happens behind the black
        // screen; the fade back starts right after.
        BlackOutController.ToBlack(() =>
        {
            SceneManager.LoadScene(sceneName);
            BlackOutController.FromBlack();
        });
    }

    /// <summary>
    /// アクティベート時に行う処理を書く
    ///
    /// StartCoroutine(Wait()); // 1フレーム待つ
    /// yield return null;
    ///
    /// </summary>
    public virtual IEnumerator OnActiveLayout()
    {
        yield break;
    }

    /// <summary>
    ///  これがないとリロード時にのみ処理が実行される
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(OneFrameWaiter());
    }

    IEnumerator OneFrameWaiter()
    {
        
        // Waiting one frame before OnActiveLayout lets that frame's remaining enable and Start
        // calls finish before subclass code runs.
        yield return null;
        StartCoroutine(OnActiveLayout());
        yield return null;
    }

    public GameObject Find(string target)
    {
        // transform.Find returns null for a missing path, so this line throws; FindTransform
        // returns the null instead.
        return this.transform.Find(target).gameObject;
    }

    public Transform FindTransform(string target)
    {
        return this.transform.Find(target);
    }


    public void Show(string target)
    {
        this.transform.Find(target).gameObject.SetActive(true);
    }

    public void Hide(string target)
    {
        this.transform.Find(target).gameObject.SetActive(false);
    }
}
