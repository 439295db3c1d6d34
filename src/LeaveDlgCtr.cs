/*
 * Confirmation shown when leaving a match. OnShow displays the dialog, pauses the game unless it
 * is a network match, and shows a platform feature view. OnLeave and OnCancle both hide the
 * dialog, resume the game and hide that view. OnLeave also sends a leave message for network
 * matches and returns to the menu.
 */
using UnityEngine;

/*
 *	Home界面退出
 */
using DG.Tweening;

public class LeaveDlgCtr : DoTweenAnimationPanel
{
	public UILabel dsp_UILabel;

	//确认离开
	public void OnLeave()
	{
		if (GameData.Instance().poolData.isNetVs)
		{
			NetMgr.Instance().Leave(1);
		}

		// The flag is set before OnBack2Menu runs, so it is already in place when the menu scene
		// comes back.
		GameMgr.Instance().M_MenuSceneCtr.M_EnterShowBasePanel = true;
		GameMgr.Instance().M_PlaySceneCtr.OnBack2Menu();

		Util3D.SetItemVisible(gameObject, false, true);
		GameMgr.Instance().ResumeGame();
		
		m_IsVisible = false;

		AudioManager.PlaySound_Btn();
		
		Platform.HideFeatureView();
	}

	//取消离开
	public void OnCancle()
	{
		Util3D.SetItemVisible(gameObject, false, true);
		GameMgr.Instance().ResumeGame();
		
		m_IsVisible = false;

		AudioManager.PlaySound_Btn();
		Platform.HideFeatureView();
	}

	public void OnShow()
	{
		m_IsVisible = true;
		dsp_UILabel.text = "If you leave now, you will lost the game. Are you sure?";
		Util3D.SetItemVisible(gameObject, true, true);
		// Network matches are not paused.
		if (!GameData.Instance().poolData.isNetVs)
		{
			GameMgr.Instance().PauseGame();
		}
		Platform.ShowFeatureView();
	}
}
