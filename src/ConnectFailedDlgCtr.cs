/*
 * Shows a connection-failure message with a retry button and either an offline or a cancel button,
 * and passes the player's choice to caller-supplied delegates. Show must be called after the
 * delegates are set. Each button handler hides the dialog, runs its delegate once, then clears it.
 */
using UnityEngine;

public class ConnectFailedDlgCtr : DoTweenAnimationPanel
{
	public delegate void TipDlgDelegate();//委托
	public TipDlgDelegate Delegate_OnTry;
	public TipDlgDelegate Delegate_OnOffline;
	public TipDlgDelegate Delegate_OnCancle;
	
	public UILabel dsp_UILabel;
	public GameObject offLine_Btn;
	public GameObject cancle_Btn;
	
	public void Show(string tip, bool cancle)
	{
        dsp_UILabel.text = tip;
        Util3D.SetItemVisible(this, true);
		// The offline and cancel buttons are shown one at a time, so cancle true shows only Cancel
		// and false shows only Offline.
		Util3D.SetItemVisible(offLine_Btn, !cancle);
		Util3D.SetItemVisible(cancle_Btn, cancle);
		
		m_IsVisible = true;
	}

	public void Hide()
	{
		Util3D.SetItemVisible(this, false);
		m_IsVisible = false;
	}	
	
	//重试
	public void OnTry()
	{
		Hide();
		// The delegate is cleared after one call, so a caller has to assign it again before the
		// next Show. The other two delegates keep their values.
		if (Delegate_OnTry != null)
		{
			Delegate_OnTry();
		}
		
		Delegate_OnTry = null;
	}
	
	//离线
	public void OnOffLine()
	{
		Hide();
		if (Delegate_OnOffline != null)
		{
			Delegate_OnOffline();
		}
		Delegate_OnOffline = null;
	}
	
	//取消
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
