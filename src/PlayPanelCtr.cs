/*
 * Holds the in-game HUD and routes its button events and state changes to child controllers and
 * the play scene. Enter picks a tutorial layout for pool type 100 and a normal layout otherwise.
 * _Reset and SetVisible restore child controls for a round, and Exit or Hide take the panel down.
 * View switching and help tips behave differently in net games.
 */
using UnityEngine;

public class PlayPanelCtr : MonoBehaviour {
	public UISprite view_UISprite;
	public UISprite freeBallMoveIcon_UISprite;
	
	//up
	public BallSlotMgr ballSlotMgr;
	public RoleGroupCtr roleGroupCtr;	
	//buttom
	public SpinCtr  spinCtr;
	public LeaveDlgCtr leaveDlgCtr;
	public UISprite moveBall_UISprite;
	public ForceCtr forceCtr;
	public FineAdjustDirCtr fineAdjustCtr;
	public TipWidgetManager playTip;
	public PushOutCtr pushOutCtr;
	
	
	public NetStateCtr netStateCtr;
	public SettingSubPanelCtr settingSubPanelCtr;
	public OppoNetStateCtr oppoNetStateCtr;
	
	public UnityEngine.GameObject viewAndSpinObj;
	public ChatSelectGroupCtr chatSelectGroupCtr;
	
	
	public HelpInfoGroupCtr helpInfoGroupCtr;
	
	public UIWidget freeBallHandTip_UIWidget;
	
	public LeftTimeTipCtr leftTimeTipCtr;
	
	void Update ()
	{		

	}

	public void FillBall(int id,int ballId)
	{
		if(!ballSlotMgr.gameObject.active)
		{
			return;
		}
		
		ballSlotMgr.FillBall(id,ballId);
	}
	
	public void UpdateUI_FillBallColor(int curPlayId)
	{
		ballSlotMgr.UpdateUI_FillBallColor(curPlayId);
	}
	
	public void OnSwitchView()
	{
		// Views limited to 3D ignore the button and play no sound.
		if(GameMgr.Instance().M_PlaySceneCtr.IsOnly3dView())//not allow switch
		{
			return;
		}
		bool isCanOp=GameMgr.Instance().M_PlaySceneCtr.poolCtr.CanResponsePlayUIEvent();
		// In a net game the switch also sends Pvp message 29, and the click sounds only when the
		// pool controller accepts UI input. Locally the click sounds even when switching is
		// refused.
		if(GameData.Instance().poolData.isNetVs)
		{
			if(isCanOp)
			{
				GameMgr.Instance().M_PlaySceneCtr.OnSwitchView();
				NetMgr.Instance().Pvp(29,-1,-1,-1,-1,-1,null);
				AudioManager.PlaySound_Btn();
			}
		}
		else
		{
			bool isCanLocalOp=GameMgr.Instance().M_PlaySceneCtr.poolCtr.CanLocalSwitchView();
			if(isCanLocalOp)
			{
				GameMgr.Instance().M_PlaySceneCtr.OnSwitchView();
			}
			AudioManager.PlaySound_Btn();
		}
	}
	
	public void UpdateUI_View(int id)
	{
		// Shows the 3D sprite while in the 2D view and the 2D sprite in any other view.
		if(id==PlaySceneCtr.view_2d)
		{
			this.view_UISprite.spriteName="3D_Camara_btn";
		}
		else
		{
			this.view_UISprite.spriteName="2D_Camara_btn";
		}
	}
	
	public void OnMenu()
	{
		leaveDlgCtr.OnShow();
	}
	public void OnSetting()
	{
		// Pool type 100 takes the tutorial path in Enter, and here the button leaves the tutorial
		// instead of opening settings.
		if(GameData.Instance().poolData.poolType==100)
		{
			UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.ExitTutorial();
		}
		else
		{
			settingSubPanelCtr.ShowIn(0.5f);
			UIMgr2D.Instance().playPanelCtr.helpInfoGroupCtr.HandleCurTip(Var.HELP_LEAVE);
		}
		AudioManager.PlaySound_Btn();
	}
	public void OnHelp()
	{
		helpInfoGroupCtr.ShowIn(0.5f);
		AudioManager.PlaySound_Btn();
	}
	
	
	//---------other--------
	public void UpdateMoveBallPos(Vector3 pot)
	{
		moveBall_UISprite.transform.position=pot;
	}
	public void SetMoveBallVisible(bool visible)
	{
		Util3D.SetItemVisible(moveBall_UISprite,visible);
	}
	
	public void UpdateUI_Role()
	{
		roleGroupCtr.UpdateVsPlayInof();
	}
	
	public void _Reset()
	{
		// Prepares the HUD for a round. Child controls are reset and the moving ball and free-ball
		// hand are hidden. The view button's parent shows only when the scene is not limited to
		// 3D.
		Util3D.SetItemVisible(this,true);
		spinCtr._Reset();
		forceCtr._Reset();
		pushOutCtr._Reset();
		Util3D.SetItemVisible(moveBall_UISprite,false);
		roleGroupCtr._Reset();
		ballSlotMgr._Reset();
		helpInfoGroupCtr._Reset();
		if(GameMgr.Instance().M_PlaySceneCtr.IsOnly3dView())
		{
			Util3D.SetItemVisible(view_UISprite.parent,false);
		}
		else
		{
			Util3D.SetItemVisible(view_UISprite.parent,true);
		}
		chatSelectGroupCtr._Reset();
		playTip.Clear();
		Util3D.SetItemVisible(freeBallHandTip_UIWidget,false);
		
		leftTimeTipCtr._Reset();
	}

	public void Set_TopUI_Invalid()
	{
		roleGroupCtr.SetAllInvalid();
		ballSlotMgr.SetAllInvalid();
	}
	
