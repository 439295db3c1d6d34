/*
 * Slides the settings menu group in and out with DOTween and handles its leave and buy-cue
 * buttons. Each sequence is built on first use with auto-kill off and restarted on later calls, so
 * only the first call's duration is used. Back navigation hides the group and reports it as
 * handled.
 */
using UnityEngine;
using DG.Tweening;

public class SettingFirstGroupCtr : DoTweenAnimationPanel {
	public override bool IOnBackHide()
	{
		HideOut(0.5f);
		return true;
	}
	public virtual void ShowIn(float duration)
	{
		startPot.Set(-375,121,0);
		endPot.Set(-375,300,0);
		if(m_ShowInSequence==null)
		{
			m_ShowInSequence=DOTween.Sequence();
			m_ShowInSequence.Append(MoveIn(duration)).SetAutoKill(false).OnComplete(()=>ShowOver());
		}
		else
		{
			m_ShowInSequence.Restart(true);
		}
		Vector3 newPot=endPot;
		this.transform.localPosition=newPot;
		
		Util3D.SetItemVisible(this,true);
	}
	public virtual void HideOut(float duration)
	{
		endPot.y=300;
		if(m_HideOutSequence==null)
		{
			m_HideOutSequence=DOTween.Sequence();
			m_HideOutSequence.Append(MoveOut(duration)).SetAutoKill(false).OnComplete(()=>HideOver());
		}
		else
		{
			m_HideOutSequence.Restart(true);
		}
		Vector3 newPot=startPot;
		this.transform.localPosition=newPot;
	}
	
	public void OnLeave()
	{
		UIMgr2D.Instance().dlgPanelCtr.leaveDlgCtr.OnShow();
		AudioManager.PlaySound_Btn();
	}
	public void OnBuyCue()
	{
		UIMgr2D.Instance().playPanelCtr.OnShopShow();
		AudioManager.PlaySound_Btn();
	}
}
