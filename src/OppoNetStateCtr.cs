/*
 * Shows a sliding panel with a label and a countdown bar for the opponent's connection state in
 * net games. UpdateState is the entry point. It does nothing outside play or outside net games. It
 * hides the panel for states below 2; otherwise it slides the panel in once and refreshes the text
 * and bar. Update then drains the bar every frame while the panel is visible.
 */
using UnityEngine;
using DG.Tweening;

public class OppoNetStateCtr : DoTweenAnimationPanel
{
	public UILabel dsp_UILabel;
	public UISprite progress_UISprite;
	
	bool isVisible=false;
	float leftTime=1.0f;
	float waitTime=10.0f;
	
	public void ShowIn(float duration,int state,float leftTime)
	{
		isVisible=true;
		
		startPot.Set(129,4,0);
		endPot.Set(129,80,0);
		// The sequence is built once with auto-kill off so later calls restart it, so only the
		// first call's duration takes effect.
		if(m_ShowInSequence==null)
		{
			m_ShowInSequence=DOTween.Sequence();
			m_ShowInSequence.Append(MoveIn(duration)).SetAutoKill(false).OnComplete(()=>ShowOver());
		}
		else
		{
			m_ShowInSequence.Restart(true);
		}
		Vector3 newPot=endPot;
		this.transform.localPosition=newPot;
		
		Util3D.SetItemVisible(this,true);
	}
	public void HideOut(float duration)
	{
		endPot.y=80;
		if(m_HideOutSequence==null)
		{
			m_HideOutSequence=DOTween.Sequence();
			m_HideOutSequence.Append(MoveOut(duration)).SetAutoKill(false).OnComplete(()=>HideOver());
		}
		else
		{
			m_HideOutSequence.Restart(true);
		}
		Vector3 newPot=startPot;
		this.transform.localPosition=newPot;
	}
	public override void HideOver()
	{
		isVisible=false;
		Util3D.SetItemVisible(this,false);
	}
	
	public void UpdateState(int state,float leftTime)
	{
		if(GameState.Instance().M_SceneState!=SceneState.PLAY)
		{
			return;
		}
		if(!GameData.Instance().poolData.isNetVs)
		{
			return;
		}
		if(state<2)
		{
			if(isVisible)
			{
				HideOut(0.5f);
			}
		}
		else
		{
			if(!isVisible)
			{
				ShowIn(0.5f,state,leftTime);
			}
			UpdateUI(state,leftTime);
		}
	}
	private void UpdateUI(int state,float leftTime)
	{
		this.leftTime=leftTime;
		// State 2 shows the retry text with a white bar, and any higher state shows offline in
		// red. With waitTime 10, a leftTime of 4 fills 0.4 of the bar.
		if(state==2)
		{
			this.dsp_UILabel.text="Try Connecting...";
			this.progress_UISprite.fillAmount=leftTime/waitTime;
			this.progress_UISprite.color=Color.white;
		}
		else
		{
			this.dsp_UILabel.text="Off Line...";
			this.progress_UISprite.fillAmount=leftTime/waitTime;
			this.progress_UISprite.color=Color.red;
		}
	}
	public void UpdateUI_Progress()
	{
		if(isVisible)
		{
			// Clamping before the fill keeps it within 0 to 1 even after the decrement below has
			// pushed leftTime negative.
			leftTime=Mathf.Clamp(leftTime,0,waitTime);
			this.progress_UISprite.fillAmount=leftTime/waitTime;
			
			leftTime-=Time.deltaTime;
		}
	}
	
	void Update()
	{
		UpdateUI_Progress();
	}
	
	
	
	public void _Reset()
	{
		Util3D.SetItemVisible(this,false);
		isVisible=false; 
	}
}
