/*
 * Drives the play scene. It passes cue aiming, striking, spin and touch input on to poolCtr and
 * switches between a 2D and a 3D camera. When a game ends, it routes the player back to the menu
 * with the panel that fits the mode. Enter sets the scene state, starts a game and opens the play
 * panel, and Exit undoes these steps. StartGame, RestartGame and RematchGame each pair a poolCtr
 * call with PlayReset, which picks the view and sets the play state to PLAY. An interrupt counter
 * kept in GameData's settings decides when a full-screen display is shown.
 */
using UnityEngine;

public class PlaySceneCtr : SceneCtr
{
	public PoolCtr poolCtr;
	public Camera camera2D;
	public Camera camera3D;
	public Camera camera2D_Top;
	public BoxAnimationCtr boxAnimationCtr;
	public TableCtr tableCtr;

	private CameraSF cameraSF;

	/// <summary>
	/// Holds either view_2d (1) or view_3d (2). CurrentCamera and IsView2D read it, and SwitchView
	/// applies it to the cameras and the UI.
	/// </summary>
	private int viewType = 1;
	/// <summary>
	/// With a limit of 2 and a threshold of 60, GameInterrupt counts short times until two have
	/// built up.
	/// </summary>
	private int maxGameInterruptTimes = 2;
	private int gameInterruptTime =60;

	public static int view_2d = 1;
	public static int view_3d = 2;

	public PlayPanelCtr PPanelCtr { get{ return UIMgr2D.Instance().playPanelCtr; } }

	public Camera CurrentCamera
	{
		// Any value other than view_2d gives the 3D camera.
		get{ return viewType == view_2d ? camera2D: camera3D; }
	}

	public CameraSF CameraSF
	{
		get 
		{
			// While the field is null, the component is fetched from camera3D on every read and is
			// not stored.
			if(cameraSF == null)
				return camera3D.GetComponent<CameraSF>();

			return cameraSF;
		}
	}

	public PoolData PData
	{
		get { return GameData.Instance().poolData; }
	}

	public NetData NData
	{
		get { return GameData.Instance().netData; }
	}

	void Awake()
	{
		// Initialises poolCtr and selects the table art first. It then fixes the 2D camera at a
		// 1.75 aspect and an orthographic size of 76.5, whatever the device screen.
		Init();
		SelectTable();
		// better screen 
		camera2D.aspect = 1.75f;
		camera2D.orthographicSize = 76.5f;
	}

	void Init()
	{
		poolCtr.Init();
	}

	public void Strick(float force)
	{
		poolCtr.Shoot(force);
	}

	public bool PullCue(float force)
	{
		return poolCtr.PullCue(force);
	}

	public void QuickAjustCue(Vector2 screenPot)
	{
		poolCtr.QuickAjustCueDir(screenPot);
	}

	public void AdjustCue(Vector2 delta)
	{
		poolCtr.AdjustCueDir(delta);
	}

	public bool FineAdjustCue(Vector2 delta)
	{
		return poolCtr.FineAdjustCueDir(delta);
	}


	public bool IsView2D()
	{
		return viewType == view_2d;
	}

	public void OnSwitchView()
	{
		// Flips between the two values and applies the change at once, so two calls bring back the
		// first view.
		if(viewType == view_2d)
			viewType = view_3d;
		else
			viewType = view_2d;

		SwitchView();
	}

	public void OnSwitchView2D()
	{
		camera3D.gameObject.SetActiveRecursively(false);
		camera2D.gameObject.SetActiveRecursively(true);

	}

	public void OnSwitchView3D()
	{
		camera3D.gameObject.SetActiveRecursively(true);
		camera2D.gameObject.SetActiveRecursively(false);

		// Aims the 3D camera along poolCtr's current aim angle, so the cue direction carries over
		// into the 3D view.
		CameraSF.InitCameraDir(poolCtr.GetAimAngle());
		CameraSF.smoothPosition = true;
	}

	public void SwitchView()
	{
		// poolCtr changes view first, then the cameras are swapped, and last the panel is told the
		// new viewType.
		poolCtr.ChangeView();

		if(viewType == view_2d)
		{
			OnSwitchView2D();
		}
		else
		{
			OnSwitchView3D();
		}

		PPanelCtr.UpdateUI_View(viewType);
	}

	public  bool IsOnly3dView()
	{
		// Only networked matches can force 3D, through the rule id in vsModeData; offline play
		// always returns false.
		if(PData.isNetVs)
		{
			int rule_id = PData.vsModeData.m_Rule;
			return VSRule.IsOnlyIn3dView(rule_id);
		}

		return false;
	}

