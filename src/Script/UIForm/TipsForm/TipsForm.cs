/*
 * Shows a pop-up message with one or two buttons. Init sets the texts, then plays a 0.4s grow-in
 * followed by a squash-and-stretch chain: TweenSize goes to (1.2,0.8), TweenSize2 to (0.8,1.2) and
 * TweenSize3 back to 1, each started by the previous tween's finish callback. A button click sends
 * its stored message name to the caller object and closes the form through TipsFormManager.
 */
using UnityEngine;

public class TipsForm : MonoBehaviour {
    public TweenScale formObj;
    public TweenScale TwSize;
    public GameObject singleBtn;
    public GameObject doubleBtn;
    public UILabel label;
    public UILabel[] BtnOk;
    public UILabel BtnNo;

    private GameObject Obj;
    string strOk = string.Empty;
    string strNo = string.Empty;

    public void Init(GameObject obj, string text, bool isDoubleBtn, string btnOk, string btnOkMsg, string btnNo, string btnNoMsg)
    {
        // The scale is reset to 0.1 so the grow-in starts from the same size on every reuse of the
        // panel.
        formObj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);

        // Both OK labels get the same text, so whichever button group is shown reads the same.
        BtnOk[0].text = btnOk;
        BtnOk[1].text = btnOk;
        BtnNo.text = btnNo;
        strOk = btnOkMsg;
        strNo = btnNoMsg;
        label.text = text;
        this.Obj = obj;

        if (obj == null)
        {
            Debug.LogError("TipsFrom的Obj传输错误");
        }
        
        // isDoubleBtn picks which button group is active. Exactly one is shown.
        singleBtn.SetActive(!isDoubleBtn);
        doubleBtn.SetActive(isDoubleBtn);

        formObj = UITweener.Begin<TweenScale>(formObj.gameObject, 0.4f);
        formObj.from = new Vector3(0.1f, 0.1f, 1f);
        formObj.to = new Vector3(1f, 1f, 1f);
        formObj.eventReceiver = this.gameObject;
        // The tween calls TweenSize by name on this object, which starts the next tween in the
        // chain.
        formObj.callWhenFinished = "TweenSize";
        formObj.Play();
    }

    void TweenSize()
    {
        TwSize = UITweener.Begin<TweenScale>(TwSize.gameObject, 0.18f);
        TwSize.from = new Vector3(1, 1, 1f);
        TwSize.to = new Vector3(1.2f, 0.8f, 1f);
        TwSize.eventReceiver = this.gameObject;
        TwSize.callWhenFinished = "TweenSize2";
        TwSize.method = UITweener.Method.EaseIn;
        TwSize.Play();
    }

    void TweenSize2()
    {
        TwSize = UITweener.Begin<TweenScale>(TwSize.gameObject, 0.36f);
        TwSize.from = new Vector3(1.2f, 0.8f, 1f);
        TwSize.to = new Vector3(0.8f, 1.2f, 1f);
        TwSize.eventReceiver = this.gameObject;
        // TweenSize3 sets no finish callback, so the chain ends after it at scale 1. The last
        // three steps take 0.18+0.36+0.18 = 0.72s.
        TwSize.callWhenFinished = "TweenSize3";
        TwSize.method = UITweener.Method.EaseOut;
        TwSize.Play();
    }

    void TweenSize3()
    {
        TwSize = UITweener.Begin<TweenScale>(TwSize.gameObject, 0.18f);
        TwSize.from = new Vector3(0.8f, 1.2f, 1f);
        TwSize.to = new Vector3(1, 1, 1f);
        TwSize.method = UITweener.Method.EaseIn;
        TwSize.Play();
    }

    void TweenOver()
    {
        TwSize.enabled = false;
        TwSize.transform.localScale = new Vector3(1, 1, 1f);
    }

    void OnClickOK()
    {
        // The message is sent only when a target exists and a message name was given. An empty
        // name just closes the form.
        if(Obj != null && strOk != string.Empty)
        {
            Obj.SendMessage(strOk);
        }
        Global.TipsFormMgr.CloseForm();
    }

    void OnClickNo()
    {
        if (Obj != null && strNo != string.Empty)
        {
            Obj.SendMessage(strNo);
        }
        Global.TipsFormMgr.CloseForm();
    }
}
