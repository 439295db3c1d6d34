/*
 * One avatar icon cell. UpdateUI draws the icon sprite for its id, the price and currency, hides
 * the currency once the icon is owned, and marks the icon the player uses. OnChoose selects an
 * owned icon or tries to buy it.
 */
using UnityEngine;

public class AvatarIconItem : MonoBehaviour {
	public int id;

	public UIButton icon_UIBtn;

	public UISprite priceType_UISprite;

	public UILabel price_UILabel;

	public UISprite choose_UISprite;
	
	public void UpdateUI()
	{
		AvatarIconData dataA=AvatarIconData.GetAvatarIconDataById(id);
		icon_UIBtn.normalSprite=SpriteName.AVATAR_ICON+id;

		SpriteName.UpdateUISpriteName(dataA.m_PriceType,0,priceType_UISprite);
		price_UILabel.text=dataA.m_Price+string.Empty;

		//如果拥有
		bool isOwn=GameData.Instance().assetData.IsOwnIcon(id);

		Util3D.SetItemVisible(priceType_UISprite,!isOwn);

		int iconId=GameData.Instance().playerData.icon_id;
		Util3D.SetItemVisible(choose_UISprite,iconId==id);
	}

	public void OnChoose()
	{

		bool isOwn=GameData.Instance().assetData.IsOwnIcon(id);
		if(isOwn)
		{
			Choose();
		}else
		{
			Buy();
		}

		AudioManager.PlaySound_Btn();
	}

	void Buy()
	{
		AvatarIconData dataA=AvatarIconData.GetAvatarIconDataById(id);


		bool canBuy= DealMgr.Instance().CheckCanBuy(dataA.m_PriceType,dataA.m_Price);
		
		if(canBuy)
		{
			DealMgr.Instance().BuyAvatarIcon(id);
		}else
		{
			// When the player cannot afford the icon, only a charge-source statistic is recorded
			// and no purchase is made.
			Flurry.CUR_CHARGESOURCE=Flurry.CHARGESOURCE_OTHER;
			Flurry.Statis_ChargeSource(Flurry.SHOW);
		}
	}

	void Choose()
	{
		// Player data is changed before DealMgr is told, so the redraws that follow already see
		// this id as the chosen icon.
		GameData.Instance().playerData.icon_id=id;
		DealMgr.Instance().ChangeAvatarIcon(id);
		
		UIMgr2D.Instance().dlgPanelCtr.avatarIconItemDlgCtr.UpdateUI();
		
		UIMgr2D.Instance().UpdateUI_Out ();
	}


	
}
