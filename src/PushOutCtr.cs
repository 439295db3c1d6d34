/*
 * Shows the push-out controls: a waiting label, a push-out button and a give-up button, whose
 * presses go to the pool controller.
 */
using UnityEngine;

public class PushOutCtr : MonoBehaviour
{
	public UILabel pushouting_UILabel;
	public UIButton pushoutBtn;
	public UIButton giveupBtn;
	
	public void OnPushOut()
	{
		GameMgr.Instance().M_PlaySceneCtr.poolCtr.OnPushOut();
	}
	
	public void OnGiveUp()
	{
		GameMgr.Instance().M_PlaySceneCtr.poolCtr.OnGiveUp();
	}
	
	
	public bool IsPushOut()
	{
		// Reads the button's active flag, so it reflects the last UpdateUI or Init.
		return pushoutBtn.gameObject.active;
	}
	public bool IsGiveUp()
	{
		return giveupBtn.gameObject.active;
	}
	
	public void UpdateUI(int state)
	{
		// Everything is hidden first so at most one control shows: state 0 shows the label, 1
		// push-out and 2 give-up. Other states leave all three hidden.
		_Reset();
		if(state==0)
		{
			Util3D.SetItemVisible(this.pushouting_UILabel,true);
		}
		if(state==1)
		{
			Util3D.SetItemVisible(this.pushoutBtn,true);
		}
		if(state==2)
		{
			Util3D.SetItemVisible(this.giveupBtn,true);
		}
	}
	
	public void ShowPushOuting()
	{
		Util3D.SetItemVisible(this.pushouting_UILabel,true);
	}
	
	public void Init()
	{
		Util3D.SetItemVisible(this.pushouting_UILabel,false);
		Util3D.SetItemVisible(this.pushoutBtn,false);
		Util3D.SetItemVisible(this.giveupBtn,false);
	}
	
	public void _Reset()
	{
		Init();
	}
}
