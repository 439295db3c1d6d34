/*
 * Exit confirmation dialog that appears and disappears instantly by toggling visibility, without
 * tweening. It places its title and buttons in one of two layouts depending on whether a small
 * full-screen ad is shown with it. The showAD flag is stored by ShowIn so that HideOut hides the
 * same ad. OnLayOut_CloseAD switches to the no-ad layout when the ad goes away.
 */
using UnityEngine;

/*
 *	退出dlg界面
 */
using DG.Tweening;

public class ExitDlgCtr : DoTweenAnimationPanel
{
	//title的button的tweenWidget
	public UIWidget titleWidget;
	public UIWidget btnWidget;

	private bool showAD = false;

	private float title_Y_NO_AD = 39.42506f;
	private float title_Y_AD = 178.4322f;
	private float btn_Y_NO_AD = -82.69717f;
	private float btn_Y_AD = -180.9635f;

	public override bool  IOnBackHide()
	{
		HideOut(0.5f);
		return true;
	}

	public void ShowIn(float duration, bool showAD)
	{
		// A repeated ShowIn while already visible is ignored, so the ad is not requested twice.
		if (m_IsVisible)
		{
			return;
		}
	
		this.showAD = showAD;
		
		Util3D.SetItemVisible(this, true);
		// LayOut reads the showAD field, so it must run after the field is assigned above.
		LayOut();
		if (showAD)
		{
			Platform.ShowFullScreenExitSmall();
		}
		
		m_IsVisible = true;
	}
	
	public void HideOut(float duration)
	{
		if (showAD)
		{
			Platform.HideFullScreenSmall();
		}
		
		m_IsVisible = false;
		Util3D.SetItemVisible(this, false);
	}

	private void LayOut()
	{
		Vector3 title_Pos = titleWidget.transform.localPosition;
		Vector3 btn_Pos = btnWidget.transform.localPosition;
		
		// Only y changes, and x and z are kept. With an ad the title sits at y 178.43 and the
		// buttons at -180.96. Without one they sit at 39.43 and -82.70.
		title_Pos.y = showAD ? title_Y_AD : title_Y_NO_AD;
		btn_Pos.y = showAD ? btn_Y_AD : btn_Y_NO_AD;

		titleWidget.transform.localPosition = title_Pos;
		btnWidget.transform.localPosition = btn_Pos;
	}

	public void OnLayOut_CloseAD()
	{
		showAD = false;
		// Clearing showAD first makes LayOut pick the no-ad positions. It also stops a later
		// HideOut from hiding the ad again.
		LayOut();
	}

	public void OnMoreGame()
	{
		HideOut(0.5f);

		UIMgr2D.Instance().menuPanelCtr.OnMoreGame();
		AudioManager.PlaySound_Btn();
	}

	//确认退出游戏
	public void OnOk()
	{
		m_IsVisible = false;
		GameMgr.Instance().Exit();
		AudioManager.PlaySound_Btn();
	}

	//取消退出游戏
	public void OnCancel()
	{
		HideOut(0.5f);
		AudioManager.PlaySound_Btn();
	}
}
