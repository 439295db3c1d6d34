/*
 * Shows a cue's details: stat bars, level icon, bonus markers and a description. For an owned cue
 * it updates the fragment view at once. For a cue not yet owned it plays the fragment animation,
 * and the result decides whether the button closes the dialog or composes the cue. The state field
 * links FragmentAnimationOver to OnDone. ShowIn must run first because it stores the cueData that
 * every update reads. Closing goes through the current scene's OnBack, and HideOver runs any
 * pending callback once.
 */
using UnityEngine;
using DG.Tweening;

//球杆对话框控制器
public class CueDlgCtr : DoTweenAnimationPanel
{
	//球杆类型状态
	const int STATE_OWNED = 0;//拥有
	const int STATE_FRAGMENT_EH = 1;//碎片ok
	const int STATE_FRAGMENT_NOT_EH = 2;//碎片没有
	
	public UILabel dsp_UILabel;			//描述
	
	public FragmentsCtr fragmentsCtr;	//碎片控制器
	
	public UISprite cueIcon_UISprite;	//球杆图片
	public UISprite lv_UISprite;		//球杆等级 图标
	
	public UISprite coinBack_UISprite;	//返金背景
	public UISprite expAdd_UISprite;	//加经验背景

	public UISprite force_UISprite;		//力量背景条
	public UISprite aim_UISprite;		//准心背景条
	public UISprite spin_UISprite;		//旋转背景条
	public UISprite time_UISprite;		//时间背景条
	
	public UILabel btnName_UILabel;		//按钮立即获得 或 OK

	public GameObject content;		//内容
	
	//--------------各类控件 end----------

	
	//球杆数据
	CueData cueData;
	
	/// <summary>
	/// This keeps its value until UpdateUI resets it to owned or not-enough. Only
	/// FragmentAnimationOver raises it to STATE_FRAGMENT_EH.
	/// </summary>
	int state = STATE_FRAGMENT_NOT_EH;	//状态 拥有 订活 死活 默认未拥有
	

	//—————————Unity回调方法————begin
    public override bool IOnBackHide()
    {
        HideOut(0.5f);
        return true;
    }
	
	void Awake()
	{
		
	}
	//—————————Unity回调方法————end
	
	//———————————对话框效果
	///font shown a cue
	public void ShowIn(float duration, CueData cueData)
	{
		this.cueData = cueData;
		// The content starts at half scale and grows to 1.1 while fading in, then settles at 1.0.
		content.transform.localScale = Vector3.one * 0.5f;
		// The sequence is built once and kept alive with SetAutoKill(false), so later calls
		// restart it instead of building a new one.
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
		
        // The callback is cleared after it runs, so it fires only once per hide.
        if (callBack_HideOver != null)
        {
            callBack_HideOver();
            callBack_HideOver = null;
        }
    }	

	//———————————对话框效果 end
	
	//关闭
	public void OnClose()
	{
		GameMgr.Instance().M_CurSceneCtr.OnBack();
	}
	
	//更新UI
	public void UpdateUI()
	{
		bool isOwnCue = GameData.Instance().assetData.IsOwnCue(cueData);
		if (isOwnCue)
		{
			state = STATE_OWNED;
		}
		else
		{
			state = STATE_FRAGMENT_NOT_EH;
		}
		UpdateUI_Property(cueData);
		UpdateUI_Sgin(cueData);
		UpdateUI_Btn(cueData);
		if (isOwnCue)
		{
			//送碎片
			fragmentsCtr.UpdateUI(cueData, true);
		}
		else
		{
			//是否播放动画
			fragmentsCtr.PlayAnimation(cueData);
			fragmentsCtr.callBack_AnimationOver = FragmentAnimationOver;
		}
		
		//描述
		int lv = cueData.m_Level - 1;
		// Index = level - 1, so only levels 1 to 4 (indices 0 to 3) set a description. Any other
		// level leaves the label's previous text.
		if (lv < 4 && lv > -1)
		{
			dsp_UILabel.text = Dsp.CUE_DLG_GET_FRAGMENT_DSP[lv];
		}
	}
	
	//球杆属性条
	void UpdateUI_Property(CueData data)
	{
		// Stats are on a 0 to 10 scale, so a force of 7 fills 0.7 of its bar and a force of 10
		// fills it completely.
		float force = data.m_Force * 0.1f;
		float aim = data.m_Aim * 0.1f;
		float spin = data.m_Spin * 0.1f;
		float time = data.m_Time * 0.1f;
		
		force_UISprite.fillAmount = force;
		aim_UISprite.fillAmount = aim;
		spin_UISprite.fillAmount = spin;
		time_UISprite.fillAmount = time;
	}
	
	//球杆标识
	void UpdateUI_Sgin(CueData data)
	{
		int level = data.m_Level;
		// m_Level is used directly as the index into CUE_LV_SPRITE_NAMES.
		lv_UISprite.spriteName = SpriteName.CUE_LV_SPRITE_NAMES[level];
		
		SpriteName.SetSprite(cueIcon_UISprite, data.Str_SpriteName);
	
		Util3D.SetItemVisible(coinBack_UISprite, data.m_CoinBack > 0);
		Util3D.SetItemVisible(expAdd_UISprite, data.m_ExpAdd > 0);
	}

	//按钮
	void UpdateUI_Btn(CueData data)
	{
		btnName_UILabel.text = "DONE";
	}
	
	
	//碎片动画完毕
	void FragmentAnimationOver()
	{
		int fragmentId = FragmentData.GetFragmentIdByCueId(cueData.m_Id);
		int num = GameData.Instance().assetData.GetFragmentNum(fragmentId);
		// Four or more fragments means the cue can be composed. The button changes to GET, and
		// OnDone will compose the cue.
		if (num >= 4)
		{
			state = STATE_FRAGMENT_EH;
			btnName_UILabel.text = "GET";
		}
	}

	//完毕
	public void OnDone()
	{
		if (state == STATE_OWNED || state == STATE_FRAGMENT_NOT_EH)
		{
			OnClose();
		}
		else
		{
			// OnComposeCue is set right after OnClose. HideOver runs it once when the hide
			// finishes.
			OnClose();
			callBack_HideOver = OnComposeCue;
		}
	}
	
	//合成杆子
	void OnComposeCue()
	{
		DealMgr.Instance().ComposeCue(cueData);
	}
	
	//ok
	void OnOk()
	{
		OnClose();
	}
}
