/*
 * Gives a UI object press feedback through ClickEvent handlers. On Awake, the Inspector value
 * actionType picks one of three behaviours, and each one registers a press handler and a release
 * handler on this same GameObject. Types 0 and 2 play a sound and tween the x and y scale down on
 * press, then back to scale on release. Type 1 tilts the object around z on press and straightens
 * it on release.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonAction : MonoBehaviour
{

    public float scale;
    public int lever;
    /// <summary>
    /// 0 shrinks by 10, 1 tilts, and 2 shrinks by 0.1. Any other value registers no handlers, so
    /// the object gets no press feedback.
    /// </summary>
    public int actionType = 0;

    private void Awake()
    {

        if (actionType == 0)
        {
            ActionType();
        }
        else if (actionType == 1)
        {
            ActionType1();
        }
        else if (actionType == 2)
        {
            ActionType2();
        }
    }

    /// <summary>
    /// scaleを小さくする
    /// </summary>
    void ActionType()
    {
        // scale must equal the object's resting scale, because release tweens back to it. For
        // scale 100, press goes to 90 and release returns to 100, with z held at 1.
        float smallScale = scale - 10f;

        //押した時
        ClickEvent.SetOnPressEvent(this.gameObject, () =>
        {
            Sound.PlaySE("pyoko", 1f);
            this.gameObject.transform.DOScale(new Vector3(smallScale, smallScale, 1f), 0.2f);
        }, false);

        //離した時
        ClickEvent.SetOnReleaseEvent(this.gameObject, () =>
        {
            this.gameObject.transform.DOScale(new Vector3(scale, scale, 1f), 0.2f);
        }, false);

    }

    /// <summary>
    /// 回転
    /// </summary>
    void ActionType1()
    {
        actionType = 1;
        //押した時
        ClickEvent.SetOnPressEvent(this.gameObject, () =>
        {
            // lever 1 tilts 5 degrees clockwise and lever 2 tilts 5 degrees counterclockwise. Any
            // other lever value leaves the angle alone on press, but release still sets it to 0.
            if (lever == 1)
            {
                this.gameObject.transform.eulerAngles = new Vector3(0, 0, -5);
            }
            else if (lever == 2)
            {
                this.gameObject.transform.eulerAngles = new Vector3(0, 0, 5);
            }
        }, true);

        //離した時
        ClickEvent.SetOnReleaseEvent(this.gameObject, () =>
        {
            this.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);

        }, true);
    }

    /// <summary>
    /// 逆に拡大する
    /// </summary>
    void ActionType2()
    {
        // The step is 0.1 here, which suits objects at unit scale: scale 1 presses to 0.9 and
        // releases back to 1.
        float smallScale = scale-0.1f;

        //押した時
        ClickEvent.SetOnPressEvent(this.gameObject, () =>
        {
            Sound.PlaySE("pyoko", 1f);
            this.gameObject.transform.DOScale(new Vector3(smallScale, smallScale, 1f), 0.2f);
        }, false);

        //離した時
        ClickEvent.SetOnReleaseEvent(this.gameObject, () =>
        {
            this.gameObject.transform.DOScale(new Vector3(scale, scale, 1f), 0.2f);
        }, false);
    }
}
