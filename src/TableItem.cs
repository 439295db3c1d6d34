/*
 * One table card in the shop. It shows the price or the "Use/Using" mark depending on ownership,
 * and turns its single button into buy, use, or nothing. UpdateUI must run before OnBuy, because
 * it stores the TableData and works out the button state.
 */
using UnityEngine;

public class TableItem : MonoBehaviour {
	
	
	public int id;
	public UILabel addCoin_UILabel;
	public GameObject priceObj;
	public UILabel price_UILable;
	
	public UISprite using_UISprite;
	
	
	public UISprite tableIcon_UISprite;
	public UISprite tableName_UISprite;
		
	
	TableData data;
	/// <summary>
	/// 0 means not owned, so the button buys; 1 means owned but not in use, so the button selects
	/// the table; 2 means already in use, so the button does nothing.
	/// </summary>
	int state;
	
	public void UpdateUI(TableData data)
	{
		this.data = data;
		
		bool own = GameData.Instance().assetData.IsOwnTable(data.m_id);
		
		// The coin bonus is shown only on tables the player does not own yet.
		Util3D.SetItemVisible(addCoin_UILabel.parent,!own);
		
		addCoin_UILabel.text = 5000+"";
		price_UILable.text = data.m_price + "";
		
		// Icon and name sprites are built from the icon id, then resized to the sprite's own size.
		tableIcon_UISprite.spriteName = SpriteName.TABLE + data.m_IconId;
		SpriteName.UpdateSpriteOriginalSize(tableIcon_UISprite);
		tableName_UISprite.spriteName = SpriteName.TABLE_NAME + data.m_IconId;
		SpriteName.UpdateSpriteOriginalSize(tableName_UISprite);
		
		//btn
		UpdateUI_Btn();
	}
	
	
	void UpdateUI_Btn()
	{
		
		bool isOwn = GameData.Instance().assetData.IsOwnTable(data);
		
		Util3D.SetItemVisible(using_UISprite,isOwn);
		
		
		Util3D.SetItemVisible(priceObj,!isOwn);
		
		
		bool isUsing = GameData.Instance().playerData.table_id == data.m_id;
		
		using_UISprite.spriteName = isUsing ? "Using" : "Use";
		SpriteName.UpdateSpriteOriginalSize(using_UISprite);
		if(isOwn){
			if(!isUsing){
				state = 1;
			}else{
				state = 2;
			}
		}
		else
		{
			state = 0;
		}
	}
	
	public void OnBuy()
	{
		if(state == 0){
			Buy();
		}else if(state == 1){
			Use();
		}
	}


	void Use()
	{	
		AudioManager.PlaySound_Btn ();
		GameData.Instance().playerData.table_id = data.m_id;
		// Redraws the whole table tab, so every card's Use/Using mark follows the new selection.
		// The scene and the server are told after that.
		UIMgr2D.Instance().shopPanelCtr.shopGroupCtr.tableGroupCtr.UpdateUI();
		GameMgr.Instance().M_PlaySceneCtr.SelectTable();
		NetMgr.Instance().ChangeTable(data.m_id);
	}

	void Buy()
	{
		AudioManager.PlaySound_Btn ();
		int priceType = data.m_priceType;
		int price = data.m_price;
		
		if(DealMgr.Instance().CheckCanBuy(priceType,price))
		{
			DealMgr.Instance().BuyTable(data.m_id);	
		}
		else
		{
			// When the player cannot afford the table, only the charge source is recorded, and
			// nothing is bought.
			Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_TABLE;
		}
	}
}
