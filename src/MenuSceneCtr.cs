/*
 * Controls the menu scene. Each Show method pushes a panel controller onto the SceneCtr panel
 * stack and then tells the menu panel controller to display it, and OnBack pops that stack. Enter
 * clears the panels and sets the MENU scene state. The first entry starts login and the first-show
 * UI, while later entries reshow the menu panel and reconnect when needed; every entry then
 * refreshes the UI, re-evaluates the limited-time offer, starts the camera watch and plays music.
 * The offline methods set the netData flags that Enter and OnResume read before reconnecting.
 * Awake creates the state machine that Update advances every frame.
 */
using UnityEngine;
using MStateMachine;

//	菜单场景控制器
//	现在场景中只有主界面需要控制，切换
//  场景加载完毕则直接进入主界面

// 2012-11-23时菜单场景中主要存在一种状态管理：
//(1)主界面状态menu(n) < - > menu(v)切换时的管理
// 由于创新icon涉及到场景是否显示的问题，特作为状态进行管理， 当网络连接时在线变成在线状态在线变成离线状态
// 由于网络连接是异步，因此设置状态管理

public class MenuSceneCtr : SceneCtr 
{
	/////// state  machine//////
	private MStateMachine.StateMachine<MenuSceneCtr> m_StateMachine = null;
	
	
	/// <summary>
	/// This field is static, so all instances share a single VsMatchState.
	/// </summary>
	public static VsMatchState g_MatchState = new VsMatchState();
	
	public NetData NData
	{
		get { return GameData.Instance().netData; }	
	}
	
	//state base panel
	public MenuPanelCtr MPanelCtr
	{
		get
		{
			return UIMgr2D.Instance().menuPanelCtr;	
		}
		
	}
	
	// to set panel in or out
	public void ShowVsReulst1v1Panel()
	{
		// The panel is pushed before it is shown, so CurPanel already reports it while it animates
		// in.
		AddPanel(MPanelCtr.vsResultGroup1v1Ctr);
		MPanelCtr.ShowVsResultGroup1v1Panel();

	}
	
	// Show 8 ball 1v1 mode panel
	public void ShowEightBall1V1ModePanel()
	{
		AddPanel(MPanelCtr.eightBall1V1ModesCtr);
		MPanelCtr.Show8Ball_1V1ModePanel();
	}
	
	// Show 8 ball tour mode
	public void ShowEightBallTourModePanel()
	{
		AddPanel(MPanelCtr.eightBallTourModdsCtr);
		MPanelCtr.Show8Ball_TourModePanel();
	}
	
	// Show 9 ball 1v1 mode panel
	public void ShowNineBall1v1ModePanel()
	{
		AddPanel(MPanelCtr.nineBall1v1ModesCtr);
		MPanelCtr.Show9Ball_1V1ModePanel();
	}
	
	public void AddMainPanelOnly()
	{
		// Pushes the main panel but only refreshes its UI, unlike ShowMainPanel, which also shows
		// it.
		AddPanel(MPanelCtr.mainGroupCtr);
		MPanelCtr.mainGroupCtr.UpdateUI();
	}
	
	public void ShowMainPanel()
	{
		AddPanel(MPanelCtr.mainGroupCtr);
		MPanelCtr.ShowMainPanel();
	}
	
	
	public void FirstShowMainPanel()
	{
		AddPanel(MPanelCtr.mainGroupCtr);
		MPanelCtr.FirstShowMainPanel();
	}
	
	
	public void ShowVSMatchPanel()
	{
		AddPanel(MPanelCtr.vsMatchGroupCtr);
		MPanelCtr.ShowVsMatchPanel();
	}
	
	public void ShowTourVSMatchPanel()
	{
		AddPanel(MPanelCtr.tourVsMatchGroupCtr);
		MPanelCtr.ShowTourVsMatchPanel();

	}

	public void ShowTourPreparePanel()
	{
		AddPanel(MPanelCtr.tourPrepareGroupCtr);
		MPanelCtr.ShowTourPerparePanel();
	}
	
