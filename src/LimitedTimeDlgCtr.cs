/*
 * Limited-time offer dialog. settingData.limitedTimeProgress selects which of three pack items is
 * shown, which price and discount sprites are used, and which purchase id OnBuy buys (progress +
 * 12). A SimpleTimer built in Awake and ticked from Update refreshes the countdown label on each
 * fire. UpdateUI rebuilds the whole view on every ShowIn and on UpdateUI_Out while visible. Show
 * and hide use scale-and-fade DOTween sequences built once and restarted afterwards.
 */
using UnityEngine;

/*
 *	LimitedTimeDlg界面
 */
using DG.Tweening;

public class LimitedTimeDlgCtr : DoTweenAnimationPanel
{
	public LimitedTimeItem0 item0;
	public LimitedTimeItem1 item1;
	public LimitedTimeItem2 item2;

	public UISprite adFree_UISprite;
	public UISprite originalPrice_UISprite;
	public UISprite price_UISprite;
	public UISprite discount_UISprite;
	public UILabel leftTime_UILable;
	public UILabel dsp_UILabel;
	
	public GameObject content;

	//类型
	private int type;
	/// <summary>
	/// Indexed by type, so only types 0, 1 and 2 have a price sprite.
	/// </summary>
	string[] price_SpriteNams = new string[]{ "Price_1", "Price_2", "Price_6" };

	//定时器
	private SimpleTimer timer;

	public override bool IOnBackHide()
	{
		HideOut(0.5f);
		return true;
	}
	

	public void ShowIn(float duration)
	{		
		content.transform.localScale = Vector3.one * 0.5f;
		if (m_ShowInSequence == null)
		{
			m_ShowInSequence = DOTween.Sequence();
			m_ShowInSequence.Append(FadeIn(duration)).Join(content.transform.DOScale(1.1f, 0.2f)).Append(content.transform.DOScale(1, 0.2f))
				.SetAutoKill(false).OnComplete(ShowOver);
		}
		else
		{
			m_ShowInSequence.Restart(true);
		}
		
		Util3D.SetItemVisible(this, true);
		
		UpdateUI();
		
		m_IsVisible = true;
	}
	
	public void HideOut(float duration)
	{
		if (m_HideOutSequence == null)
		{
			m_HideOutSequence = DOTween.Sequence();
			m_HideOutSequence.Append(content.transform.DOScale(1.1f, 0.2f)).Append(content.transform.DOScale(0.4f, 0.5f)).Join(FadeOut(duration))
				.SetAutoKill(false).OnComplete(HideOver);
		}
		else
		{
			m_HideOutSequence.Restart(true);
		}
	}
	
	public override void HideOver()
	{
		Util3D.SetItemVisible(this, false);
		m_IsVisible = false;
		//回调函数调用
		if (callBack_HideOver != null)
		{
			callBack_HideOver();
			callBack_HideOver = null;
		}
	}

	//关闭
	public void OnClose()
	{
		OnBack();
		//声音
		AudioManager.PlaySound_Btn();
	}
	
	//返回
	public void OnBack()
	{
		GameMgr.Instance().M_CurSceneCtr.OnBack();
	}
	
	//更新UI
	public void UpdateUI()
	{
		SettingData sd = GameData.Instance().settingData;
		// UpdateUI expects 0, 1 or 2. Each value makes only its own item visible and refreshes
		// that item alone.
		type = sd.limitedTimeProgress;
		
		Util3D.SetItemVisible(item0, type == 0);
		Util3D.SetItemVisible(item1, type == 1);
		Util3D.SetItemVisible(item2, type == 2);

		if (type == 0)
		{
			item0.UpdateUI();
		}
		if (type == 1)
		{
			item1.UpdateUI();
		}
		if (type == 2)
		{
			item2.UpdateUI();
		}
		

		//limitedTime left 时间
		sd.limitedTime_curTime = TimeUtil.CurrentTimeMills_Server();
		long dt = sd.limitedTime_EndTime - sd.limitedTime_curTime;
		leftTime_UILable.text = TimeUtil.GetTimeString_hms(dt / 1000);
			
		// The ad-free marker is hidden here when ads are off. This method does not show it again
		// otherwise.
		if (GameData.Instance().IsAdFree())
		{
			Util3D.SetItemVisible(adFree_UISprite, false);
		}
			
			
		//prize固定的
		originalPrice_UISprite.spriteName = "Prize_orgiin_" + type;
		price_UISprite.spriteName = price_SpriteNams[type];
		discount_UISprite.spriteName = "Limited_off_" + type;
			
		//dsp
		dsp_UILabel.text = "This pack can be purchased once a time.";
	}

	//当显示在界面时
	public void UpdateUI_Out()
	{
		// A full rebuild only happens while the dialog is visible; otherwise the call does
		// nothing.
		if (m_IsVisible)
		{
			UpdateUI();
		}
	}
	
	//updatetimer
	public void UpateUI_LimitedTimeLeft()
	{
		SettingData sd = GameData.Instance().settingData;
		int type = sd.limitedTimeProgress;
		// Progress -1 and 3 leave the label as it is. Any other value recomputes the remaining
		// time, even while the dialog is hidden.
		if (type == -1 || type == 3)
		{
			//不更新UI
			return;
		}
		sd.limitedTime_curTime = TimeUtil.CurrentTimeMills_Server();
		long dt = sd.limitedTime_EndTime - sd.limitedTime_curTime;
		leftTime_UILable.text = TimeUtil.GetTimeString_hms(dt / 1000);
	}
	
	void Awake()
	{
		// The timer is created only once per component and started immediately.
		if (timer == null)
		{
			timer = new SimpleTimer(1);
			timer.Delegate_OnTime = UpateUI_LimitedTimeLeft;
			timer.Restart(true);
		}
	}
	
	void Update ()
	{
		// The timer only advances when Update ticks it each frame.
		timer.Update();
	}

	public void OnBuy()
	{
		//buy
		if (Var.TEST)
		{
			DealMgr.Instance().BuyPurchaseItem(type + 12);
		}
		else
		{
			Platform.Billing(type + 12);
		}
		HideOut(0.5f);
		AudioManager.PlaySound_Btn();
		Flurry.FlurryLogEvent(Flurry.LTO_PURCHASE, type);
	}
}
