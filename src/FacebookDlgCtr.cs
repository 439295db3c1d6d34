/*
 * Dialog that asks the player to link a Facebook account, animated with DOTween. ShowIn resets the
 * content to half scale, then pops it to 1.1 and back to 1 while fading in. HideOut grows the
 * content to 1.1, then shrinks it to 0.4 while fading out. HideOver hides the object and runs a
 * one-shot callback. OnConnect uses that callback so the platform link starts only after HideOver
 * fires.
 */
using UnityEngine;

/*
 *	Facebook 链接界面
 */
using DG.Tweening;

public class FacebookDlgCtr : DoTweenAnimationPanel
{
	//content-对话框主体部分
	public GameObject content;
	public UILabel dsp_Title_UILabel;
	public UILabel dsp_Content_UILabel;

	public override bool  IOnBackHide()
	{
		HideOut(0.5f);
		return true;
	}
	

	private string facebookId = "YOUR_FACEBOOK_ID";
	private string facebookToken = "YOUR_FACEBOOK_ACCESS_TOKEN";

	private void Awake()
	{
	}

	public void ShowIn(float duration)
	{
		// The scale is reset on every show because a previous hide leaves the content at 0.4, and
		// the pop-in must start from 0.5.
		content.transform.localScale = Vector3.one * 0.5f;
		// The sequence is built once with auto-kill off so later shows can Restart it. The
		// duration given on the first call therefore fixes the fade length for every later call.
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
		
		UpdateUI();
		Util3D.SetItemVisible(this, true);
		
		m_IsVisible = true;
	}
	
	public void HideOut(float duration)
	{
		if (m_HideOutSequence == null)
		{
			m_HideOutSequence = DOTween.Sequence();
			// Steps: grow to 1.1 over 0.2 s, then shrink to 0.4 over 0.5 s with the fade joined to
			// the shrink.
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
			// The callback is cleared after it runs, so it fires only for the hide it was set for.
			callBack_HideOver = null;
		}
	}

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

	//连接
	public void OnConnect()
	{
		OnBack();
		// HandleConnect is stored as the hide callback, so Platform.FacebookLink runs from
		// HideOver and not immediately.
		callBack_HideOver = HandleConnect;
		AudioManager.PlaySound_Btn();
		Flurry.FlurryLogEvent(Flurry.VIEW_FACEBOOK, 1);
	}

	private void HandleConnect()
	{
		Platform.FacebookLink();
	}

	public void UpdateUI()
	{
		dsp_Title_UILabel.text = "Connect to safeguard \nyour progress";
		dsp_Content_UILabel.text = "You can get [ffcc33]25 free gold bars [-]after login facebook account!";
	}
}