	public override void OnBack()
	{
		// tutorial can not on back.
		if(GameMgr.Instance().IsTutorialing()){
			return;
		}

		// if the dialog is show ,back excute is not valid
		if(!UIMgr2D.Instance().dlgPanelCtr.CanOnBack()) {
			return;
		}		
		
		// if the hide panel is show , on back excute is not valid
		if(hidePanel != null && hidePanel.M_IsVisible) {
			return;
		}
	
		// A null pop means the stack was empty, and a null top means the popped panel was the last
		// one. In both cases the main panel is pushed back and the exit dialog is offered.
		BasePanel pop_panel = RemovePanel();
		BasePanel top_panel = CurPanel();
	 
		if(pop_panel == null || top_panel== null)
		{
			AddPanel(MPanelCtr.mainGroupCtr);
			DebuggerUtil.Log("[MenuSceneCtr]:OnBack  show exit");
			
			// The small full-screen flag is true only when it is ready and the player is not
			// ad-free.
			bool smallNotiValid = Platform.IsFullScreenSmallReady() && !GameData.Instance().IsAdFree();
			UIMgr2D.Instance().dlgPanelCtr.exitDlgCtr.ShowIn(0.5f,smallNotiValid);
		}
		else 
		{
			// If the popped panel starts hiding, the new top panel is shown once hiding ends.
			// Otherwise the panel is pushed back and the stack is unchanged.
			if(pop_panel.IOnBackHide())
			{
				pop_panel.Delegate_OnHideOver = top_panel.IOnBackShow;
				Debug.Log(" ***** ");
				
			}
			else {
				AddPanel(pop_panel);
			}
		}
		
	}
	
	/// <summary>
	/// Passed to MPanelCtr.Show on later entries. OffLine_ShowMainPanel sets it to false.
	/// </summary>
	bool m_EnterShowBasePanel = true;
	
	public bool M_EnterShowBasePanel
	{
		get
		{
			return m_EnterShowBasePanel;	
		}
		set
		{
			m_EnterShowBasePanel = value;	
		}
		
	}
	
	bool m_IsFirstShow = true;
	
	public void VsRequset()
	{
	}
	
	// enter sceen
	public override void Enter ()
	{
		
		ClearPanels();
		GameState.Instance().M_SceneState = SceneState.MENU;
		
		// FirstShow clears m_IsFirstShow, so each instance takes this branch only once.
		if(m_IsFirstShow)
		{
			FirstShow();
		}
		else {
			MPanelCtr.Show(m_EnterShowBasePanel);
			
			// Reconnects only when there is no connection and no background connect is flagged;
			// OffLine_Reconnect sets that flag.
			if(!NetMgr.Instance().IsConnected() && !NData.isBackConnecting)
			{
				ReConnect();
			}
		}
		
		// ChangeState needs the state machine that Awake created.
		ChangeState(null);	
		
		UIMgr2D.Instance().UpdateUI_Menu();
		
		// The return value is ignored here, but the call still advances the offer progress saved
		// in settings.
		CheckShowLimtedTime();
		StartCamerateWatch();
		MenuSceneMusicManager.Instance().PlayMusic();
			
	}
	public bool cameraWatch = true;
	public void ChangeCameraWatch() {		
		// The background colour flag always follows the new cameraWatch value.
		cameraWatch = !cameraWatch;
		if(cameraWatch){
            StartCamerateWatch();
			UIMgr2D.Instance().menuPanelCtr.ChangeBGColor(true);
        }else{
            EndCameraWatch();
			UIMgr2D.Instance().menuPanelCtr.ChangeBGColor(false);
        }
	}
	public void StartCamerateWatch() {
		// The camera watch belongs to the animation controller that GameMgr finds by tag. The play
		// panel is hidden while it plays.
		GameMgr.Instance().M_AnimationSceneCtr.cameraWatchCtr.StartPlay();
		UIMgr2D.Instance().playPanelCtr.Hide();
	}
	public void EndCameraWatch() {
		GameMgr.Instance().M_AnimationSceneCtr.cameraWatchCtr.PausePlay();
	}
	
	private void FirstShow()
	{
		m_IsFirstShow = false;
		NetMgr.Instance().StartLogin(UIMgr2D.Instance().UpdateUI_Menu);
		MPanelCtr.FirstShow();
		
		UIMgr2D.Instance().infPanelCtr.netStateCtr.Show();
		
		// The small full-screen is skipped when startGameTimes is 1 or less.
		if(GameData.Instance().settingData.startGameTimes > 1) {
			Platform.ShowFullScreenSmall();
		}
		Platform.cancleAllNotification();
	}
	
	// exit scene
	public override void Exit ()
	{
		// Exit undoes what Enter set up: it hides the menu panel, stops the camera watch, clears
		// the panels and pauses the music.
		Util3D.SetItemVisible(MPanelCtr,false,true);
		EndCameraWatch();
		ClearAndHideAllPanel();
		MenuSceneMusicManager.Instance().PauseMusic();
	}
	
	// if the vsResult1v1Ctr is visible , set the button yellow and freeze back
	public bool CanHandleRematchResponse()
	{
		// Returns true only when the top panel is a VSResultGroup1v1Ctr. An empty stack gives
		// false.
		BasePanel panel = CurPanel();
		if(panel == null)
		{
			return false;	
		}
		bool isInResult1v1 = panel is VSResultGroup1v1Ctr;
		if(isInResult1v1)
		{
			return true;	
		}
		
		return false;
	}
	
