/*
 * Wraps the settings menu. ShowIn hides the settings and help buttons and slides the first group
 * in, and HideOut slides the group out. HideOut sets HideOver as the group's hide callback, and
 * HideOver hides the panel and brings both buttons back.
 */
using UnityEngine;
using DG.Tweening;

public class SettingSubPanelCtr : DoTweenAnimationPanel
{
	public SettingFirstGroupCtr firstGroupCtr;
	
	public GameObject settingBtn;
	public GameObject helpBtn;

	public override bool IOnBackHide()
	{
		HideOut(0.5f);
		return true;
	}

	
	public void ShowIn(float duration)
	{
		Util3D.SetItemVisible(settingBtn,false);
		Util3D.SetItemVisible(this,true,false);
		
		Util3D.SetItemVisible(helpBtn,false);
		firstGroupCtr.ShowIn(duration);
		
	}
	
	public void HideOut(float duration)
	{
		Util3D.SetItemVisible(this,false,false);
		firstGroupCtr.HideOut(duration);
		firstGroupCtr.Delegate_OnHideOver=HideOver;
	}
	
	public override void HideOver()
	{
		Util3D.SetItemVisible(this,false);
		Util3D.SetItemVisible(settingBtn,true);
		Util3D.SetItemVisible(helpBtn,true);
	}

	public void OnPress(bool state)
	{
		// Any press-down on the panel itself closes the menu.
		if(state)
		{
			HideOut(0.5f);
		}
	}
	
	public void ShowSettingBtn()
	{
		Util3D.SetItemVisible(settingBtn,true);
	}
}
