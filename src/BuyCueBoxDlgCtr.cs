/*
 * Dialog listing cue box items. On show it fades in while its content grows and settles; on hide
 * the content scales up, then shrinks while fading. ShowIn makes the panel visible and refreshes
 * every item before the animation finishes. HideOver, run at the end of the hide sequence, hides
 * the panel and fires callBack_HideOver once before clearing it.
 */
using UnityEngine;
using DG.Tweening;

public class BuyCueBoxDlgCtr : DoTweenAnimationPanel {

	public CueBoxItem[] items;
	
	public GameObject content;

	public UILabel dsp_UILabel;


	void Awake()
	{
	
	}
	public override bool IOnBackHide()
	{
		
		HideOut(0.5f);
		return true;
	}
	
	public void ShowIn(float duration)
	{
		// The content starts at half size so the show sequence can grow it to 1.1 and settle at
		// 1.0.
		content.transform.localScale=Vector3.one*0.5f;
		if(m_ShowInSequence==null)
		{
			m_ShowInSequence=DG.Tweening.DOTween.Sequence();
			
			m_ShowInSequence.Append( FadeIn(duration))
				.Join((content.transform.DOScale(1.1f,0.2f))).Append(content.transform.DOScale(1.0f,0.2f)).SetAutoKill(false)
					.OnComplete(ShowOver);
		}else
		{
			m_ShowInSequence.Restart(true);
		}
		
		
		Util3D.SetItemVisible(this,true);
		UpdateUI();
		m_IsVisible=true;
	}
	
	public  void HideOut(float duration)
	{
		if(m_HideOutSequence==null)
		{
			m_HideOutSequence=DG.Tweening.DOTween.Sequence();
			
			m_HideOutSequence.Append((content.transform.DOScale(1.1f,0.2f)))
				.Append(content.transform.DOScale(0.4f,0.5f))
					.Join(FadeOut(duration)).SetAutoKill(false)
						.OnComplete( HideOver);
		}else
		{
			m_HideOutSequence.Restart(true);
		}
	}
	
	public override void HideOver()
	{
		Util3D.SetItemVisible(this,false);
		m_IsVisible=false;
		
		if(callBack_HideOver!=null)
		{
			callBack_HideOver();
			callBack_HideOver=null;
		}
	}

	
	public void OnClose()
	{
		OnBack();
	}

	
	public void OnBack()
	{
		GameMgr.Instance().M_CurSceneCtr.OnBack();
	}
	
	
	public  void UpdateUI()
	{
		for(int i=0;i<items.Length;i++)
		{
			items[i].UpdateUI();
		}
		
		dsp_UILabel.text="Guarantees a [ffcc33]CUE PIECE[-]  in every CUE BOX ! Unlock all 4 pieces to collect a cue ";
		
	}
	
	/// <summary>
	/// Refreshes only while shown, since m_IsVisible is set by ShowIn and cleared by HideOver.
	/// </summary>
	public  void UpdateUI_Out()
	{
		if(m_IsVisible)
		{
			UpdateUI();
		}
	}
}
