/*
 * Shows a purchase confirmation dialog for one product id and reports the player's choice through
 * two callbacks. ButItem finds the text and button components under DialogPanel, fills the message
 * template, stores the callbacks, and wires OK to the success callback and Cancel to the fail
 * callback. Both callbacks receive a PaymentCallbackMsg built from an empty string, and either
 * button then destroys the dialog's GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.norriria.gameworks;

public class FakeStoreDialog : MonoBehaviour
{
    /// <summary>
    /// The token is swapped by plain text replacement, so product id "gem_10" gives the message
    /// "Buy gem_10 ?".
    /// </summary>
    private const string mDefaultMsg = "Buy {@@purchase_id} ?";


    private Text mDialogTitle;
    private Text mDialogMessage;

    private Button mButtonOK;
    private Button mButtonCancel;

    //payment callback
    private Action<IPaymentCallbackMsg> t_successCallback;
    private Action<IPaymentCallbackMsg> t_failCallback;

    /// <summary>
    /// Find paths are relative to this object; if a child is missing, Find returns null and the
    /// GetComponent call on it throws NullReferenceException.
    /// </summary>
    private void InitComponents()
    {
        this.mDialogTitle = transform.Find("DialogPanel/DialogTitle").GetComponent<Text>();
        this.mDialogMessage = transform.Find("DialogPanel/DialogMessage").GetComponent<Text>();
        this.mButtonOK = transform.Find("DialogPanel/ButtonOK").GetComponent<Button>();
        this.mButtonCancel = this.transform.Find("DialogPanel/ButtonCancel").GetComponent<Button>();
    }

	// Use this for initialization
	void Start () {
        InitComponents();
    }

    private void Update()
    {

    }

    /// <summary>
    /// Needs mDialogTitle to be assigned, so it must run after Start or after ButItem has called
    /// InitComponents.
    /// </summary>
    public void SetTitle(string title)
    {
        this.mDialogTitle.text = title;
    }

    /// <summary>
    /// to buy a product
    /// </summary> 
    public void ButItem(string currentProductID,
        Action<IPaymentCallbackMsg> successCallback, Action<IPaymentCallbackMsg> failCallback)
    {
        // Looks the components up again here so the dialog works when ButItem runs in the same
        // frame as instantiation, before Start has run.
        InitComponents();

        mDialogMessage.text = mDefaultMsg.Replace("{@@purchase_id}", currentProductID);

        //callback
        t_successCallback = successCallback;
        t_failCallback = failCallback;

		this.mButtonOK.onClick.AddListener (()=>{
			t_successCallback(new PaymentCallbackMsg(string.Empty));
			// Destroy takes effect at the end of the frame, after the callback has returned.
			Destroy(this.gameObject);
		});

		this.mButtonCancel.onClick.AddListener (()=>{
            t_failCallback(new PaymentCallbackMsg(string.Empty));
			Destroy(this.gameObject);
		});
    }
}
