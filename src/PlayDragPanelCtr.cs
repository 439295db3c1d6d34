/*
 * Turns NGUI press and drag events on the play area into touch-down, drag, fling, quick-tap and
 * touch-up calls on the play scene controller. A drag cancels the pending quick tap. On release
 * the fling test runs first, then the quick-tap test, and touch-up is always sent last.
 */
using UnityEngine;

public class PlayDragPanelCtr : MonoBehaviour
{
	bool quickTap=false;
	
	float touchDownTime=0;
	
	VelocityTracker vT=new VelocityTracker();
	
	float maxTapDelay=0.2f;
	float maxFlingDelay=0.15f;

	void OnDrag(Vector2 delta)
	{
		quickTap=false;
		vT.Update(delta,Time.time);
		GameMgr.Instance().M_PlaySceneCtr.OnPlayDragPanel_Drag(delta);
	}
	
	public void OnPress(bool state)
	{
		if(state)
		{
			OnTouchDown();
		}
		else
		{
			OnTouchUp();
		}
	}
	
	void OnFling(float velocityX,float velocityY)
	{
		if(Mathf.Abs(velocityX)<500 && Mathf.Abs(velocityY)<500)
		{
			return;
		}
		GameMgr.Instance().M_PlaySceneCtr.OnPlayDragPanel_OnFling(velocityX,velocityY);
	}
	
	void OnTouchUp()
	{
		// A fling counts only if the last drag sample is under 0.15 s old, and it is forwarded
		// only if the speed on either axis reaches 500.
		if(Time.time-vT.lastTime < maxFlingDelay)
		{
			OnFling(vT.GetVelocityX(),vT.GetVelocityY());
		}
		
		
		// A quick tap needs a release within 0.2 s of the press with no drag in between.
		if(quickTap && (Time.time-touchDownTime) < maxTapDelay)
		{
			OnQuickTap();
		}
		quickTap=false;
		GameMgr.Instance().M_PlaySceneCtr.OnPlayDragPanel_TouchUp(UICamera.currentTouch.pos);
	}
	
	void OnTouchDown()
	{
		vT.Start(Time.time);
		touchDownTime=Time.time;
		quickTap=true;
		GameMgr.Instance().M_PlaySceneCtr.OnPlayDragPanel_TouchDown(UICamera.currentTouch.pos);
	}
	
	void OnQuickTap()
	{
		GameMgr.Instance().M_PlaySceneCtr.OnPlayDragPanel_QuickTap(UICamera.currentTouch.pos);
	}
}
