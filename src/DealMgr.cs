/*
 * A lazily created singleton that turns shop, reward and account actions into server requests.
 * Most methods first show an operation-response dialog with a numeric code and then send a NetMgr
 * request. The purchase overloads map an item id to a type code before calling BuyItem. The
 * balance checks read GameData player data and open the coin, gem or level dialog when the player
 * falls short.
 */
using UnityEngine;
public class DealMgr
{


	private static DealMgr dealMgr = null;
	
	/// <summary>
	/// The instance is created on the first call, and every later call returns that same object.
	/// </summary>
	public static DealMgr Instance()
	{
		if (dealMgr == null)
			dealMgr = new DealMgr();
		return dealMgr;
	}
	
	/// <summary>
	/// The methods that take no store arguments pass these four fixed strings to BuyItem. The store
	/// overloads pass the caller's values instead.
	/// </summary>
	private string package_name = "com.example.poolgame";
	private string product_id = "productId";
	private string token = "token";
	private string payload = "payload";

	public void Init() {
	}
	
	/// <summary>
	/// The second BuyItem argument is the type code: cues use 10, boxes 12, tables 11 and avatar
	/// icons 14.
	/// </summary>
	public void BuyCue(CueData cueData)
	{
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(0);
		NetMgr.Instance().BuyItem(cueData.m_Id,10,1,package_name,product_id,token,payload);
	}
	
	public void BuyBox(int boxId) {
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(0);
		NetMgr.Instance().BuyItem(boxId,12,1,package_name,product_id,token,payload);
	}
	
	public void ComposeCue(CueData cueData)
	{
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(1);
		NetMgr.Instance().ComposeCue(cueData.m_Id);
	}
	
	public void OpenBox(int boxId) {
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(2);
		NetMgr.Instance().OpenBox(boxId);
	}

	public void Spin() {
		NetMgr.Instance().SpinRequest(0);
	}

	/// <summary>
	/// The id range picks the type code: an id below 6 (including negative ids) sends 0, an id from
	/// 6 to 11 sends 1, and anything higher sends 100. For example, id 3 gives 0, id 8 gives 1 and
	/// id 13 gives 100.
	/// </summary>
	public void BuyPurchaseItem(int id) {
		Debug.Log(" purchase item id="+id);
		if(id < 6) {
			UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(0);
			NetMgr.Instance().BuyItem(id,0,1,package_name,product_id,token,payload);
		}else if(id < 12) {
			UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(0);
			NetMgr.Instance().BuyItem(id,1,1,package_name,product_id,token,payload);
		}else {
			UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(0);
			NetMgr.Instance().BuyItem(id,100,1,package_name,product_id,token,payload);
		}
		
	}

	/// <summary>
	/// When isBackground is true, no dialog is shown, and the flag is passed on to BuyItem. The
	/// type mapping matches the overload above.
	/// </summary>
	public void BuyPurchaseItem(int id,string packageName,string productId,string token,string payLoad,bool isBackground) {
		if(!isBackground) {
			UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(0);
		}
		int type = 0;
		if(id < 6) {
			type = 0;
		}else if(id < 12) {
			type = 1;
		}else {
			type = 100;
		}
		NetMgr.Instance().BuyItem(id,type,1,packageName,productId,token,payLoad,isBackground);
	}
	
	/// <summary>
	/// The item id comes from the store product id. Only ids 0 to 14 go on to the purchase. Any
	/// other id is logged as an error and dropped.
	/// </summary>
	public void BuyPurchaseItem(string packageName,string productId,string token,string payLoad,bool isBackground) {
		int itemId = Platform.GetSkuId(productId);
		if(itemId < 0 || itemId > 14) {
			Debug.LogError(" OnPurchaseSuccess: the id is invalid");
		} else {
			BuyPurchaseItem(itemId,packageName, productId, token,payLoad,isBackground);
		}
	}

	public void BuyTable(int id) {
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(0);
		NetMgr.Instance().BuyItem(id,11,1,package_name,product_id,token,payload);
	}

	public void GetFreeCoin() {
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(5);
		NetMgr.Instance().GetRewardRequest(3,0);
	}
	
	public void GetDailyBouns(int day) {
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(5);
		NetMgr.Instance().GetRewardRequest(0,day);
	}

	public void GetWeekRankReward(int type) {
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(3);
		NetMgr.Instance().WeekRankRewardRequest(type);
	}

	/// <summary>
	/// The charge type is set on the response dialog before it is shown with code 8, so the dialog
	/// already knows which operation it is waiting on.
	/// </summary>
	public void CueChargeRequest(int id,int operateType) {
		UIMgr2D.Instance().dlgPanelCtr.operationResponseDlgCtr.SetChargeType(operateType);
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(8);
		NetMgr.Instance().CueChargeRequest(id,operateType);
	}

