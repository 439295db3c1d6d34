/*
 * Runs a 1v1 matchmaking screen. ShowIn resets the panel, shows the player's own data and turns on
 * searching. While searching, Update scrolls a column of placeholder opponent icons and a
 * one-second timer counts up the wait. Once the network match state reads SUCCESS, the scroll runs
 * on until its step counter hits a multiple of 125. GetOpponent then fills in the opponent,
 * charges the entry fee and moves the VS icon, and that tween's completion chains fee labels, coin
 * effects and a total label before the panel fades out with GetOpponentEnd set as the hide
 * delegate.
 */
using UnityEngine;
using DG.Tweening;

public class VSMatchGroupCtr : DoTweenAnimationPanel
{
	public  MenuPanelCtr  menuPanelCtr;
	public  GameObject role1;
	public  GameObject role2;
	public  GameObject vsIcon;
	public  GameObject vsContent;
	public  GameObject cancleBtn;
	
	/// <summary>
	/// The VS icon is reset to startVsIconPot in ShowIn and tweened to endVsIconPot, 65 units
	/// higher, once an opponent is found.
	/// </summary>
	private Vector3 startVsIconPot = Vector3.zero;
	private Vector3 endVsIconPot = new Vector3(0f, 65f, 0f);
	private Tweener vsIconDoTween;
	
	/// <summary>
	/// Set in ShowIn and cleared by GetOpponent or OnCancle; while it is set, Update calls
	/// FindOpponent every frame.
	/// </summary>
	private bool finding=false;
	
	public UILabel self_Name_UILabel;
	public UILabel self_Lv_UILabel;
	public UISprite self_Icon_UISprite;
	
	public UILabel oppo_Name_UILabel;
	public UILabel oppo_Lv_UILabel;
	public UISprite oppo_Icon_UISprite;
	public UISprite oppo_Lv_UISprite;
	
	public UILabel coin_UILabel;
	public UISprite ruleDsp_UILabel;
	public UILabel matchTime_UILabel;
	
	public GameObject oppo_Icon_Node;
	public GameObject oppo_SearchIocn_Node;
	
	public UISprite[] entryFee_UISprites;
	public UILabel[] entryFee_UILabels;
	
	
	private SimpleTimer updateTimeTimer;
	/// <summary>
	/// Seconds waited since ShowIn, raised by one on each timer tick and shown as minutes and
	/// seconds.
	/// </summary>
	private float startTime;
	
	
	private bool init=false;
	/// <summary>
	/// The timer is built only on the first call, so repeated ShowIn calls reuse it and only
	/// restart it.
	/// </summary>
	private void Init ()
	{
		if(init==false)
		{	InitTimer();	
			init=true;
		}
	}
	private void InitTimer()
	{
		updateTimeTimer=new SimpleTimer(1f);
		updateTimeTimer.Delegate_OnTime= new SimpleTimer.OnTimeDelegate(OnUpdateTime);
		updateTimeTimer.Init();
		
	}
	/// <summary>
	/// Called once a second by the timer; after 75 ticks, for example, the label is formatted from
	/// 75.
	/// </summary>
	void OnUpdateTime()
	{
		startTime++;
		matchTime_UILabel.text = TimeUtil.GetTimeString_ms(startTime);
	}
	public void UpdateUI_Self (PlayerData  data)
	{
		self_Name_UILabel.text=data.name;
		self_Lv_UILabel.text=data.lv+"";
		SpriteName.UpdateUISpriteName(14,data.icon_id,self_Icon_UISprite);
	}
	public void UpdateUI_Oppo (PlayerData data)
	{
		oppo_Name_UILabel.text=data.name;
		oppo_Lv_UILabel.text=data.lv+"";
		SpriteName.UpdateUISpriteName(14,data.icon_id,oppo_Icon_UISprite);
	}
	
	
	
