/*
 * Plain message box without animation. Show offers a single done button, and ShowAsk offers try
 * and cancel. Each button hides the box first, then calls its delegate and clears it. Only the
 * pressed button's delegate is cleared; the others stay set for a later showing.
 */
using UnityEngine;


/*
 * 提示
 */

public class TipDlgCtr : DoTweenAnimationPanel
{

    public delegate void TipDlgDelegate();

    public TipDlgDelegate Delegate_OnDone;
    public TipDlgDelegate Delegate_OnTry;
    public TipDlgDelegate Delegate_OnCancle;

    public UILabel dsp_UILabel;
    public GameObject done_Btn;
    public GameObject try_Btn;
    public GameObject cancle_Btn;


    //显示提示
    public  void Show(string tip)
    {
        dsp_UILabel.text = tip;

        Util3D.SetItemVisible(this, true);
        Util3D.SetItemVisible(done_Btn, true);
        Util3D.SetItemVisible(try_Btn, false);
        Util3D.SetItemVisible(cancle_Btn, false);
        m_IsVisible = true;
    }
    //显示询问
    public void ShowAsk(string tip)
    {
        // Question form: Done is hidden, and Try and Cancel are shown.
        dsp_UILabel.text = tip;

        Util3D.SetItemVisible(this, true);
        Util3D.SetItemVisible(done_Btn, false);
        Util3D.SetItemVisible(try_Btn, true);
        Util3D.SetItemVisible(cancle_Btn, true);
    }


    public void Hide()
    {
        Util3D.SetItemVisible(this, false);
        m_IsVisible = false;
    }


    public void OnDone()
    {
        // Hiding comes before the delegate, so a delegate that shows the box again is not undone
        // afterwards.
        Hide();

        if (Delegate_OnDone != null)
        {
            Delegate_OnDone();
        }
        Delegate_OnDone = null;
        
    }
    public void OnTry()
    {
        Hide();

        if (Delegate_OnTry != null)
        {
            Delegate_OnTry();
        }
        Delegate_OnTry = null;
    }

    public void OnCancle()
    {
        Hide();
        if (Delegate_OnCancle != null)
        {
            Delegate_OnCancle();
        }
        Delegate_OnCancle = null;
    }

   
   
}
