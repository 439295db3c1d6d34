/*
 * Third limited-time pack; it only sets the amount from pack 2 and the description text.
 */
using UnityEngine;

/*
 *	第3项,无需改变图片
 */

public class LimitedTimeItem2 : MonoBehaviour
{
	public UILabel coinNum_UILable;
	public UILabel dsp_UILabel;
	public void UpdateUI()
	{
		coinNum_UILable.text = "X " + PackData.GetPackDataById(2).m_Num2;
		dsp_UILabel.text =Dsp.LIMITED_TIME_ITEM_DSP[2];
	}
}