	// on applicaitn resume
	public override void OnResume ()
	{
		
		// show more game , answer the net state switch 
		if(GameMgr.Instance().IsTutorialing()) {
			return;
		}
		
		if(UIMgr2D.Instance().dlgPanelCtr.IsConnectDlgShowing()){
			return;
		}
		
		if(!NData.playOnOffline){
			if(!NetMgr.Instance().IsNetState_Handling) {
				NetMgr.Instance().StartReconnect(false,UIMgr2D.Instance().UpdateUI_Menu);
				
			}
		}
		else {
			OffLine_Reconnect();
		}
		
		
	}
	
	// check tutorial 
	public void CheckTutorial()
	{
		if(Var.token_state == 3) {
			 return;
		}
		// The tutorial starts only when the version check passes and the settings say it is not
		// over.
		if(VersionMgr.CheckVersionCompatibilty()) {
			if(!GameData.Instance().settingData.isTutorialOver){
				UIMgr2D.Instance().menuPanelCtr.OnTutorialStart();
			}
		}
	}
	
	// init state machine
	public void Init_State()
	{
		m_StateMachine = new MStateMachine.StateMachine<MenuSceneCtr>();
		m_StateMachine.Init(this,null,null,null);
	}
	
	// change state 
	public void ChangeState(State<MenuSceneCtr> state)
	{
		m_StateMachine.ChangeState(state);
	}
	
	// 判断是否显示限时赠送打折礼包
	public bool CheckShowLimtedTime()
	{
		// Returns whether the limited-time pack should show, while progress moves through the
		// stages -1, 0, 1, 2 and 3. Every recursive call starts from a different stage, so the
		// chain ends. For example, stage 0 with the cue owned gets a new 48-hour window and moves
		// to 1; if the table is owned it moves to 3, which returns true at stage 2 when a restart
		// is valid and otherwise sends a restart request and returns false.
		if(!TimeUtil.isServerTimeValid) return false;
		
		SettingData setting = GameData.Instance().settingData;
		setting.limitedTime_curTime = TimeUtil.CurrentTimeMills_Server();

		int progress = setting.limitedTimeProgress;
		int cueProId = PackData.GetPackDataById(0).m_SubId1;
		bool isOwnCue = GameData.Instance().assetData.IsOwnCue(cueProId);

		int tableProId = PackData.GetPackDataById(1).m_SubId1;
		bool isOwnTable = GameData.Instance().assetData.IsOwnTable(tableProId);


		long remainTime = 0;

		bool isRestartValid = GameData.Instance().playerData.other_data.limitedTime_RestartValid;
		
		Debug.Log(" valid="+isRestartValid);
		switch(progress)
		{
			case -1 :
				bool isFirstGame = setting.isTutorialOver;
				// The end time is set even when the tutorial is not over. In that case the code
				// breaks out with progress still -1, returns false, and sets the end time again on
				// the next call.
				setting.limitedTime_EndTime = setting.limitedTime_curTime + TimeUtil.Get48Hour_Mills();
				if(isFirstGame)
				{
					if(isOwnCue)
					{
						// start count down + next progress
						setting.limitedTimeProgress = 1;
						return CheckShowLimtedTime();
					}
					//start count down
					setting.limitedTimeProgress = 0;
					return true;
				}
				
				break;
				
			case 0 :
				// count down cue
				remainTime = setting.limitedTime_EndTime - setting.limitedTime_curTime;
				// With an end time of 1000 and a current time of 1200, remainTime is -200, so the
				// cue stage expires and the table stage starts with a fresh 48-hour window.
				if(isOwnCue || remainTime<=0)
				{
					//restart limit time
					setting.limitedTime_EndTime = setting.limitedTime_curTime + TimeUtil.Get48Hour_Mills();
					setting.limitedTimeProgress = 1;
					return CheckShowLimtedTime();
				}
				return true;
				
			case 1 :
				remainTime = setting.limitedTime_EndTime - setting.limitedTime_curTime;
				// The table stage ends the offer without opening a new window.
				if(isOwnTable || remainTime <=0)
				{
					setting.limitedTimeProgress = 3;
					return CheckShowLimtedTime();
				}
				return true;
			case 2 :
				// A restarted window ends early once the server no longer marks the restart as
				// valid.
				if(!isRestartValid)
				{
					setting.limitedTimeProgress = 3;
					return CheckShowLimtedTime();
				}
				remainTime = setting.limitedTime_EndTime - setting.limitedTime_curTime;
				if(remainTime <=0)
				{
					setting.limitedTimeProgress = 3;
					return CheckShowLimtedTime();
				}
				return true;
				
			case 3 :
				if(isRestartValid)
				{
					setting.limitedTimeProgress = 2;
					setting.limitedTime_EndTime = setting.limitedTime_curTime + TimeUtil.Get48Hour_Mills();
					return true;
				}
				else {
					NetMgr.Instance().LimitedTimeRestartRequest();
					return false;
				}
		}
		
		// Progress -1 with the tutorial not over, or any value outside -1 to 3, ends here with
		// false.
		return false;
		
	}
	
	
	/// <summary>
	/// mono method
	/// </summary>
	
