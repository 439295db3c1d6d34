/*
 * Second limited-time pack. It resolves pack 1's table id to the table's icon id, shows that table
 * sprite, and shows the pack amount and description.
 */
using UnityEngine;

/*
 *	LimitedTimeDlg界面第二个,table
 */


public class LimitedTimeItem1: MonoBehaviour
{
	public UISprite tableIcon_UISprite;
	public UILabel coinNum_UILable;
	public UILabel dsp_UILabel;
	public void UpdateUI()
	{
		PackData data = PackData.GetPackDataById(1);
		int id = data.m_SubId1;

		//获取
		TableData tData = TableData.GetTableDataById(id);
		
		int ICON_ID = tData.m_IconId;
		
		// The sprite name is the SpriteName.TABLE prefix followed by the icon id, e.g. icon 3
		// appends "3".
		tableIcon_UISprite.spriteName = SpriteName.TABLE + ICON_ID;
		coinNum_UILable.text = "X " + data.m_Num2;
		dsp_UILabel.text =Dsp.LIMITED_TIME_ITEM_DSP[1];
	}
}
