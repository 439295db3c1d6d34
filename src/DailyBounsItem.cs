/*
 * Shows one day of the daily bonus: its label, reward icon and count, and a state overlay. OnGet
 * claims the reward only when the state allows it.
 */
using UnityEngine;

public class DailyBounsItem : MonoBehaviour 
{
	public int id;
	
	public UILabel day_UILabel;
	public UISprite get_UISprite;
	public UISprite gray_UISprite;
	public UISprite icon_UISprite;
	public UILabel num_UILabel;
	public UISprite light_UISprite;
	
	int state;//状态
	
	public void UpdateUI(int state)
	{
		// States: 0 shows the gray overlay, 1 shows the light marker and can be claimed, 2 shows
		// the claimed mark.
		this.state = state;
		
		// Day labels are 1-based, so id 0 shows "Day1".
		day_UILabel.text = "Day" + (id + 1);
		DailyBounsData data = DailyBounsData.GetDataById(id);
		SpriteName.UpdateUISpriteName_S(data.m_Type, data.m_ItemId, icon_UISprite);
		// Icons of type 12 keep their set size and are not resized to the sprite's original size.
		if (data.m_Type != 12)
		{
			SpriteName.UpdateSpriteOriginalSize(icon_UISprite);
		}
		
		num_UILabel.text = "X" + data.m_Num;
		//图标
		Util3D.SetItemVisible(gray_UISprite, state == 0);
		Util3D.SetItemVisible(get_UISprite, state == 2);
		Util3D.SetItemVisible(light_UISprite, state == 1);
	}
	
	//领取
	public void OnGet()
	{
		// Only state 1 is claimable. Taps in any other state do nothing.
		if (state == 1)
		{
            DealMgr.Instance().GetDailyBouns(id);
			//统计
			Flurry.FlurryLogEvent(Flurry.VIEW_DAILY_BOUNS, id);
		}
	}
	
}
