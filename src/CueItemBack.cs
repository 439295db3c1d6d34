/*
 * Fills the back face of a cue card with its detailed stats, charge price and button states. It
 * also handles the recharge, auto-charge and info buttons. UpdateUI stores the CueData, and the
 * button handlers read it later, so UpdateUI must run before any of them. The press, drag and
 * quick-tap handling follows the same rules as the front face, and it also needs SetCueGroupCtr to
 * have been called first.
 */
using UnityEngine;

public class CueItemBack : MonoBehaviour {
	public int id;
	public UISprite durabilityProgress_UISprite;
	public UILabel durability_UILabel;
	public UISprite autoCharge_UISprite;
	public UILabel rechargePrice_UILabel;
	public UILabel coinDown_UILabel;
	public UILabel expUp_UILabel;
	public UILabel force_UILabel;
	public UILabel aim_UILabel;
	public UILabel spin_UILabel;
	public UILabel time_UILabel;
	public CueBuyBtn buyBtn;
	public UIButton autoRecharge_UIBtn;
	public UIButton charge_UIBtn;
	
	
	CueGroupCtr cueGroupCtr;
	/// <summary>
	/// Kept from the last UpdateUI call so the button handlers know which cue they act on.
	/// </summary>
	CueData cueData;
	
	
	bool touchDown;
	float lastTouchDownTime;
	
	public void SetCueGroupCtr(CueGroupCtr cueGroupCtr)
	{
		this.cueGroupCtr = cueGroupCtr;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateUI(CueData data)
	{
		cueData = data;
		
		AssetData assetData = GameData.Instance().assetData;
		bool isAuto = assetData.IsCueAutoCharge(data);
		
		//durability
		int durability = assetData.GetDurability(data);
		durabilityProgress_UISprite.fillAmount = (float)durability /(float) data.m_Durability;
		durability_UILabel.text = data.Str_Durability;
		
		autoCharge_UISprite.spriteName = isAuto ? "Auto_L_up" : "Auto_L_down";
		rechargePrice_UILabel.text = data.Str_Charge;
		coinDown_UILabel.text = data.Str_CoinBack ;
		expUp_UILabel.text = data.Str_ExpAdd;
		
		force_UILabel.text = data.Str_Force;
		aim_UILabel.text = data.Str_Aim;
		spin_UILabel.text = data.Str_Spin;
		time_UILabel.text = data.Str_Time;
		
		
		// btn
		buyBtn.UpdateUI(data,this.gameObject.active);
		
		// charge btn params
		bool full = data.IsPermanent();
		bool own = assetData.IsOwnCue(data.m_Id);
		// Auto-recharge can be switched only for an owned cue that is not permanent. Manual charge
		// is disabled only for permanent cues.
		autoRecharge_UIBtn.isEnabled = !(full || !own);
		charge_UIBtn.isEnabled = !full;
	}
	
	
	public void OnAutoCharge()
	{
		AudioManager.PlaySound_Btn();
		AssetData assetData = GameData.Instance().assetData;
		bool isAuto = assetData.IsCueAutoCharge(cueData);
		// The request code toggles the setting: 2 is sent when auto-charge is on now, and 1 when
		// it is off. A manual recharge sends 0.
		if(isAuto)
		{
			DealMgr.Instance().CueChargeRequest(cueData.m_Id,2);
			
		}
		else
		{
			DealMgr.Instance().CueChargeRequest(cueData.m_Id,1);
		}
		Debug.Log(" OnAutoCharge is auto " + isAuto);
	}
	
	public void OnRecharge()
	{
		
		AudioManager.PlaySound_Btn();
		Debug.Log(" on Recharge is full " + cueData.IsFullDurability());
		
		AssetData assetData = GameData.Instance().assetData;
		
		bool isOwn = assetData.IsOwnCue(cueData.m_Id);
		
		// Recharging does nothing when durability is already full or the cue is not owned.
		if(cueData.IsFullDurability() || !isOwn)
		{
			return;
		}
		
		
		// A recharge costs m_Charge coins.
		int priceType = Var.ITEM_TYPE_COIN;
		int priceNum = cueData.m_Charge;
		
		// When the player cannot afford the coins, no request is sent. Instead the charge source
		// is marked as "other" and a show event is recorded with the analytics helper.
		if(!DealMgr.Instance().CheckCanBuy(priceType, priceNum))
		{
			Flurry.CUR_CHARGESOURCE = Flurry.CHARGESOURCE_OTHER;
			Flurry.Statis_ChargeSource(Flurry.SHOW);
		}
		else
		{
			DealMgr.Instance().CueChargeRequest(cueData.m_Id, 0);
		}
		
	}
	
	
	// touch to show back
	public void OnPress(bool state)
	{
		if(state)
		{
			OnTouchDown();
		}
		else
		{
			OnTouchUp();
		}
	}
	public void OnDrag(Vector2 delta)
	{
		touchDown = false;
	}
	public void OnTouchDown()
	{
		touchDown = true;
		lastTouchDownTime = Time.time;
		cueGroupCtr.ShowItemFront();
	}
	public void OnTouchUp()
	{
		if(touchDown 
			&& (Time.time - lastTouchDownTime) < 0.5f)
		{
			OnQuikTap();
		}
		touchDown = false;
	}
	public void OnQuikTap()
	{
		cueGroupCtr.ShowItemBack(id);
	}
	
	public void OnInfo_Property()
	{
		// The first argument picks the dialog content: 1 for the property info, 0 for the charge
		// info in OnInfo_Charge.
		UIMgr2D.Instance().dlgPanelCtr.ShowCueInfoDlg(1,cueData);
	}
	public void OnInfo_Charge()
	{
		UIMgr2D.Instance().dlgPanelCtr.ShowCueInfoDlg(0,cueData);
	}
	
}
