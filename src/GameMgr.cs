/*
 * Keeps one GameMgr alive across scene loads, initialises the shared game systems once, and drives
 * every scene change. Start2NextScene stores the target scene name, exits the current controller
 * and loads the loading scene asynchronously. LoadingSceneLoadFinished then enters the loading
 * controller with that name, and LoadingFinished enters the play, menu or animation controller by
 * comparing the stored name against the constants. Scene controllers are found by tag on first use
 * and cached until _Reset clears them, so lookups after a load search the new scene. Focus, pause
 * and quit callbacks save game data, and Update drives the network manager every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


///////////////// 游戏主管理器//////////////////////
// GameMgr 类主要职责是：
// 1 游戏的启动和退出管理
//// 启动时初始化系统所需的数据
//// 退出时保存必备的数据

// 2 游戏运行时的管理
//// 场景管理
//////（目前分4种场景： LoadingScene  ,MenuScene ,    PlayScene, AnimationScene ）
#region Now Change The Managment Of game to Scene Manager
////  LoadingScene 只用来显示游戏加载界面， 该场景中的Controller取名 为 LoadingSceneController
////  PlayScene    场景 ， 该场景中的Controller取名， PlaySceneController，
////  MenuScene    场景,
////  AnimationScene 场景，该场景用于动画播放并跳转到合适的场景中
#endregion
public class GameMgr : MonoBehaviour {
	
	public const string LOADING_SCENE_NAME = "LoadingScene";
	public const string PLAY_SCENE_NAME = "PlayScene";
	/// <summary>
	/// The menu target is the string "demo_new", and LoadingFinished matches nextScene against this
	/// exact value.
	/// </summary>
	public const string MENU_SCENE_NAME = "demo_new";
	
	/// <summary>
	/// When set, a menu target enters the menu controller directly instead of going through the
	/// animation controller.
	/// </summary>
	public bool FastDevelop;

	// 游戏启动
	// 1 游戏数据初始化
	
	// the instance of GameMgr
	private static GameMgr g_Instance;
	
	/// <summary>
	/// Returns the instance registered in Awake, or null before any GameMgr has woken.
	/// </summary>
	static public GameMgr Instance()
	{
		return g_Instance;
	}
	
	// 是否初始化完成
	private bool m_Inited = false;
	////  场景控件
	private SceneCtr m_CurSceneCtr=null;
	public SceneCtr M_CurSceneCtr {
		get {
			// This is the controller whose Enter ran last through EnterScene. Start2NextScene and
			// OnResume call into it.
			return m_CurSceneCtr;
		}
	}

	private LoadingSceneController m_LoadingSceenCtr = null;
	public LoadingSceneController M_LoadingSceenCtr { 
		get {
			// The tag lookup runs only while the cache is empty, and _Reset empties it after each
			// load.
			if(m_LoadingSceenCtr == null)
			{
				m_LoadingSceenCtr = GameObject.FindGameObjectWithTag("LoadingSceneCtr").GetComponent<LoadingSceneController>();
			}
			return m_LoadingSceenCtr;	
		}
	}
	
	private PlaySceneCtr m_PlaySceneCtr=null;
	public PlaySceneCtr M_PlaySceneCtr { 
		get {
			if(m_PlaySceneCtr == null)
			{
				m_PlaySceneCtr = GameObject.FindGameObjectWithTag("PlaySceneCtr").GetComponent<PlaySceneCtr>();
			}
			return m_PlaySceneCtr;	
		}
	}
	
	
	
	
	///////必须添加对应的场景
	private MenuSceneCtr m_MenuSceneCtr=null;
	public MenuSceneCtr M_MenuSceneCtr { 
		get {
			if(m_MenuSceneCtr == null)
			{
				m_MenuSceneCtr = GameObject.FindGameObjectWithTag("MenuSceneCtr").GetComponent<MenuSceneCtr>();
			}
			return m_MenuSceneCtr;	
		}
	}
	
	private AnimationSceneCtr m_AnimationSceneCtr=null;
	public AnimationSceneCtr M_AnimationSceneCtr { 
		get {
			if(m_AnimationSceneCtr == null)
			{
				m_AnimationSceneCtr = GameObject.FindGameObjectWithTag("AnimationSceneCtr").GetComponent<AnimationSceneCtr>();
			}
			return m_AnimationSceneCtr; 
		}
	}
	
	/// <summary>
	/// Stays false until the first focus gain. OnApplicationFocus uses it to tell a first launch
	/// from a resume, and OnPause saves only once it is set.
	/// </summary>
	bool m_IsCreate=false;
	
	private int targetFrameRate = 60;
	
	
	// awake
	void Awake()
	{
		m_Inited = false; 
		
		// Only the first GameMgr survives scene loads. Any later copy destroys itself and returns
		// before Init, so the systems are initialised only once.
		if (g_Instance == null)
		{
			g_Instance = this;
			DontDestroyOnLoad(gameObject);	
		}
		else
		{
			DestroyImmediate(gameObject);
			return;
		}

		Init();
		Debug.Log("~~~~~~ game mgr awake~~~~~~");
	}

	
	// Use this for initialization
	void Start () {

		// Start runs after Awake, so the UI is initialised after Init. The first transition then
		// goes through the loading scene to the menu scene.
		UIMgr2D.Instance().Init();
		
		Start2NextScene(MENU_SCENE_NAME);
	}
	
	
	public void Update()
	{
		NetMgr.Instance().Update();
	}

	
	// enter scene 
	public void EnterScene(SceneCtr scene)
	{ 
		// The old controller gets Exit before the new one gets Enter. A null argument leaves no
		// current controller.
		if(m_CurSceneCtr != null)
		{
			m_CurSceneCtr.Exit();
		}
		m_CurSceneCtr = scene;
		
		if(m_CurSceneCtr != null)
		{
			m_CurSceneCtr.Enter();
		}
	}
	
	// 进入游戏菜单场景
	public void EnterScene_Menu()
	{
		EnterScene(M_MenuSceneCtr);
		// Network callbacks are switched after Enter, so they match the scene just entered.
		// EnterScene_Animation switches none.
		NetMgr.Instance().SetNetMsgCallback_MenuScene();
	}
	
	public void EnterScene_Play()
	{
		EnterScene(M_PlaySceneCtr);
		NetMgr.Instance().SetNetMsgCallback_PlayScene();
	}
	
	public void EnterScene_Loading()
	{
		EnterScene(M_LoadingSceenCtr);
		NetMgr.Instance().SetNetMsgCallback_LoadingScene();
	}
	
	public void EnterScene_Animation()
	{
		EnterScene(M_AnimationSceneCtr);
	}
	
	// enter or exit scene end
	
	private void Init()
	{
		Debug.LogError(" game mgr init start");

		// load system data
		GameData.Load();
        GameState.Init();
        DeviceUtil.Init();
		NetMgr.Instance().Init();
		
		ResourceMgr.Instance().Init();
		DealMgr.Instance().Init();
		AchievementMgr.Instance().Init();
		DailyTaskMgr.Instance().Init();
		
		CueData.UpdateAll_Str();
		
		
		Application.targetFrameRate = targetFrameRate;
		
		m_Inited = true;

		Debug.LogError(" game mgr init end");

	}
	
	public void _Reset()
	{
		// Drops every cached controller, the current one included, without calling Exit on it.
		// Start2NextScene has already called Exit before the load.
		m_LoadingSceenCtr = null;
		m_PlaySceneCtr = null;
		m_MenuSceneCtr = null;
		m_AnimationSceneCtr = null;
		m_CurSceneCtr = null;
	}
	
	public void PauseGame()
	{
		
		// A timeScale of 0 stops time-scaled updates. ResumeGame sets it back to 1, not to any
		// earlier value.
		Time.timeScale = 0.0f;
	}
	
	public void ResumeGame()
	{
		Time.timeScale = 1.0f;
	}
	
	bool m_UIEventEnable = true;
	public bool M_UIEventEnable
	{
		get
		{
			return m_UIEventEnable;	
		}
		set
		{
			m_UIEventEnable = value;	
			// The event shield panel is visible exactly while UI events are disabled.
			Util3D.SetItemVisible(UIMgr2D.Instance().eventShieldPanel,!m_UIEventEnable);
		}
	}
	
	//游戏退出，保存数据
	
	void OnApplicationQuit()
	{
		
		Debug.Log ("*******  Quit ************");
		// save game data
		GameData.Instance().Save();
		m_IsCreate = false;
		Debug.Log ("********* Quit finished **********");
	}
	//注意游戏启动加载顺序， 
	void OnApplicationFocus(bool focus)
	{
		
		Debug.LogError(" onapplicationfocus :" + focus);
		// The first focus gain only marks the app as created, later gains resume the current
		// scene, and any focus loss pauses.
		if(focus)
		{
			if(!m_IsCreate)
			{
				Create();
			}
			else 
			{
				OnResume();
			}
		}
		else {
			OnPause();
		}

	}
	
	void OnPause()
	{
		if(m_IsCreate)
		{
			GameData.Instance().Save();
		
			// Notifications are set only after Init has completed; game data is saved even if it
			// has not.
			if(m_Inited)
			{
				Platform.SetNotification();
			}
		}
		
	}
	void OnResume()
	{
		DebuggerUtil.LogInfo(" on applicaiton resume ");
		m_CurSceneCtr.OnResume();
	}
	void Create()
	{
		DebuggerUtil.LogInfo(" on application create ");
		m_IsCreate = true;
	}
	
	
	
	public string nextScene;
	//场景切换
	public void Start2NextScene(string nextScene)
	{
		// The target is kept in a public field because LoadingSceneLoadFinished and
		// LoadingFinished read it after the load.
		this.nextScene = nextScene;
		if(m_CurSceneCtr!= null)
		{
			m_CurSceneCtr.Exit();
		}
		
		// The coroutine only waits for the load and does nothing after the yield. The loading
		// controller is entered in LoadingSceneLoadFinished.
		StartCoroutine(Start2LoadingScene());
	}
	
	
	// 场景加载完切换
	
	public void LoadingSceneLoadFinished()
	{
		Debug.Log(" finished  to loading 2 loadingscene time=" +Time.time);

		_Reset();
		// Hands the stored target to the loading controller before entering it.
		M_LoadingSceenCtr.M_NextScene = nextScene;
		
		EnterScene_Loading();
		
	}
	
	public void LoadingFinished()
	{
		 _Reset();
		// Any other name, such as LOADING_SCENE_NAME, enters nothing and leaves no current
		// controller after _Reset.
		if(nextScene == PLAY_SCENE_NAME)
		{
			EnterScene_Play();	
		}
		else if (nextScene == MENU_SCENE_NAME)
		{
			if(FastDevelop)
			{
				EnterScene_Menu();	
			}
			else {
				EnterScene_Animation();
			}
		}
	}
	
	
	
	
	
	IEnumerator Start2LoadingScene()
	{
		AsyncOperation async = Application.LoadLevelAsync(LOADING_SCENE_NAME);
		yield return async;
	}
	
	
	// vs Play Start
	public void StartPlay()
	{
		PoolData poolData = GameData.Instance().poolData;
		// Marks the pool as a network versus game before the play scene is entered.
		poolData.isNetVs = true;
		Debug.Log(" start vs Play : poolType="+poolData.poolType);
		Instance().EnterScene_Play();
		
		Flurry.Statis_Mode_Start_OnLine(poolData);
		
	}
	
	
	void OnEnable()
	{
		UIMgr2D.RestPanelAnchors();
	}
	
	void OnDisable()
	{
		Debug.Log("*****game mgr disable ****");
	}
	
	// is play
	
	public bool IsInPlay()
	{
		// Reads the scene state that the controllers set in Enter; LoadingSceneCtr sets LOADING,
		// for example.
		return GameState.Instance().M_SceneState == SceneState.PLAY;		
	}
	
	public bool IsInMenu()
	{
		return GameState.Instance().M_SceneState == SceneState.MENU;		
	}
	
	// exit game
	
	public void Exit()
	{
		Application.Quit();	
		Debug.LogError(" exit game");
	}
	
	
	// user login invalid
	public void UserLoginInvalid()
	{
		UIMgr2D.Instance().dlgPanelCtr.tipDlgCtr.Show("User information is not correct!");
		// Closing the tip dialog quits the application.
		UIMgr2D.Instance().dlgPanelCtr.tipDlgCtr.Delegate_OnDone = Exit;

	}

	// check facebook version
	public bool CheckFacebookVersion(){
		// Returns true when the platform allows Facebook; otherwise shows a tip and returns false.
		if(Platform.CanFacebook()){
			return true;
		}
		UIMgr2D.Instance().dlgPanelCtr.tipDlgCtr.Show("Need android system version 2.3 and up!");
		return false;
	}

	// is in tutorialing
	public bool IsTutorialing(){
		return UIMgr2D .Instance().infPanelCtr.tutorialGroupCtr.tutorailing;
	}
	
}

/// <summary>
/// Sets the scene state to LOADING after the base Enter has run.
/// </summary>
public class LoadingSceneCtr:SceneCtr
{
	
	public override void Enter ()
	{
		base.Enter ();
		GameState.Instance().M_SceneState = SceneState.LOADING;
	}
	
}
