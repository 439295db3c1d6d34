/*
 * Shows text about a cue, either its property bonuses or its recharge cost, depending on a type
 * value. The panel slides in from above and out below. ShowIn stores the type and cue before
 * UpdateUI reads them.
 */
using UnityEngine;
using DG.Tweening;

public class CueInfoDlgCtr : DoTweenAnimationPanel 
{
	public GameObject content;
	
	public GameObject content0;//其他球杆
	public GameObject content1;//当前球杆
	
	int type;
	CueData cueData;
	
	public UILabel[] content0_Dsp_UILabel;
	public UILabel[] content1_Dsp_UILabel;
	public UILabel charge_UILabel;
	
	//—————————Unity回调方法————begin
    public override bool IOnBackHide()
    {
        HideOut(0.5f);
        return true;
    }
	//—————————Unity回调方法————end
	
	
	public virtual void ShowIn(float duration, int type, CueData cueData)
    {
		this.type = type;
		this.cueData = cueData;
		
		// The panel starts 500 units above centre, slides to 0 on show and to -500 on hide.
		Vector3 pos = new Vector3(0, 500, 0);;
		content.transform.localPosition = pos;
		if (m_ShowInSequence == null)
		{
	        m_ShowInSequence = DOTween.Sequence();
	        m_ShowInSequence.Append(content.transform.DOLocalMoveY(0, duration))
							.SetAutoKill(false)
							.OnComplete(ShowOver);
		}
		else
		{
			m_ShowInSequence.Restart(true);
		}
		
        Util3D.SetItemVisible(this, true);
        UpdateUI();
        m_Showing = true;
    }

    //隐藏panel
    public virtual void HideOut(float duration)
    {
		if (m_HideOutSequence == null)
		{
	        m_HideOutSequence = DOTween.Sequence();
	        m_HideOutSequence.Append(content.transform.DOLocalMoveY(-500, duration))
							 .SetAutoKill(false)
							 .OnComplete(HideOver);
		}
		else
		{
			m_HideOutSequence.Restart(true);
		}
    }

    /// <summary>
    /// Unlike the other dialogs, this HideOver does not run callBack_HideOver.
    /// </summary>
    public override void HideOver()
    {
        M_Showing = false;
		Util3D.SetItemVisible(this, false);
		m_Showing = false;
    }

	//于点击关闭
	public virtual void OnClose()
	{
		OnBack();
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
		// Type 1 shows content0, the property text, and type 0 shows content1, the charge text.
		// Any other value hides both.
		Util3D.SetItemVisible(content0, type == 1);
		Util3D.SetItemVisible(content1, type == 0);
		UpdateUI_Dsp();
	}
	
	//关闭
	public void OnDone()
	{
		HideOut(0.5f);
		AudioManager.PlaySound_Btn();
	}
	
	void UpdateUI_Dsp()
	{
		string expAdd_Str = cueData.m_ExpAdd + "";
		string coinBack_Str = cueData.m_CoinBack + "";
		
		string charge_Str = cueData.m_Charge + "";
		
		// Each label i reads Dsp.CUE_INFO_PROPERTY_DSP[i], so that array needs at least as many
		// entries as there are labels. Only the first two entries have [num] replaced, by the
		// coin-back and the exp bonus values.
		for (int i = 0; i < content0_Dsp_UILabel.Length; i ++)
		{
			if (i == 0)//第一个描述要插入金币
			{
				content0_Dsp_UILabel[i].text = Dsp.CUE_INFO_PROPERTY_DSP[i].Replace("[num]", coinBack_Str);
			}
			else if (i == 1)
			{
				content0_Dsp_UILabel[i].text = Dsp.CUE_INFO_PROPERTY_DSP[i].Replace("[num]", expAdd_Str);
			}
			else
			{
				content0_Dsp_UILabel[i].text = Dsp.CUE_INFO_PROPERTY_DSP[i];
			}
		}
		
		for (int i = 0; i < content1_Dsp_UILabel.Length; i ++)
		{
			content1_Dsp_UILabel[i].text = Dsp.CUE_INFO_CHARGE_DSP[i];
		}
		charge_UILabel.text = charge_Str;
	}
}
