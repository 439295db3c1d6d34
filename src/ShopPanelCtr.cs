/*
 * Shop panel that slides in over the scene, either on the store tabs or on the pack group, and
 * shows the player's coin and gem counts. ShowIn starts a DOTween sequence from y 500 and sets
 * showInIng. While that flag is set, back presses and the next panel are refused, and ShowOver
 * clears it once the slide finishes. Going back runs BackHide, which restores the menu and camera
 * in the menu scene, and then HideOut, whose completion hides the panel in HideOver.
 */
using UnityEngine;
using DG.Tweening;

public class ShopPanelCtr : DoTweenAnimationPanel {
	public ShopGroupCtr shopGroupCtr;
	public PackGroupCtr packGroupCtr;
	
	public UILabel coin_UILabel;
	public UILabel gem_UILabel;
	
	public UISprite storePack_UISprite;
	public SimpleBtn storePackBtn;
	
	/// <summary>
	/// True from the start of the slide-in until ShowOver runs.
	/// </summary>
	bool showInIng;
	/// <summary>
	/// Chooses between the store tabs and the pack group in UpdateUI_Type.
	/// </summary>
	bool isSelectedStore;
	// Use this for initialization
	void Start () {
		storePackBtn.Callback_Click = OnStorePack;
	}
	
	
	// Show
	public void ShowShop(float duration)
	{
		isSelectedStore = true;

		UpdateUI_Label();
		ShowIn(duration);
		UpdateUI_Type();
		
		
		shopGroupCtr.OnCue();
		SoundManager.Instance().PlaySound2D(SoundList.InAndOut,1f);
	}
	public void ShowPack(float duration)
	{
		isSelectedStore = false;
		
		UpdateUI_Label();
		ShowIn(duration);
		UpdateUI_Type();
	}
	
	//Hide
	public override bool IOnBackHide ()
	{
		// Back presses during the slide-in are refused and reported as not handled.
		if(showInIng)
		{
			return false;
		}
		BackHide();
		return true;
	}
	
	public void ShowIn(float duration)
	{
		startPot.Set(0,0,0);
		endPot.Set(0,500,0);
		
		
		// The sequence is built once with auto-kill off, so later shows restart the same tween
		// instead of creating a new one.
		if(m_ShowInSequence == null) 
		{
			m_ShowInSequence = DOTween.Sequence();
			m_ShowInSequence.Append(MoveIn(duration)).SetAutoKill(false).OnComplete(ShowOver);
		}
		else
		{
			m_ShowInSequence.Restart(true);
		}
		
		
		
		Vector3 pot = new Vector3(0,500,0);
		// Places the panel at the start of its slide before making it visible.
		transform.localPosition = pot;
		Util3D.SetItemVisible(this,true);
		
		UIMgr2D.Instance().infPanelCtr.netStateCtr.Hide();
		m_IsVisible = true;
		showInIng = true;
	}
	
	public void HideOut(float duration)
	{
		endPot.y = 500;
		if(m_HideOutSequence == null)
		{
			m_HideOutSequence = DOTween.Sequence();
			m_HideOutSequence.Append(MoveOut(duration)).SetAutoKill(false).OnComplete(HideOver);
		}
		else
		{
			m_HideOutSequence.Restart(true);
		}
		
		Vector3 pot = new Vector3(0,0,0);
		transform.localPosition = pot;
	}
	
	
	public override void ShowOver ()
	{
		base.ShowOver();
		
		SceneState state = GameState.Instance().M_SceneState;
		
		switch(state)
		{
			case SceneState.MENU:
			// In the menu scene, once the shop covers the screen, the camera watch ends and the
			// menu panel moves off screen. BackHide undoes both.
			GameMgr.Instance().M_MenuSceneCtr.EndCameraWatch();
			UIMgr2D.Instance().menuPanelCtr.Move2ScreenOut();
			break;
		}
		
		showInIng = false;
		// The cue group is invalidated only after the slide-in has ended.
		shopGroupCtr.ForceInvalid();
	}
	
	public override void HideOver()
	{
		
		
		SceneState state = GameState.Instance().M_SceneState;
		
		switch(state)
		{
			case SceneState.PLAY:
			
			break;
			case SceneState.MENU:
			// The network state display, hidden in ShowIn, is shown again only in the menu scene.
			UIMgr2D.Instance().infPanelCtr.netStateCtr.Show();
			break;
		}
		
		
		Util3D.SetItemVisible(this,false);
		m_IsVisible = false;
	}
	
	public override bool CanNextPanelShow ()
	{
		return !showInIng;
	}
	
	public void OnClose()
	{
		// Goes through the current scene's back handling instead of hiding the panel directly, so
		// the scene can route the request to IOnBackHide.
		BackHandle();
		AudioManager.PlaySound_Btn();
	}
	
	void BackHide()
	{
		UIMgr2D.Instance().menuPanelCtr.Move2ScreenIn();
		SceneState state = GameState.Instance().M_SceneState;
		
		switch(state)
		{
			case SceneState.PLAY:
			break;
			case SceneState.MENU:
			GameMgr.Instance().M_MenuSceneCtr.StartCamerateWatch();
			break;
		}
		HideOut(0.5f);
	}
	
	public void BackHandle()
	{
		GameMgr.Instance().M_CurSceneCtr.OnBack();
	}
	
	
	void UpdateUI_Label()
	{
		coin_UILabel.text = GameData.Instance().playerData.coin + "";
		gem_UILabel.text = GameData.Instance().playerData.gem + "";
	}
	public void OnStorePack()
	{
		
	}
	
	void UpdateUI_Type()
	{
		// The pack button sprite follows the selected mode, and the store and pack groups are
		// shown or hidden to match.
		storePack_UISprite.spriteName = isSelectedStore ? "Store_BTN_pack" : "Pack_BTN";
		if(isSelectedStore)
		{
			shopGroupCtr.Show();
			packGroupCtr.Hide();
		}
		else
		{
			shopGroupCtr.Hide();
			packGroupCtr.Show();
		}
	}
	
	public void Init()
	{
		shopGroupCtr.Init();
	}
	
	public void UpdateUI_Top()
	{
		UpdateUI_Label();
	}

	public void BuyCue(CueData cueData)
	{

	}

	public void UpdateUI_Out()
	{
		UpdateUI_Label();
		shopGroupCtr.UpdateUI_Out();
	}
	
	public void ForceHide()
	{
		// Skips the slide-out and goes straight to the final hide steps.
		HideOver();
	}
}