	void Awake()
	{
		// Builds the state machine before Update or Enter can use it.
		Init();
	}
	
	void Update () {
		
		// state machine upate
		m_StateMachine.Update();
	}
	
	
	public void Init()
	{
		Init_State();
		
	}
	
	public override void OnDisConnect ()
	{
	
		ReConnect();

	}
	
	public void ReStartLogin()
	{
		
		NetMgr.Instance().StartLogin(UIMgr2D.Instance().UpdateUI_Menu);
	}
	
	public void ReConnect()
	{
		NetMgr.Instance().StartReconnect(false,UIMgr2D.Instance().UpdateUI_Menu);

	}
	
	public void OnOffLine_Login()
	{
		NData.playOnOffline = true;
		// Flags offline play and a background connect before logging in again, so Enter skips its
		// own reconnect.
		NData.isBackConnecting = true;
		UIMgr2D.Instance().UpdateUI_Menu();
		// login send
		ReStartLogin();

		// show main panel
		OffLine_ShowMainPanel();
	}

	public void OnOffLine_Reconnect()
	{
		OffLine_Reconnect();
		
		// show main panel
		OffLine_ShowMainPanel();
		
	}
	
	public void OffLine_Reconnect()
	{
		NData.playOnOffline = true;
		// These flags are set before the reconnect starts, so an Enter that runs meanwhile sees a
		// background connect and does not start a second one.
		NData.isBackConnecting = true;
		
		UIMgr2D.Instance().UpdateUI_Menu();
		
		NetMgr.Instance().StartReconnect(false,UIMgr2D.Instance().UpdateUI_Menu);
	}
	
	public void OffLineConnectFailed()
	{
		NData.playOnOffline = true;
		// Clears the background-connect flag but stays offline, so the next Enter without a
		// connection reconnects.
		NData.isBackConnecting = false;
		UIMgr2D.Instance().UpdateUI_Menu();
		
	}
	
	// if the game not connect
	public void OffLine_ShowMainPanel()
	{
		// Does nothing while the game is in the PLAY scene state.
		if(GameMgr.Instance().IsInPlay())
		{
			return;	
		}
		
		// show main without animation
		M_EnterShowBasePanel = false;
			
			ClearPanels();
			MPanelCtr.ShowMainNoAnimation();	
			
			// current panel move to screen in
			UIMgr2D.Instance().menuPanelCtr.Move2ScreenIn();
			
			Util3D.SetItemVisible(UIMgr2D.Instance().shopPanelCtr,false);
			Util3D.SetItemVisible(UIMgr2D.Instance().infPanelCtr.achGroupCtr,false);
			Util3D.SetItemVisible(UIMgr2D.Instance().infPanelCtr.dailyTaskGroupCtr,false);
			Util3D.SetItemVisible(UIMgr2D.Instance().infPanelCtr.rankGroupCtr,false);
			Util3D.SetItemVisible(UIMgr2D.Instance().infPanelCtr.slotGroupCtr,false);
			Util3D.SetItemVisible(UIMgr2D.Instance().infPanelCtr.playerInfGroupCtr,false);
		
						 
			// The whole dialog hierarchy is deactivated first and then the root and its three
			// named panels are made visible one by one. The order matters because the recursive
			// call would override them.
			UIMgr2D.Instance().dlgPanelCtr.gameObject.SetActiveRecursively(false);
			Util3D.SetItemVisible(UIMgr2D.Instance().dlgPanelCtr,true,false);
		
			Util3D.SetItemVisible(UIMgr2D.Instance().dlgPanelCtr.panel,true,false);
			Util3D.SetItemVisible(UIMgr2D.Instance().dlgPanelCtr.panel1,true,false);
			Util3D.SetItemVisible(UIMgr2D.Instance().dlgPanelCtr.panel2,true,false);
			
			// Starts the tutorial if it is not over. Unlike CheckTutorial, there is no version
			// check here.
			if(!GameData.Instance().settingData.isTutorialOver){
				UIMgr2D.Instance().menuPanelCtr.OnTutorialStart();
			}
		
	}
	
}