	void ResetSwitchView()
	{
		// Picks 3D when the rule demands it and 2D otherwise, whatever view the player last chose.
		if(IsOnly3dView()) 
		{
			viewType = view_3d;
		}
		else
		{
			viewType = view_2d;
		}

		SwitchView();
	}
	public void OnBack2Menu()
	{
		GameMgr.Instance().EnterScene_Menu();
	}

	public void OnPlay()
	{
		StartGame();
	}

	// for twist
	public void OnPlayDragPanel_TouchDown(Vector2 pot)
	{
		poolCtr.OnPlayDragPanel_TouchDown(pot);
	}

	public void OnPlayDragPanel_TouchUp(Vector2 pot)
	{
		poolCtr.OnPlayDragPanel_TouchUp(pot);
	}

	public void OnPlayDragPanel_Drag(Vector2 delta)
	{
		poolCtr.OnPlayDragPanel_Drag(delta);
	}

	public void OnPlayDragPanel_QuickTap(Vector2 pot)
	{
		poolCtr.OnPlayDragPanel_QuickTap(pot);
	}

	public void OnPlayDragPanel_OnFling(float velocityX, float velocityY)
	{
		poolCtr.OnPlayDragPanel_OnFling(velocityX, velocityY);
	}

	public void AdjustSpin(float spx, float spy)
	{
		poolCtr.AdjustSpin(spx, spy);
	}

	public bool CanResponsePlayUIEvent()
	{
		return poolCtr.CanResponsePlayUIEvent();
	}

	public void ShowGameReulst()
	{
		// Networked games return to the menu without the base panel and open a mode panel. With
		// poolType 0, the 8-ball 1v1 panel opens, or the tour panel when isTour is true. Any other
		// poolType opens the 9-ball 1v1 panel, whatever isTour holds.
		if(PData.isNetVs)
		{
			GameMgr.Instance().M_MenuSceneCtr.M_EnterShowBasePanel = false;
			GameMgr.Instance().M_PlaySceneCtr.OnBack2Menu();
			 
			int poolType = GameData.Instance().poolData.poolType;
			bool isTour = GameData.Instance().poolData.isTour;
			if(poolType == 0)
			{
				if(!isTour)
				{
					GameMgr.Instance().M_MenuSceneCtr.AddPanel(UIMgr2D.Instance().menuPanelCtr.eightBall1V1ModesCtr);
				} else 
				{
					GameMgr.Instance().M_MenuSceneCtr.AddPanel(UIMgr2D.Instance().menuPanelCtr.eightBallTourModdsCtr);
				}
			} else 
			{
				GameMgr.Instance().M_MenuSceneCtr.AddPanel(UIMgr2D.Instance().menuPanelCtr.nineBall1v1ModesCtr);
			}
			UIMgr2D.Instance().infPanelCtr.netStateCtr.Show();
			GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.OnVsResultGroup1v1CtrShow();
		} else 
		{
			UIMgr2D.Instance().dlgPanelCtr.offlineResultDlgCtr.Show();
		} 
		int winId = GameData.Instance().runningData.winId;
		// A winId of 0 plays a different sound from any other winId.
		SoundManager.Instance().PlaySound2D(winId == 0 ? 18 : 5, 1f); 
	}

	public void OnTutorialPlayOver()
	{
		GameMgr.Instance().M_MenuSceneCtr.M_EnterShowBasePanel = false;
		GameMgr.Instance().M_PlaySceneCtr.OnBack2Menu();
		UIMgr2D.Instance().infPanelCtr.SetNetStateVisible(true);
		// Offline players land on the offline 8-ball mode and the tutorial ends. Online players
		// get the 8-ball 1v1 panel and a mode tutorial pointed at scroll item 1, with the target
		// node moved to local x 1000.
		if(NData.playOnOffline)
		{
			GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.OnPlayeMode_Offline_8Ball();
			UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.EndTutorial();

		}else
		{
			GameMgr.Instance().M_MenuSceneCtr.MPanelCtr.On8Ball_1v1Mode();
			Transform t = UIMgr2D.Instance().menuPanelCtr.eightBall1V1ModesCtr.vsGroupDragCtr.GetScrollItem(1).transform;
			UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.targetNode_NewParent.transform.localPosition = new Vector3(1000, 0, 0);
			UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr.StartModeTutorail(t);
		}
	}

	void PlayReset()
	{
		// reset view to  defalut
		ResetSwitchView();

		// reset play state
		GameState.Instance().M_PlayState = PlayState.PLAY;
	}

	public void RematchGame()
	{
		// The order differs from RestartGame: here the view and state are reset before
		// poolCtr.Rematch, while RestartGame calls poolCtr first.
		PlayReset();
		poolCtr.Rematch();
	}

	public void RestartGame()
	{
		poolCtr.RestartGame();
		PlayReset();
	}