	public void Set_TopUI_Valid()
	{
		roleGroupCtr.SetAllValid ();
		ballSlotMgr.SetAllValid();
	}
	
	public void SetVisible()
	{
		Util3D.SetItemVisible(this,true);
		spinCtr._Reset();
		forceCtr._Reset();
		pushOutCtr._Reset();
		Util3D.SetItemVisible(freeBallMoveIcon_UISprite,false);
	}
	
	public void ShowPlayerInfDlg(float duration,PlayerData data, int type)
	{
		PlayerInfDlgCtr dlg=UIMgr2D.Instance().dlgPanelCtr.playerInfDlgCtr;
		// Registers the dialog with the play scene before it slides in.
		GameMgr.Instance().M_PlaySceneCtr.AddPanel(dlg);
		dlg.ShowIn(0.5f,data,type);
	}
	
	public void SetNetStateVisible(bool visible)
	{
		// The info panel's net indicator is hidden whatever the argument, so only this panel's
		// indicator can show.
		UIMgr2D.Instance().infPanelCtr.SetNetStateVisible(false);
		Util3D.SetItemVisible(netStateCtr,visible);
	}
	
	public void Exit()
	{
		SetNetStateVisible(false);
		playTip.Clear();
		oppoNetStateCtr._Reset();
		leftTimeTipCtr._Reset();
		Util3D.SetItemVisible(this,false);
	}
	
	public void Hide()
	{
		Util3D.SetItemVisible(this,false);
	}
	
	public void Enter()
	{
		if(GameData.Instance().poolData.poolType==100)
		{
			this.Enter_Tutorail();
		}
		else
		{
			this.Enter_Normal();
		}
	}
	private void Enter_Normal()
	{
		SetNetStateVisible(true);
		Util3D.SetItemVisible(settingSubPanelCtr,false);
		Util3D.SetItemVisible(helpInfoGroupCtr,false);
		settingSubPanelCtr.ShowSettingBtn();
		oppoNetStateCtr._Reset();
	}
	private void Enter_Tutorail()
	{
		SetNetStateVisible(false);
		Util3D.SetItemVisible(settingSubPanelCtr,false);
		// The settings button appears in the tutorial only once the tutorial has been finished
		// before; otherwise it stays hidden.
		if(GameData.Instance().settingData.isTutorialOver)//have finish tutorial,not a new account
		{
			settingSubPanelCtr.ShowSettingBtn();
		}
		else
		{
			Util3D.SetItemVisible(settingSubPanelCtr.settingBtn,false);
		}
		oppoNetStateCtr._Reset();
		Util3D.SetItemVisible(helpInfoGroupCtr.helpBtn,false);
		
		// The tutorial strips the HUD down, hiding slots, roles, fine aim, force, spin, the view
		// group, chat and help.
		Util3D.SetItemVisible(ballSlotMgr,false);
		Util3D.SetItemVisible(roleGroupCtr,false);
		Util3D.SetItemVisible(fineAdjustCtr,false);
		Util3D.SetItemVisible(forceCtr,false);
		Util3D.SetItemVisible(spinCtr,false);
		Util3D.SetItemVisible(viewAndSpinObj,false);
		
		Util3D.SetItemVisible(chatSelectGroupCtr,false);
		Util3D.SetItemVisible(helpInfoGroupCtr,false);
		Util3D.SetItemVisible(freeBallHandTip_UIWidget,false);
		
		playTip.Clear();
	}

	public void OnShopShow()
	{
		ShopPanelCtr shopCtr=UIMgr2D.Instance().shopPanelCtr;
		// Registers the shop with the play scene before showing it.
		GameMgr.Instance().M_PlaySceneCtr.AddPanel(shopCtr);
		shopCtr.ShowShop(0.5f);
	}
	
	public void UpateUI_OppoNetStateCtr(int state,float leftTime)
	{
		oppoNetStateCtr.UpdateState(state,leftTime);
	}

	public void Init()
	{
		this.chatSelectGroupCtr.Init();
	}
	
	public void ShowOppoChat(int id)
	{
		roleGroupCtr.ShowOppoChat(id);
	}
	
	public void SetGray(bool isGray)
	{
		forceCtr.SetGray(isGray);
		fineAdjustCtr.SetGray(isGray);
		view_UISprite.color=isGray?Color.black:Color.white;
		spinCtr.SetGray(isGray);
	}
	
	public void ShowHelpTip()
	{
		SettingData settingData=GameData.Instance().settingData;
		// Equals helpItemTipId < HELP_OPPOSTATE or a net game. Earlier tips show in any mode,
		// while HELP_OPPOSTATE and later tips show only in net games.
		bool isShowTip=settingData.helpItemTipId<Var.HELP_OPPOSTATE
						||((settingData.helpItemTipId>=Var.HELP_OPPOSTATE) 
						   && (PData.isNetVs));
		
		if(isShowTip)
		{
			helpInfoGroupCtr.ShowTip();
		}
	}
	
	public void SetFreeBallHandVisible(bool visible,Vector3 worldPos)
	{
		Util3D.SetItemVisible(freeBallHandTip_UIWidget,visible);
		freeBallHandTip_UIWidget.transform.position=worldPos;
		
	}
	public void SetFreeBallHandPos(Vector3 worldPos)
	{
		freeBallHandTip_UIWidget.transform.position=worldPos;
	}
	
	public void HideHelpTip()
	{
		helpInfoGroupCtr.HideTip();
	}
	
	/// <summary>
	/// Shortcut to the shared pool data, used by ShowHelpTip.
	/// </summary>
	public PoolData PData
	{
		get
		{
			return GameData.Instance().poolData;
		}
	}
	
}
