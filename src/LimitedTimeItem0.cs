/*
 * First limited-time pack. It looks up the cue in pack 0, fills four stat bars from that cue's
 * force, spin, aim and time, and shows the pack amount and description.
 */
using UnityEngine;

/*
 *	第一项
 */

public class LimitedTimeItem0: MonoBehaviour
{
	public UISprite  force_UISprite;
	public UISprite spin_UISprite;
	public UISprite aim_UISprite;
	public UISprite time_UISprite;
	
	public UILabel coinNum_UILable;
	public UILabel dsp_UILabel;
	public void UpdateUI()
	{
		int id0 = PackData.GetPackDataById(0).m_SubId1;
		
		CueData pData = CueData.GetCueDataById(id0);

		// Each stat is scaled by 0.1 into a fill amount, so a stat of 7 fills 70% of its bar and
		// 10 fills it completely.
		float forceP = pData.m_Force * 0.1f;
		float spinP = pData.m_Spin * 0.1f;
		float aimP = pData.m_Aim * 0.1f;
		float timeP = pData.m_Time * 0.1f;
		//force
		force_UISprite.fillAmount = forceP;
		aim_UISprite.fillAmount = aimP;;
		spin_UISprite.fillAmount = spinP;
		time_UISprite.fillAmount = timeP;
		
		coinNum_UILable.text = "X" + PackData.GetPackDataById(0).m_Num2;
		dsp_UILabel.text =Dsp.LIMITED_TIME_ITEM_DSP[0];
			
	}
}
