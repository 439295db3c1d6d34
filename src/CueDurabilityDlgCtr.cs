/*
 * Tells the player that a cue's durability has run out. Its stat bars are drawn over the stats of
 * cue 0, which mark the weakened values. It offers the store, a one-off recharge or auto-recharge.
 * Each action first starts the hide animation and puts the follow-up in callBack_HideOver, and
 * HideOver runs it once after the dialog is gone. ShowIn must run first because it stores the
 * cueData that the UI and the requests read.
 */
using UnityEngine;
using DG.Tweening;

public class CueDurabilityDlgCtr : DoTweenAnimationPanel
{
	public UILabel dsp_UILabel;			//没有耐久时的时候差不多
	public UISprite cueIcon_UISprite;	//球杆图片
	public UILabel durability_UILabel;	//耐久度
	public UILabel chargePrice_UILabel;	//充值价格
	public UISprite[] property_UISprites;	//属性
	
	public UISprite[] bad_Property_UISprites;	//坏属性
	
	public GameObject content;
	
	//球杆数据
	CueData cueData;
	
	//—————————Unity回调方法————begin
    public override bool IOnBackHide()
    {
        HideOut(0.5f);
        return true;
    }
	
	//—————————Unity回调方法————end
	
	//———————————对话框效果
	///font shown a cue
	public void ShowIn(float duration, CueData cueData)
	{
		this.cueData = cueData;
		content.transform.localScale = Vector3.one * 0.5f;
		// The show and hide sequences are built on first use and kept with SetAutoKill(false), so
		// later calls only restart them.
		if (m_ShowInSequence == null)
		{
            m_ShowInSequence = DOTween.Sequence();
            m_ShowInSequence.Append(FadeIn(duration))
                            .Join(content.transform.DOScale(1.1f, 0.2f))
                            .Append(content.transform.DOScale(1.0f, 0.2f))
							.SetAutoKill(false)
							.OnComplete(ShowOver);
		}
		else
		{
			m_ShowInSequence.Restart(true);
		}
		
		Util3D.SetItemVisible(this, true);
		UpdateUI();
		
		m_IsVisible = true;
		
		SoundManager.Instance().PlaySound2D(13, 1);
	}
	
	///hide out
	public void HideOut(float duration)
	{
		if (m_HideOutSequence == null)
		{
	        m_HideOutSequence = DOTween.Sequence();
	        m_HideOutSequence.Append(content.transform.DOScale(1.1f, 0.2f))
	        				 .Append(content.transform.DOScale(0.4f, 0.5f))
	        				 .Join(FadeOut(duration))
							 .SetAutoKill(false)
							 .OnComplete(HideOver);
		}
		else
		{
			m_HideOutSequence.Restart(true);
		}
	}
	
    public override void ShowOver()
    {
        base.ShowOver();
    }
	
    public override void HideOver()
    {
		Util3D.SetItemVisible(this, false);
		
		m_IsVisible = false;
		
        if (callBack_HideOver != null)
        {
            callBack_HideOver();
            callBack_HideOver = null;
        }
    }	
	
	//更新UI
	public void UpdateUI()
	{
		UpdateUI_Property();
		UpdateUI_Other();
	}
	
	//球杆属性条
	void UpdateUI_Property()
	{
		// Each stat on a 0 to 10 scale becomes a fill fraction. For example, an aim of 4 fills 0.4
		// of its bar.
		float force = cueData.m_Force * 0.1f;
		float aim = cueData.m_Aim * 0.1f;
		float spin = cueData.m_Spin * 0.1f;
		float time = cueData.m_Time * 0.1f;
		
		property_UISprites[0].fillAmount = force;
		property_UISprites[1].fillAmount = aim;
		property_UISprites[2].fillAmount = spin;
		property_UISprites[3].fillAmount = time;
		
		//坏属性条
		CueData emptyData = CueData.GetCueDataById(0);
		bad_Property_UISprites[0].fillAmount = emptyData.m_Force * 0.1f;
		bad_Property_UISprites[1].fillAmount = emptyData.m_Aim * 0.1f;
		bad_Property_UISprites[2].fillAmount = emptyData.m_Spin * 0.1f;
		bad_Property_UISprites[3].fillAmount = emptyData.m_Time * 0.1f;
	}
	
	//耐久度等相关
	void UpdateUI_Other()
	{
		SpriteName.UpdateUISpriteName(10, cueData.m_Id, cueIcon_UISprite);
		SpriteName.UpdateSpriteOriginalSize(cueIcon_UISprite);
		
		// The current durability always shows as 0. For example, a durability of 50 reads "0/50".
		durability_UILabel.text = "0/" + cueData.m_Durability;
		chargePrice_UILabel.text = cueData.m_Charge + "";
		
		dsp_UILabel.text = "Your cue has run out of energy, it loses its powers.";
	}

	//关闭
	public void OnClose()
	{
		HideOut(0.5f);
		AudioManager.PlaySound_Btn();
	}
	
	//商店
	public void OnStore()
	{
		HideOut(0.5f);
		callBack_HideOver = ShopShow;
		AudioManager.PlaySound_Btn();
	}
	
	//商店show
	void ShopShow()
	{
		UIMgr2D.Instance().menuPanelCtr.ShopShow();
	}
	
	//充值
	public void OnRecharge()
	{
		//验证货币是否足够
		AudioManager.PlaySound_Btn();
		// A recharge costs m_Charge coins, as the label shows. On failure the dialog stays open.
		int priceType = Var.ITEM_TYPE_COIN;
		int price = cueData.m_Charge;
		// The dialog stays open when the check fails. When it passes, the request is sent only
		// after the hide animation has finished.
		if (!DealMgr.Instance().CheckCanBuy(priceType, price))
		{
			return;
		}
		HideOut(0.5f);
		callBack_HideOver = Recharge;
	}
	
	//充值
	void Recharge()
	{
		// The second argument picks the recharge mode: 0 here, and 1 in AutoRecharge.
		DealMgr.Instance().CueChargeRequest(cueData.m_Id, 0);
	}
	
	//自动充值
	public void OnAutoRecharge()
	{
		HideOut(0.5f);
		callBack_HideOver = AutoRecharge;
		AudioManager.PlaySound_Btn();
	}
	
	//充值
	void AutoRecharge()
	{
		DealMgr.Instance().CueChargeRequest(cueData.m_Id, 1);
	}
}