	/// <summary>
	/// Scroll distance in steps of 5 per frame. A multiple of 125 is reached every 25 frames, which
	/// times both the search sound and the stopping point.
	/// </summary>
	int l=0;
	
	
	#region 搜索对方
	void Update ()
	{
		if(finding)
		{
			FindOpponent();
		}
		
		
		updateTimeTimer.Update();
	}
	void FindOpponent()
	{
		bool canFind=GameData.Instance().netData.matchState==MatchState.SUCCESS;
		if(canFind==false)
		{
			l+=5;
			UpdateChildrenPot (5);
			// While the match is not ready, the search sound plays once every 25 frames.
			if(l%125==0)
			{
				SoundManager.Instance().PlaySound2D(SoundData.Index.SD7_VS_Search,1f);	
			}
		}
		else
		{
			// After SUCCESS the scroll keeps going until the column reaches the same phase. For
			// example, at l=130 it takes 24 more frames to reach 250. At l=0 the opponent is taken
			// at once.
			if(l%125==0)
			{
				GetOpponent();
				SoundManager.Instance().PlaySound2D(SoundData.Index.SD6_VS_NearOpponent,1f);	
			}
			else
			{
				l+=5;
				UpdateChildrenPot (5);
			}
		}
	}
	#endregion
	
	#region 获得配对成功后的动画： VS 图片放大然后淡出
	public void GetOpponent ()
	{
		if(vsIconDoTween==null)
		{
			// Built once with auto-kill off so the same tween can be restarted for every match.
			vsIconDoTween=vsIcon.transform.DOLocalMove(endVsIconPot,1f).SetAutoKill (false).OnComplete(OnVsIconDoTweenComplete);
		}
		vsIconDoTween.Restart(true);
		
		finding=false;
		
		Util3D.SetItemVisible(cancleBtn,false);
		Util3D.SetItemVisible(oppo_Lv_UISprite,true);
		Util3D.SetItemVisible(oppo_Name_UILabel,true);
		
		
		PoolData data=GameData.Instance().poolData;
		
		UpdateUI_Oppo(data.opponentData);
		
		Util3D.SetItemVisible(oppo_SearchIocn_Node,false);
		Util3D.SetItemVisible(oppo_Icon_Node,true);
		
		// Charges the fee, stamps the match end time and pauses the timer, which freezes the shown
		// wait time.
		data.CostEntryFee();
		data.matchEndTime_1v1=TimeUtil.CurrentTimeSeconds();
		updateTimeTimer.Pause();
	}
	
	
	public void GetOpponentEnd ()
	{
		GameMgr.Instance().StartPlay();
	}
	#region 对方图片
	public int itemSize=(int)122f;
	/// <summary>
	/// Moves every child up by dy, then wraps any that left the visible band back to the other
	/// side.
	/// </summary>
	private void UpdateChildrenPot(float dy)
	{
		for(int i=0;i<mChildren.Length;i++)
		{
			Vector3 pos=mChildren[i].localPosition;
			pos.y+=dy;
			mChildren[i].localPosition=pos;
		}
		WrapContent();
	}
	
	
	
	
	
	/// <summary>
	/// Stacks the children downward 122 units apart, so child i sits at y = -i*122.
	/// </summary>
	private void ResetChildPositions ()
	{
		for (int i = 0; i < mChildren.Length; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = new Vector3 (0f, -i * itemSize);
		}
	}
	public   Transform[] mChildren;
	
	public  UIPanel mPanel;
	
	
	/// <summary>
	/// The panel corners are converted into this object's local space, and their midpoint (corners
	/// 0 and 2) is the center. A child more than itemSize from it is shifted by twice itemSize. For
	/// example, with the center at 0, a child at y=130 moves to -114.
	/// </summary>
	public void WrapContent ()
	{
		float halfSize = itemSize;
		// Calculate the range
		Vector3[] corners = mPanel.worldCorners;
		// Need to convert the world corners to the the local
		// coordinate space of the scroll view
		for (int j = 0; j < 4; j++)
		{
			Vector3 v = corners[j]; 
			v = transform.InverseTransformPoint(v);
			corners[j] = v;
		}
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		
		for (int i = 0; i < mChildren.Length; ++i)
		{
			Transform t = mChildren[i];
			
			float relative = t.localPosition.y - center.y;
			
			//根据相对位置判断是否向上或向下移动
			if (relative<-halfSize)
			{
				t.localPosition+=new Vector3(0f, halfSize*2f);
				relative = t.localPosition.y - center.y;
			}
			else if(relative>halfSize)
			{
				t.localPosition-=new Vector3(0f, halfSize*2f);
				relative = t.localPosition.y - center.y;
			}
		}
	}
	#endregion
	
	#endregion
	