	public void StartGame()
	{
		// reset data of game result
		GameData.Instance().runningData.Init();

		poolCtr.StartGame();
		PlayReset();
	}

	public override void OnResume()
	{
		// Only networked matches pass the resume on to poolCtr.
		if(GameData.Instance().poolData.isNetVs)
		{
			poolCtr.OnResume();
		}
	}

	public override void OnDisConnect()
	{
		if(GameData.Instance().poolData.isNetVs)
		{
		 
		}
	}

	public override void Enter()
	{
		GameState.Instance().M_SceneState = SceneState.PLAY;
		ClearPanels();
		// Both cameras are enabled here; OnPlay then runs StartGame and PlayReset, whose
		// SwitchView turns off one camera's GameObject.
		camera2D.enabled = true;
		camera3D.enabled = true;

		OnPlay();
		PPanelCtr.Enter();

		Debug.Log("playscene enter ");
	}

	public override void Exit()
	{
		PPanelCtr.Exit();
		poolCtr.ExitPlayScene();
		// Set after poolCtr leaves the scene, so the play state reads EMPTY only once the pool
		// side has exited.
		GameState.Instance().M_PlayState = PlayState.EMPTY;

		camera3D.enabled = false;
		camera2D.enabled = false;

		ClearAndHideAllPanel();

		Debug.Log("playscene exit ");
	}

	public override void OnBack()
	{
		// Back presses are ignored while hidePanel is showing.
		if(hidePanel != null && hidePanel.M_IsVisible)
			return;

		// Pops the top panel. With none left, a back press shows the leave dialog, unless a
		// tutorial is running or the dialog panel refuses. A popped panel whose IOnBackHide
		// returns false is pushed back, so it stays open.
		BasePanel p = RemovePanel();
		if (p == null) 
		{
			if(GameMgr.Instance().IsTutorialing())
			{
				return;
			}
			if(!UIMgr2D.Instance().dlgPanelCtr.CanOnBack())
				return;

			UIMgr2D.Instance().dlgPanelCtr.leaveDlgCtr.OnShow();

			DebuggerUtil.Log("[PlaySceneCtr]:OnBack  do nothing");
		} 
		else // add back to panelArray
		{
			if(p.IOnBackHide())
			{
				Debug.Log(" ***** ");
			}
			else
			{
				AddPanel(p);
			}
		}
	}

	public bool GameInterrupt(int time)
	{

		// Times under 60 add one to the counter and turn true once it reaches 2; times of 60 or
		// more are true at once. For example, from a counter of 0, time 30 gives 1 (false), and a
		// second call gives 2 (true).
		bool showTime= time < gameInterruptTime;
		
		bool showFull = false; 
		
		if(showTime)
		{
			SettingData sd = GameData.Instance().settingData;
			sd.gameInterruptTimes++;
			showFull = sd.gameInterruptTimes >= maxGameInterruptTimes;
			
		}else{
			showFull = true; 
		}
		
		bool showed =  showFull;


		bool forbinFull =( PData.tourState == 2);
		// Tour state 2 and offline play suppress the display, yet the method still returns true.
		// The counter resets only when the display is actually shown.
		if(showed && !forbinFull && !NData.playOnOffline)
		{
			GameData.Instance().settingData.gameInterruptTimes = 0;
			Platform.ShowFullScreenSmall();
			Debug.Log (" Game interrupt : show full screen ");
		}
		
		return showed; 
	}

	public void GameInterrupt()
	{
		// Only counts an interrupt; it never checks the limit or shows anything.
		GameData.Instance().settingData.gameInterruptTimes++;
	}

	public void HandleADAndRate()
	{
		SettingData settingData = GameData.Instance().settingData;
		int winid = GameData.Instance().runningData.winId ;
		bool win = (winid == 0);

		// The rate dialog shows once, after an online game with winId 0, and the flag is saved so
		// it stays shown-once. Otherwise GameInterrupt(60) runs, and because 60 is not below 60,
		// it always asks for the full-screen display.
		if(!settingData.isRateTipped && !NData.playOnOffline && win)
		{
			// show rate Once
			UIMgr2D.Instance().dlgPanelCtr.rateDlgCtr.ShowIn(0.5f); 
			settingData.isRateTipped = true;
			GameData.Instance().Save();
		}
		else
		{
			GameInterrupt(60);
		}
	}

	public void SelectTable()
	{
		int tableId = GameData.Instance().playerData.table_id;
		// The table id is mapped through TableData to an icon id, and tableCtr gets the icon id,
		// not the table id.
		int iconId = TableData.GetTableDataById(tableId).m_IconId;

		tableCtr.SelectTable (iconId);
	}
}
