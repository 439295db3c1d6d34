/*
 * Shows a chat bubble sized to its text and hides it after three seconds. Show makes it visible,
 * sizes it in Layout and restarts a lazily created timer that Update ticks. When the timer fires
 * it pauses and hides the bubble.
 */
using UnityEngine;

public class PlayChatGroupCtr : MonoBehaviour
{
	public enum LayoutType
	{
		LEFT,
		RIGHT,
	}
	
	public GameObject contentObj;
	public UILabel dsp;
	public UISprite bg;
	
	public LayoutType layoutType= LayoutType.RIGHT;
	
	float originalWidth=55;
	
	private SimpleTimer showTimer;
	
	
	private void StartTimer()
	{
		if(showTimer==null)
		{
			float closePeroid=3.0f;
			showTimer=new SimpleTimer(closePeroid);
			showTimer.Delegate_OnTime=OnShowTimer;
			showTimer.Init();
		}
		// Restarting on every Show gives a new message a full three seconds again.
		showTimer.Restart(false);
	}
	private void OnShowTimer()
	{
		showTimer.Pause();
		Hide();
	}
	

	
	public void Show(float duration ,string content)
	{
		
		Util3D.SetItemVisible(this,true);
		Layout(content);
		StartTimer();
	}
	public void Hide()
	{
		Util3D.SetItemVisible(this,false);
	}
	
	
	
	public void Layout(string s)
	{
		dsp.text=s;
		
		dsp.UpdateNGUIText();
		NGUIText.fontScale=1.0f;
		NGUIText.rectWidth=780;
		// The text is measured at scale 1 against a 780-unit line width, and the width gets 20
		// units of padding.
		int width=(int)(NGUIText.CalculatePrintedSize(s).x*1.0f);
		width+=20;
		// The growth past the 55-unit base moves the text by half. Example: a printed width of 135
		// gives width 155 and overWidth 100, so x is 50 for LEFT and -50 for RIGHT.
		float overWidth=width-originalWidth;
		float newTextPosX=0;
		switch(layoutType)
		{
			case LayoutType.LEFT:
				newTextPosX=overWidth*0.5f;
				break;
			case LayoutType.RIGHT:
				newTextPosX=-overWidth*0.5f;
				break;
		}
		Vector3 newPot=contentObj.transform.localPosition;
		newPot.x=newTextPosX;
		contentObj.transform.localPosition= newPot;
		
		bg.width=width;
	}
	
	
	public void Update()
	{
		if(showTimer!=null)
		{
			showTimer.Update ();
		}
	}
}