	#region 界面切换
	public override bool IOnBackHide ()
	{
		HideOut(1f);
		return true;
	}
	public override void IOnBackShow ()
	{
		ShowIn(1f);
	}
	
	public  void ShowIn(float duration)
	{
		GameMgr.Instance().M_MenuSceneCtr.ChangeState(null);
		// The fade-in sequence is built on the first call and replayed afterwards.
		if(m_ShowInSequence==null)
		{
			m_ShowInSequence=DOTween.Sequence();
			m_ShowInSequence.Append(FadeIn(duration)).SetAutoKill (false).OnComplete(ShowOver);
		}
		else
		{
			m_ShowInSequence.Restart(true);
		}
		
		Util3D.SetItemVisible(this,true);
		vsIcon.transform.localPosition=startVsIconPot;
		// The VS content stays hidden until the VS icon tween completes.
		Util3D.SetItemVisible(vsContent,false,true);
		
		finding=true;
		l=0;
		
		PoolData data = GameData.Instance().poolData;
		UpdateUI_Self(data.selfData);
		Util3D.SetItemVisible(oppo_Lv_UISprite,false);
		Util3D.SetItemVisible(oppo_Name_UILabel,false);
		
		Util3D.SetItemVisible(oppo_SearchIocn_Node,true);
		Util3D.SetItemVisible(oppo_Icon_Node,false);
		
		SpriteName.SetSprite(ruleDsp_UILabel,VSRule.Get_RuleDsp(data.vsModeData.m_Rule));
		Util3D.SetItemVisible(entryFee_UISprites[0],false);
		Util3D.SetItemVisible(entryFee_UISprites[1],false);
		
		Util3D.SetItemVisible(coin_UILabel,false);
		
		// Starts the wait: searching is on, the scroll counter and wait time are zeroed, the start
		// time is stamped and the timer is restarted.
		data.matchStartTime_1v1=TimeUtil.CurrentTimeSeconds();
		
		m_IsVisible = true;
		
		Init();
		updateTimeTimer.Restart(false);
		startTime=0f;
		matchTime_UILabel.text = TimeUtil.GetTimeString_ms(0f);
	}
	/// <summary>
	/// The sequence is built on the first call, so later calls replay it with the duration given
	/// then.
	/// </summary>
	public  void HideOut(float duration)
	{
		if(m_HideOutSequence==null)
		{
			m_HideOutSequence=DOTween.Sequence();
			
			m_HideOutSequence.Append(FadeOut(duration)).SetAutoKill (false).OnComplete(HideOver);
		}
		else
		{
			m_HideOutSequence.Restart(true);	
		}
	}
	/// <summary>
	/// Clears the visible flag after the base hide handling has run.
	/// </summary>
	public override void HideOver ()
	{
		base.HideOver();
		m_IsVisible = false;
	}
	#endregion
	
	#region 点击按钮
	/// <summary>
	/// Runs when the VS icon reaches its end position; it reveals the match content and starts the
	/// fee animation.
	/// </summary>
	public void OnVsIconDoTweenComplete()
	{
		Util3D.SetItemVisible(vsContent,true,true);
		
		Util3D.SetItemVisible(coin_UILabel,false);
		StartEntryFeeAnimation();
	}
	/// <summary>
	/// Stops the VS tween and the search, goes back one menu, tells the network to quit matching
	/// and plays the button sound.
	/// </summary>
	public void OnCancle ()
	{
		if(vsIconDoTween!=null)
		{
			vsIconDoTween.Pause();
		}
		
		menuPanelCtr.Back();
		
		finding =false;
		
		NetMgr.Instance().MatchQuit();
		AudioManager.PlaySound_Btn();
	}
	#endregion
	
	
	
	private Sequence entryFee1_Sequence;
	private Sequence entryFee2_Sequence;
	
