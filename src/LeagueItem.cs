/*
 * One row of the weekly rank reward table. For row index id it looks up the reward record, shows
 * that record's reward icon and amount, and labels the row with a level range.
 */
using UnityEngine;

/*
 *	rank奖励league,当前cueBox
 */

public class LeagueItem : MonoBehaviour
{
	public UILabel lvRange_UILabel;
	public UILabel prizeNum_UILabel;
	public UISprite prizeIcon_UILable;
	
	//provice范围
	string[] lvRanges = new string[]{ "1-15", "16-30", "31-50", "51-75", "76-100", "101-150", "151-200" };
	
	public void UpdateUI(int id)
	{
		//id
		int tmpId= WeekRankRewardData.GetId(id, 4);
		
		WeekRankRewardData data = WeekRankRewardData.GetDataById(tmpId);
		int type = data.m_RewardType;
		int reward = data.m_Reward;

		SpriteName.UpdateUISpriteName(type, 0, prizeIcon_UILable);
		prizeNum_UILabel.text = "" + reward;
		// id also indexes lvRanges directly, so it must be 0..6. For example, id 2 shows "31-50".
		lvRange_UILabel.text = lvRanges[id];
	}
}