	public void Chat(int id) {
		NetMgr.Instance().ChatRequest(id,0);
	}

	/// <summary>
	/// Ids 0 and 1 make the menu check again whether to show the limited-time offer. Id 2 sets the
	/// progress to 3. Every id then refreshes the limited-time display in the top group.
	/// </summary>
	public void BuyLimitedTimeCompleted(int id) {
		if(id == 0 || id == 1) {
			GameMgr.Instance().M_MenuSceneCtr.CheckShowLimtedTime();
		}else if(id == 2) {
			GameData.Instance().settingData.limitedTimeProgress = 3;
		}
		UIMgr2D.Instance().menuPanelCtr.topGroupCtr.UpdateUI_LimtedTime();
	}

	public void FacebookLink(string facebookId,string facebookToken) {
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(6);
		NetMgr.Instance().FacebookLink(facebookId,facebookToken);
	}

	public void FacebookUnlink(string facebookId,string facebookToken) {
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(7);
		NetMgr.Instance().FacebookUnlink(facebookId,facebookToken);
	}

	public void ChangeName(string name) {
		NetMgr.Instance().ChangeNameRequest(name);
	}

	public void ChangeAvatarIcon(int id) {
		NetMgr.Instance().ChangeIconRequest(id);
	}

	public void BuyAvatarIcon(int id) {
		UIMgr2D.Instance().dlgPanelCtr.ShowOperationgResponseDlg(0);
		NetMgr.Instance().BuyItem(id,14,1,package_name,product_id,token,payload);
	}

	/// <summary>
	/// Price type 0 checks coins and 1 checks gems. Any other type returns false without opening a
	/// dialog.
	/// </summary>
	public bool CheckCanBuy(int priceType, long need) {
		if(priceType == 0) {
			return IsCoinEnough(need);
		}else if(priceType == 1) {
			return IsGemEnough(need);
		}
		return false;
	}
	
	/// <summary>
	/// A false result also opens the coin dialog, so a call here is not a silent check.
	/// </summary>
	public bool IsCoinEnough(long need) {
		if(GameData.Instance().playerData.coin >= need) {
			return true;
		}else {
			UIMgr2D.Instance().dlgPanelCtr.ShowCoinDlg();
			return false;
		}
	}

	public bool IsGemEnough(long need) {
		if(GameData.Instance().playerData.gem >= need) {
			return true;
		}else {
			UIMgr2D.Instance().dlgPanelCtr.ShowGemDlg();
			return false;
		}
	}

	public bool IsLvEnough(int need) {
		if(GameData.Instance().playerData.lv >= need) {
			return true;
		}else {
			// For example, a need of 5 shows "Need Level 5".
			UIMgr2D.Instance().dlgPanelCtr.tipDlgCtr.Show("Need Level [num]".Replace("[num]",string.Empty+need));
			return false;
		}
	}

	/// <summary>
	/// Types 0, 1 and 2 scan mode ids 0–9, 200–202 and 100–105 and return the index of the last
	/// entry whose entry fee the player's coins cover. For example, with fees 100, 500 and 2000 and
	/// 600 coins, the result is 1. If no fee is covered, or the type is unknown, the result stays
	/// at its starting value of 1.
	/// </summary>
	public int GetCanPlayModeMaxId(int type) {
		long coin = GameData.Instance().playerData.coin;
		int result = 1;
		switch(type) {
		case 0:
			for(int i = 0; i < 10 ;i ++) {
				int entryFee = VsModeData.GetVsModeDataById(0+i).m_EntryFee;
				if(coin >= entryFee) {
					result = i;
				}
			}
			break;
		case 1:
			for(int i = 0; i < 3 ;i ++) {
				int entryFee = VsModeData.GetVsModeDataById(200+i).m_EntryFee;
				if(coin >= entryFee) {
					result = i;
				}
			}
			break;
		case 2:
			for(int i = 0; i < 6 ;i ++) {
				int entryFee = VsModeData.GetVsModeDataById(100+i).m_EntryFee;
				if(coin >= entryFee) {
					result = i;
				}
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// Only the local balance changes. Nothing is checked, and price types other than 0 and 1 are
	/// ignored.
	/// </summary>
	public void Cost(int PriceType,int price) {
		if(PriceType == 0) {
			GameData.Instance().playerData.coin -= price;
		}else if(PriceType == 1) {
			GameData.Instance().playerData.gem -= price;
		}
	}
}