	/// <summary>
	/// Each fee icon starts at y=-96 and slides 32 units down to -128 while fading in over 0.5
	/// seconds.
	/// </summary>
	private Vector3 entryFee1_Pos1=new Vector3(-244f, -96f, 0f);
	private Vector3 entryFee1_Pos2=new Vector3(-244f, -128f, 0f);
	private Vector3 entryFee2_Pos1=new Vector3(244f, -96f, 0f);
	private Vector3 entryFee2_Pos2=new Vector3(244f, -128f, 0f);
	private void StartEntryFeeAnimation ()
	{
		Util3D.SetItemVisible(entryFee_UISprites[0],true);
		Util3D.SetItemVisible(entryFee_UISprites[1],true);
		entryFee_UILabels[0].text=1*GameData.Instance().poolData.GetEntryFee()+"";
		entryFee_UILabels[1].text=1*GameData.Instance().poolData.GetEntryFee()+"";
		entryFee_UISprites[0].transform.localPosition=entryFee1_Pos1;
		entryFee_UISprites[0].alpha=0f;
		
		if(entryFee1_Sequence==null)
		{
			entryFee1_Sequence=DOTween.Sequence();
			// Only this sequence has a completion callback. Both sequences last 0.5 seconds, so it
			// alone moves the chain on.
			entryFee1_Sequence.Append(DOTween.To(()=>entryFee_UISprites[0].alpha,x=>entryFee_UISprites[0].alpha=x,1f,0.5f)).Join(entryFee_UISprites[0].transform.DOLocalMove(entryFee1_Pos2,0.5f,false)).SetAutoKill (false).OnComplete(EntryFeeAnimatinOver);
		}
		entryFee1_Sequence.Restart(true);
		
		
		
		entryFee_UISprites[1].transform.localPosition=entryFee2_Pos1;
		entryFee_UISprites[1].alpha=0f;
		
		if(entryFee2_Sequence==null)
		{
			entryFee2_Sequence=DOTween.Sequence();
			entryFee2_Sequence.Append(DOTween.To(()=>entryFee_UISprites[1].alpha,x=>entryFee_UISprites[1].alpha=x,1f,0.5f)).Join(entryFee_UISprites[1].transform.DOLocalMove(entryFee2_Pos2,0.5f,false)).SetAutoKill (false);
		}
		entryFee2_Sequence.Restart(true);
	}
	private void EntryFeeAnimatinOver ()
	{
		StartEntryFeeCoinAnimation();
	}
	
	
	public Vector3 min_EffectCoinVelocity;
	public Vector3 max_EffectCoinVelocity;
	public int effectCoinNum=15;
	public float  effectCoinSpanOverVy=-1f;
	
	/// <summary>
	/// Hides both fee icons and launches coin bursts from their positions toward the match content.
	/// </summary>
	private void StartEntryFeeCoinAnimation ()
	{
		Util3D.SetItemVisible(entryFee_UISprites[0],false);
		Util3D.SetItemVisible(entryFee_UISprites[1],false);
		StartEffectCoin(0);
		StartEffectCoin(1);
	}
	private void EntryFeeCoinAnimationOver ()
	{
		Util3D.SetItemVisible(coin_UILabel,true);	
		// Shows twice the entry fee; a fee of 100, for example, shows 200.
		coin_UILabel.text=2*GameData.Instance().poolData.GetEntryFee()+"";
		// The delay passes true to DelayedCall's independent-update flag, so the 0.3 seconds are
		// not scaled by Time.timeScale.
		DOVirtual.DelayedCall(delay_AnimationOver,OnDelayAnimationOver,true);
	}
	public float delay_AnimationOver=0.3f;
	private void OnDelayAnimationOver ()
	{
		HideOut(2f);
		// GetOpponentEnd, which calls StartPlay, is assigned to the hide delegate right after the
		// fade-out starts.
		Delegate_OnHideOver=GetOpponentEnd;
	}
	public void  	StartEffectCoin (int id)
	{
		CoinDynamicEffectMgr pool=UIMgr2D.Instance().effectPanelCtr.coinDynamicEffectMgr;
		// Only the burst for id 0 gets a completion callback, so EntryFeeCoinAnimationOver is
		// triggered from one burst only.
		if(id==0)
		{
			pool.Start1v1WinEffect(effectCoinNum,min_EffectCoinVelocity,max_EffectCoinVelocity,effectCoinSpanOverVy,
					entryFee_UISprites[0].transform.position,vsContent.transform.position,0f).SetOnComplete(EntryFeeCoinAnimationOver);
		}
		else
		{
			pool.Start1v1WinEffect(effectCoinNum,min_EffectCoinVelocity,max_EffectCoinVelocity,effectCoinSpanOverVy,
					entryFee_UISprites[1].transform.position,vsContent.transform.position,0f);
		}
	}
}
