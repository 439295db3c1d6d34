/*
 * A persistent loader that replaces any earlier instance, shows the loading panel and loads
 * M_NextScene asynchronously. Each frame, the shown percentage moves up by 2 until it catches up
 * with the load progress. Once it reaches 100, every frame calls FinishLoading. The first two of
 * those calls only free unused assets, and the third hides the loader and reports LoadingFinished
 * to GameMgr.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LoadingSceneController : SceneCtr {

	private static GameObject g_Instance;
	
	void Awake () {
		// Destroying the earlier object leaves exactly one loader carried across scene loads.
		if (g_Instance) {
			GameObject.DestroyImmediate(g_Instance);
		}
		g_Instance = gameObject;
		DontDestroyOnLoad(g_Instance);
		
	}

	void Start () {
		GameMgr.Instance().LoadingSceneLoadFinished();
		loading = true;
		preparing = false;
		preparingCount = 0;

	}

	private int preparingCount = 5;
	private bool preparing = false;
	private bool loading = false;
	
	void OnEnable () {
	}

	AsyncOperation async;
	uint _nowprocess=0; 	
	
	int loadingFinishCount = 0;
	
	uint toProcess;
	float progress;

	// Update is called once per frame
	void Update () {
		if(loading) {
			UpdateProgress();
		}
	}

	private bool IsLoadingOver{
		get {
			return (progress==1);
		}
	}

	public void PrepareLoading() {
		UnityEngine.Debug.Log(" *** start loading *** ");
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Time.timeScale = 1;
		UIMgr2D.Instance().loadingPanelCtr.Show();
	}

	public void FinishLoading() {
		// The post-increment compares the old count: 0 and 1 fail and 2 passes, so the third call
		// finishes.
		if(loadingFinishCount++ >1) {
			Util3D.SetItemVisible(this, false);
			UIMgr2D.Instance().loadingPanelCtr.Hide();
			GameMgr.Instance().LoadingFinished();
		} else {
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}


	void UpdateProgress() {
		if(async==null) {
			return ;
		}
		// For example, an async progress of 0.5 gives toProcess = 50, and the bar then climbs 0,
		// 2, 4 … 50, one step per frame.
		toProcess = (uint)(async.progress*100); 
		if(_nowprocess < toProcess)
		{
			_nowprocess+=2; 
		}
		
		
		// Steps of 2 end at exactly 100, and 100/100 equals 1.0 exactly, so the equality test in
		// IsLoadingOver can succeed.
		progress = (float)_nowprocess/100;
		UIMgr2D.Instance().loadingPanelCtr.UpdateUI_Progress(progress);
		if(IsLoadingOver) {
			FinishLoading();
		}
	}

	private string m_NextScene;

	public string M_NextScene {
		get {
			return m_NextScene;
		}
		set {
			m_NextScene = value;
		}
	}
	
	public void LoadingToNextScene() {
		PrepareLoading();
		StartCoroutine(StartLoading(m_NextScene));
	}

	/// <summary>
	/// UpdateProgress returns early until this coroutine stores the operation in async.
	/// </summary>
	IEnumerator StartLoading(string scene)
	{
		async = Application.LoadLevelAsync(scene);
		yield return async;
	}

	public override void Enter() {
		LoadingToNextScene();
	}
}
