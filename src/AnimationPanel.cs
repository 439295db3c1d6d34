/*
 * Shows and hides the panel through a UIPlayTween, using tween group 0 for showing and group 1 for
 * hiding, or switching visibility at once when animation is off. OnAnimationOver, run when the
 * tween ends, reads the group set last to decide whether to finish a show or a hide.
 */
using UnityEngine;

public class AnimationPanel : BasePanel {

	public UIPlayTween uiPlayTween;

	public override bool IShow(bool animation)
	{
		// A panel that is already showing is refused unless m_CanShowingRepeated is set, and each
		// successful show clears that flag again.
		if(m_Showing&&!m_CanShowingRepeated)
		{
			return false;
		}


		Util3D.SetItemVisible(this,true);

		if(animation)
		{
			if(uiPlayTween!=null)
			{
				uiPlayTween.tweenGroup=0;
				uiPlayTween.Play(true);
			}
		
		}else
		{
			ShowOver();
		}
		
		m_Showing=true;

		m_CanShowingRepeated=false;

		return true;
	}
	public override void ShowOver()
	{
		if(Delegate_OnShowOver!=null)
		{
			Delegate_OnShowOver();
		}
		Delegate_OnShowOver=null;
	}

	public override bool IHide(bool animation)
	{


		if(animation)
		{
			if(uiPlayTween!=null)
			{
				uiPlayTween.tweenGroup=1;
				uiPlayTween.Play(true);
			}
		
		}else
		{
	
			Util3D.SetItemVisible(this,false);
			HideOver();
		}
		
		
		return true;
	}
	
	public override void HideOver()
	{
		m_Showing=false;
		if(Delegate_OnHideOver!=null)
		{
			Delegate_OnHideOver();
		}
		Delegate_OnHideOver=null;
	}

	
	public void OnAnimationOver()
	{
		if(uiPlayTween==null)
		{
			return;
		}
		
		
		
		if(uiPlayTween.tweenGroup==0)
		{
			
			ShowOver();
		}
		else
			if(uiPlayTween.tweenGroup==1)
		{
			
			HideOver();
			
		}
	}
}
