/*
 * Shows the seven-day daily bonus grid. Init builds the seven item views once, so it must run
 * before ShowIn or UpdateUI. Each refresh passes the player's stored state for each day to its
 * item. After the dialog hides, HideOver runs any pending callback and refreshes the main menu's
 * claim tip.
 */
using UnityEngine;
using System.Collections.Generic; 
using DG.Tweening;

public class DailyBounsDlgCtr : DoTweenAnimationPanel
{
	DailyBounsItem[] m_Items;
	
	public UILabel dsp_UILabel;		//描述
	
	public GameObject content;		//内容
	
	public GameObject itemsObj;
	public int startX = -192;
	public int startY = 60;
	public int spanX = 147;
	public int spanY = 120;
	public int startX2 = -118;
	
	public void Init()
	{
		// Seven items, one per day. Each starts inactive and is laid out in a four-over-three
		// grid.
		int num = 7;
		m_Items = new DailyBounsItem[num];
		GameObject prefab = ResourceMgr.Instance().M_ObjResourceMgr.m_DailyBounsItem_Prefab;
		
		for (int i = 0; i < num; i ++)
		{
			GameObject itemObj = Object.Instantiate(prefab) as GameObject;
			m_Items[i] = itemObj.GetComponent<DailyBounsItem>();
			m_Items[i].id = i;
			Util3D.SetParent(itemsObj.transform, itemObj.transform);
			LayoutItem(m_Items[i], i);
			
			itemObj.SetActiveRecursively(false);
		}
	}
	
	//排列
	void LayoutItem(DailyBounsItem item, int locId)
	{
		Vector3 pos = Vector3.zero;
		// Days 0 to 3 form the top row at startX + spanX * i. Days 4 to 6 form a second row
		// starting at startX2 and spanY lower. For example, day 5 is at x = -118 + 147 = 29, y =
		// 60 - 120 = -60.
		if (locId < 4)
		{
			pos.x = startX + spanX * locId;
			pos.y = startY;
		}
		else
		{
			pos.x = startX2 + spanX * (locId - 4);
			pos.y = startY - spanY;
		}
		item.transform.localPosition = pos;
	}
	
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
	
	
	//—PanelMgr接口
	public void ShowIn(float duration)
	{
		content.transform.localScale = Vector3.one * 0.5f;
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
		m_IsVisible = true;
		
		UpdateUI();
	}
	
	//隐藏前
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
	
    public override void HideOver()
    {
        Util3D.SetItemVisible(this, false);
		
		m_IsVisible = false;
		
        if (callBack_HideOver != null)
        {
            callBack_HideOver();
            callBack_HideOver = null;
        }
		
	    //主菜单显示领取tip
	    UIMgr2D.Instance().menuPanelCtr.bottomGroupCtr.UpdateUI_Tip();
    }
		
	//关闭
	public void OnClose()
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
		List<int> states = GameData.Instance().playerData.other_data.dailyBouns_States;
		// The loop runs over states.Count, so the stored list must have no more than the seven
		// items Init created.
		for (int i = 0; i < states.Count; i ++)
		{
			m_Items[i].UpdateUI(states[i]);
		}
		
		dsp_UILabel.text = "Get a [ffcc33]Epic box[-] for free by playing the game for 7 consecutive days!";
	}
	
	/// <summary>
	/// Refreshes only while the dialog is visible, so state changes made elsewhere don't update a
	/// hidden dialog.
	/// </summary>
	public void UpdateUI_Out()
	{
		if (m_IsVisible)
		{
			UpdateUI();
		}
	}
}
