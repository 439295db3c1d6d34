/*
 * Dialog for editing the player name in a UIInput, fading in and out through reused DOTween
 * sequences. UpdateUI loads the stored name into the input and hides the Done and Cancel buttons
 * and the error label. OnSubmit copies the typed text into inputStr and reveals the buttons.
 * OnDone saves inputStr to player data and DealMgr only when it passes the length check, then
 * refreshes the outer UI and navigates back. Otherwise the error text stays on screen.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeNameDlgCtr : DoTweenAnimationPanel {

	public UIButton done_UIBtn;
	


	public UIButton cancle_UIBtn;

	public UIInput uiInput;

	public UILabel dsp_UILabel;

	//用于缓存输入字符
	private string inputStr;

	public GameObject content;

	public override bool IOnBackHide()
	{
		
		HideOut(0.5f);
		return true;
	}
	
	public void ShowIn(float duration)
	{
		// The content is reset to full size, and the show sequence only fades.
		content.transform.localScale=Vector3.one;
		if(m_ShowInSequence==null)
		{
			m_ShowInSequence=DG.Tweening.DOTween.Sequence();
			
			m_ShowInSequence.Append( FadeIn(duration)).SetAutoKill(false)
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
			m_HideOutSequence.Append(FadeOut(duration)).SetAutoKill(false)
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
		AudioManager.PlaySound_Btn();
	}
	
	public void OnDone()
	{
		Debug.Log ("******* ondone  input str="+inputStr);
		if(CheckValid())
		{
			GameData.Instance().playerData.name=inputStr;
			DealMgr.Instance().ChangeName(inputStr);
			UIMgr2D.Instance().UpdateUI_Out();
			OnBack();


		}
		
		AudioManager.PlaySound_Btn();

		

	}
	
	public void OnPress()
	{

		OnBack();
	}

	
	public void OnBack()
	{
		GameMgr.Instance().M_CurSceneCtr.OnBack();
	}
	
	
	public  void UpdateUI()
	{
		
		// inputStr starts as the saved name, so pressing Done before any submit saves the current
		// name unchanged.
		inputStr=GameData.Instance().playerData.name;
		
		//显示的方式1 2
		Util3D.SetItemVisible(done_UIBtn,false);
		Util3D.SetItemVisible(cancle_UIBtn,false);
		
		Util3D.SetItemVisible(dsp_UILabel,false);
		
		uiInput.value=inputStr;
		
		uiInput.SaveValue();
	}
	
	
	public void OnSubmit()
	{
		Debug.Log ("*********  on Submit ");
 
		inputStr=uiInput.value;
		//显示的方式1 2
		
		Util3D.SetItemVisible(done_UIBtn,true);
		Util3D.SetItemVisible(cancle_UIBtn,true);
		
		Util3D.SetItemVisible(dsp_UILabel,false);
		
	}
	
	public void OnChange()
	{
		
		
	}
	
	private bool CheckValid()
	{
		
		Debug.Log("inputstr"+inputStr+" length="+inputStr.Length);
		// Only the length is checked. With a characterLimit of 12, a 13-character name shows "The
		// name max length is 12!" and returns false.
		if(inputStr.Length>uiInput.characterLimit)
		{
			ShowError("The name max length is [num]!".Replace("[num]",string.Empty+uiInput.characterLimit));
			return false;
		}
		
		return true;
		
	}
	
	private void ShowError(string dsp)
	{
		dsp_UILabel.text=dsp;
		Util3D.SetItemVisible(dsp_UILabel,true);
	}
}
