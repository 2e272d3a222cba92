/*
 * Shows a purchase prompt for one product and reports the player's choice. ButItem fills the
 * message and wires the two buttons: OK calls the success callback and Cancel calls the fail
 * callback, each with an empty message, and either click then destroys the dialog object. Child UI
 * parts are found by path under DialogPanel.
 */
using System;
using com.norriria.fenlera;
using UnityEngine;
using UnityEngine.UI;

public class FakeStoreDialog : MonoBehaviour
{
    private const string mDefaultMsg = "Buy {@@purchase_id} ?";
    //标题<br />(内购)
    private Text mDialogTitle = null;
    //信息
    private Text mDialogMessage = null;
    //当不存要消息时会出现的<br />左边按钮及右边按钮
    private Button mButtonOK = null;
    private Button mButtonCancel = null;

    private Action<IPaymentCallbackMsg> t_successCallback;
    private Action<IPaymentCallbackMsg> t_failCallback;

    private void InitComponents()
    {
        mDialogTitle = transform.Find("DialogPanel/DialogTitle").GetComponent<Text>();
        mDialogMessage = transform.Find("DialogPanel/DialogMessage").GetComponent<Text>();
        mButtonOK = transform.Find("DialogPanel/ButtonOK").GetComponent<Button>();
        mButtonCancel = transform.Find("DialogPanel/ButtonCancel").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        InitComponents();
    }

    void Update()
    {
    }

    public void SetTitle(string title)
    {
        mDialogTitle.text = title;
    }

    public void ButItem(string currentProductID, Action<IPaymentCallbackMsg> successCallback,
        Action<IPaymentCallbackMsg> failCallback)
    {
        // Called again here because ButItem runs right after Instantiate, before Start, so the
        // fields would still be null.
        InitComponents();
        // For product gold_100 the text becomes Buy gold_100 ?.
        mDialogMessage.text = mDefaultMsg.Replace("{@@purchase_id}", currentProductID);

        t_successCallback=successCallback;
        t_failCallback=failCallback;

        mButtonOK.onClick.AddListener(() =>
        {
            t_successCallback(new PaymentCallbackMsg(""));
            Destroy(gameObject);
        });
        mButtonCancel.onClick.AddListener((() =>
        {
            t_failCallback(new PaymentCallbackMsg(""));
            Destroy(gameObject);
        }));

    }
}
