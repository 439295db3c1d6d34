/*
 * Shows one cue box in the shop: its price, how many the player owns and its description. It turns
 * a tap into opening the box or buying it. A box the player owns counts as open, so it hides the
 * price and shows the open label.
 */
using UnityEngine;

public class CueBoxItem : MonoBehaviour {
	
	public int id;
	
	public UILabel ownedNum_UILabel;
	public UILabel open_UILabel;
	public GameObject priceObject;
	public UILabel price_Label;
	
	public UILabel dsp_UILabel;
	
	//刷新UI
	public void UpdateUI()
	{
		//价格
		int price = BoxData.GetBoxDataById(id).m_Price;
		price_Label.text = price + "";
		//拥有数量
		int ownedNum = GameData.Instance().assetData.GetBoxNum(id);
		bool isOpen = ownedNum > 0;//拥有的宝箱就是打开的宝箱
		Util3D.SetItemVisible(open_UILabel, isOpen);
		Util3D.SetItemVisible(priceObject, !isOpen);//打开的则没有价格
		ownedNum_UILabel.text = "OWNED  " + ownedNum;
		dsp_UILabel.text = Dsp.SHOP_CUE_BOX_ITEM_DSP[id];
	}
	
	//购买
	public void OnBuy()
	{
		int ownedNum = GameData.Instance().assetData.GetBoxNum(id);
		bool isOpen = ownedNum > 0;
		
		BuyCueBoxDlgCtr buyCueBoxDlgCtr = UIMgr2D.Instance().dlgPanelCtr.buyCueBoxDlgCtr;
		// If the buy dialog is open, OpenBox is set as its hide-over callback so the box opens
		// only after the dialog has closed. If it is not open, the box opens at once.
		if (isOpen)
		{
			if (buyCueBoxDlgCtr.M_IsVisible)
			{
				buyCueBoxDlgCtr.OnClose();
				buyCueBoxDlgCtr.callBack_HideOver = OpenBox;
			}
			else 
			{
				OpenBox();
			}
		}
		else
		{
			if (buyCueBoxDlgCtr.M_IsVisible)
			{
				// In this branch the purchase starts right away and does not wait for the dialog's
				// hide animation.
				buyCueBoxDlgCtr.OnClose();
				BuyBox();
			}
			else
			{
				BuyBox();
			}
		}
	}
	
	//开箱子
	void OpenBox()
	{
		DealMgr.Instance().OpenBox(id);
		AchievementMgr.Instance().CheckUnlock(AchVisitId.OPEN_BOX, 1);
		
		AudioManager.PlaySound_Btn();
		//统计
		Flurry.FlurryLogEvent(Flurry.CUE_BOX_OPEN, id);
	}
	
	//购买箱子
	void BuyBox()
	{
		BoxData box = BoxData.GetBoxDataById(id);
		int priceType = box.m_PriceType;
		int price = box.m_Price;
		// When the player can't pay, no purchase is made. Only the analytics charge source is set
		// to the box source. The button sound plays in both cases.
		if (DealMgr.Instance().CheckCanBuy(priceType, price))
		{
			DealMgr.Instance().BuyBox(id);
		}
		else
		{
			Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_BOX;
		}
		AudioManager.PlaySound_Btn();
	}
}
