/*
 * Holds a reference to each dialog controller and routes requests to show them. Almost every Show
 * method does the same two steps. First it registers the dialog with whichever scene controller is
 * active, menu or play, through AddPanel. Then it calls the dialog's own ShowIn with a 0.5-second
 * duration and any extra arguments. CanOnBack tells the back-key handling whether the exit flow
 * may open, and it refuses while certain popups are visible. Init forwards to the Init of five
 * dialogs: coin, gem, rank rule, daily bonus and avatar.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SocialPlatforms;

public class DlgPanelCtr : MonoBehaviour
{
	public UIPanel panel;
	public UIPanel panel1;

	public UIPanel panel2;

	public LeaveDlgCtr leaveDlgCtr;
	public TipDlgCtr tipDlgCtr;
	public TipDlgCtr vsModeInfCtr;
	
	public RewardDlgCtr rewardDlgCtr;
	public PlayerInfDlgCtr playerInfDlgCtr;
	public OperationResponseDlgCtr operationResponseDlgCtr;
	public BuyCueBoxDlgCtr buyCueBoxDlgCtr;
	public CueDlgCtr cueDlgCtr;
	/// <summary>
	/// The coin and gem dialogs share the PurchaseDlgCtr type, and ShowCoinDlg and ShowGemDlg
	/// decide which instance is shown.
	/// </summary>
	public PurchaseDlgCtr coinDlgCtr;
	public PurchaseDlgCtr gemDlgCtr;
	public LimitedTimeDlgCtr limitedTimeDlgCtr;
	public SettingDlgCtr settingDlgCtr;
	public SpecialTipDlgCtr specialTipDlgCtr;
	public RankResultDlgCtr rankResultDlgCtr;
	public RankRuleDlgCtr rankRuleDlgCtr;
	
	public FacebookDlgCtr facebookDlgCtr;
	public DailyBounsDlgCtr dailyBounsDlgCtr;
	public RateDlgCtr rateDlgCtr;
	public OfflineResultDlgCtr offlineResultDlgCtr;
	public CueInfoDlgCtr cueInfoDlgCtr;
	public CueDurabilityDlgCtr cueDurabilityDlgCtr;
	public ChangeNameDlgCtr changeNameDlgCtr;
	public AvatarIconItemDlgCtr avatarIconItemDlgCtr;
	public ExitDlgCtr exitDlgCtr;
	public VersionUpdateDlgCtr versionUpdateDlgCtr;
	public ShareDlgCtr shareDlgCtr;
	public ConnectFailedDlgCtr connectFailedDlgCtr;
	
	public bool IsConnectDlgShowing()
	{
		// Reads the connect-failed dialog's visibility flag directly, so this is true exactly
		// while that dialog is showing.
		return connectFailedDlgCtr.M_IsVisible;
	}

	//安卓Back键点击后弹出“Exit”界面，先处理确认弹框状态然后处理弹出框的状态
	public bool CanOnBack()
	{
		// Each check returns false as soon as one listed dialog is visible, so the order of the
		// checks does not change the result. Only these ten dialogs block the back key here;
		// dialogs such as purchase, cue or settings are not checked.
		if (leaveDlgCtr.M_IsVisible)
		{
			return false;
		}
		
		if (tipDlgCtr.M_IsVisible)
		{
			return false;
		}
		if (connectFailedDlgCtr.M_IsVisible)
		{
			return false;
		}
		if (rewardDlgCtr.M_IsVisible)
		{
			return false;
		}
		if (rateDlgCtr.M_IsVisible)
		{
			return false;
		}
		if (versionUpdateDlgCtr.M_IsVisible)
		{
			return false;
		}
		if (shareDlgCtr.M_IsVisible)
		{
			return false;
		}
		if (offlineResultDlgCtr.M_IsVisible)
		{
			return false;
		}

		if (cueDurabilityDlgCtr.M_IsVisible)
		{
			return false;
		}

		if (exitDlgCtr.M_IsVisible)
		{
			return false;
		}

		// Reached only when none of the ten listed dialogs is visible.
		return true;
	}

	public void ShowChangeNameDlg()
	{
		// Scene choice comes from GameMgr: the dialog goes to the menu scene if in menu, otherwise
		// to the play scene if in play. In any other state neither AddPanel runs, but ShowIn below
		// is still called.
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(changeNameDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(changeNameDlgCtr);
		}

		changeNameDlgCtr.ShowIn(0.5f);
	}

	public void ShowAvatarIconItemDlg()
	{
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(avatarIconItemDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(avatarIconItemDlgCtr);
		}

		avatarIconItemDlgCtr.ShowIn(0.5f);
	}

	public void ShowCueInfoDlg(int type, CueData cueData)
	{
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(cueInfoDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(cueInfoDlgCtr);
		}
		
		// The type and cueData arguments are passed through unchanged to the cue info dialog.
		cueInfoDlgCtr.ShowIn(0.5f, type, cueData);
	}

	public void ShowRankRuleDlg(int type)
	{
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(rankRuleDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(rankRuleDlgCtr);
		}

		// The type argument is forwarded as is; this method does not check its range.
		rankRuleDlgCtr.ShowIn(0.5f,type);
	}

	public void ShowRankResultDlg(int type)
	{
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(rankResultDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(rankResultDlgCtr);
		}

		rankResultDlgCtr.ShowIn(0.5f,type);
	}

	public void ShowSpecialTipDlg(string title, string dsp)
	{
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(specialTipDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(specialTipDlgCtr);
		}

		// Title and description strings are forwarded to the special tip dialog exactly as given.
		specialTipDlgCtr.ShowIn(0.5f,title,dsp);
	}

	public void ShowCoinDlg()
	{
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(coinDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(coinDlgCtr);
		}

		coinDlgCtr.ShowIn(0.5f);
	}

	public void ShowGemDlg()
	{
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(gemDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(gemDlgCtr);
		}


		gemDlgCtr.ShowIn(0.5f);
	}

	public void ShowOperationgResponseDlg(int type)
	{
		// Unlike the other Show methods, this one picks the scene from GameState's SceneState
		// instead of GameMgr.IsInMenu/IsInPlay. Any state other than PLAY or MENU skips AddPanel,
		// but the dialog is still shown.
		switch (GameState.Instance().M_SceneState)
		{
			case SceneState.PLAY:
				GameMgr.Instance().M_PlaySceneCtr.AddPanel(operationResponseDlgCtr);
				break;
			case SceneState.MENU:
				GameMgr.Instance().M_MenuSceneCtr.AddPanel(operationResponseDlgCtr);
				break;
		}

		operationResponseDlgCtr.ShowIn(0.5f, type);
	}

	public void ShowBuyCueBoxDlg()
	{
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(buyCueBoxDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(buyCueBoxDlgCtr);
		}
		
		buyCueBoxDlgCtr.ShowIn(0.5f);
	}

	public void ShowCueDlg(int id)
	{
		if (GameMgr.Instance().IsInMenu())
		{
			GameMgr.Instance().M_MenuSceneCtr.AddPanel(cueDlgCtr);
		}
		else if (GameMgr.Instance().IsInPlay())
		{
			GameMgr.Instance().M_PlaySceneCtr.AddPanel(cueDlgCtr);
		}
		
		// The cue id is resolved to its CueData here, so callers pass only an id and the dialog
		// receives the looked-up record.
		CueData cd=CueData.GetCueDataById(id);
		cueDlgCtr.ShowIn(0.5f, cd);
	}

	public  void Init()
	{
		// Each listed dialog prepares its own content when Init is called.
		coinDlgCtr.Init();
		gemDlgCtr.Init();
		rankRuleDlgCtr.Init();
		dailyBounsDlgCtr.Init();
		avatarIconItemDlgCtr.Init();
	}
}
