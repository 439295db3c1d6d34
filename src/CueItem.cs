/*
 * Fills the front face of one cue card in the shop from a CueData, and turns taps on the card into
 * flip requests to the shared CueGroupCtr. UpdateUI first records whether the player owns the cue,
 * then fills the stat bars, the name, level and icon, the buy button and the fragment slots, which
 * read that ownership flag. SetCueGroupCtr must be called before any touch arrives, because the
 * touch handlers call the controller directly.
 */
using UnityEngine;

public class CueItem : MonoBehaviour {
	public int id;
	public UISprite lv_UISprite;
	public UILabel name_UILabel;
	public UISprite cueIcon_UISprite;
	public UISprite coinDown_UISprite;
	public UISprite expUp_UISprite;
	public UISprite durabilityProgress_UISprite;
	public UISprite autoChargeName_UISprite;
	public UISprite force_UISprite;
	public UISprite aim_UISprite;
	public UISprite spin_UISprite;
	public UISprite time_UISprite;
	public CueBuyBtn buyBtn;
	public UISprite[] fragments;
	public UISprite unlock_UISprite;
	public UILabel unlock_UILabel;
	/// <summary>
	/// Declared but not read by the code below.
	/// </summary>
	Vector3 hidePos = new Vector3(10000,10000,10000);
	CueGroupCtr cueGroupCtr;
	/// <summary>
	/// Set at the start of UpdateUI and read by the lock check and the fragment slots, so those
	/// steps must run after it.
	/// </summary>
	bool isOwn;
	bool touchDown;
	float lastTouchDownTime;
	public void SetCueGroupCtr(CueGroupCtr cueGroupCtr)
	{
		this.cueGroupCtr = cueGroupCtr;
	}
	public void UpdateUI(CueData data)
	{
		isOwn = GameData.Instance().assetData.IsOwnCue(data);
		UpdateUI_Property(data);
		UpdateUI_Cue(data);
		UpdateUI_Btn(data);
		UpdateUI_Fragment(data);
	}
	void UpdateUI_Property(CueData data)
	{
		// Stats are stored on a 0 to 10 scale, so multiplying by 0.1 gives the bar fill; for
		// example m_Force 7 fills the bar to 0.7.
		float forceF = (float)data.m_Force * 0.1f;
		float aimF = (float)data.m_Aim * 0.1f;
		float spinF = (float)data.m_Spin *0.1f;
		float timeF = (float)data.m_Time * 0.1f;
		force_UISprite.fillAmount = forceF;
		aim_UISprite.fillAmount = aimF;
		spin_UISprite.fillAmount = spinF;
		time_UISprite.fillAmount = timeF;
	}
	void UpdateUI_Cue(CueData data)
	{
		int level = data.m_Level;
		name_UILabel.text = data.m_name;
		// The level is used directly as an index into the sprite name table, so it must lie within
		// that table.
		lv_UISprite.spriteName = SpriteName.CUE_LV_SPRITE_NAMES[level];
		
		AssetData assetDate = GameData.Instance().assetData;

		//durability
		int durability = assetDate.GetDurability(data);
		// auto
		bool isAuto = assetDate.IsCueAutoCharge(data);
		
		// Shows the fraction of durability left; for example 30 left of a maximum m_Durability of
		// 120 fills 0.25 of the bar.
		durabilityProgress_UISprite.fillAmount = (float)durability /(float) data.m_Durability;
		 autoChargeName_UISprite.spriteName = isAuto?"Auto_up": "Auto_down";
		 SpriteName.SetSprite(cueIcon_UISprite,data.Str_SpriteName);
		 Util3D.SetItemVisible(coinDown_UISprite,data.m_CoinBack > 0);
		 Util3D.SetItemVisible(expUp_UISprite,data.m_ExpAdd > 0);
		
		
		// unlock
		bool isAllow = GameData.Instance().playerData.lv >= data.m_UnlockLv;
		// The lock overlay appears only when the player's level is below m_UnlockLv and the cue is
		// not owned, so an owned cue never looks locked.
		bool isLock = !isAllow && !isOwn;
		if(isLock)
		{
			Util3D.SetItemVisible(unlock_UISprite,true);
			unlock_UILabel.text = data.Str_UnlockLv;
		}
		else
		{
			Util3D.SetItemVisible(unlock_UISprite,false);
		}
	}
	void UpdateUI_Btn(CueData data)
	{
		buyBtn.UpdateUI(data,this.gameObject.active);
	}
	void UpdateUI_Fragment(CueData data)
	{
		bool isBox = data.m_Type == CueData.TYPE_BOX;
		
		// Owned cues and cues that are not box cues show no fragment slots at all.
		if(isOwn || !isBox)
		{
			for(int i = 0; i < fragments.Length; ++i)
			{
				Util3D.SetItemVisible(fragments[i],false);
			}
			return;
		}
		
		if(isBox)
		{
			int fragId = FragmentData.GetFragmentIdByCueId(data.m_Id);
			
			int ownNum = GameData.Instance().assetData.GetFragmentNum(fragId);
			
			// Each owned fragment hides one slot from the left. With 4 slots and 1 fragment owned,
			// slot 0 is hidden and slots 1 to 3 show their fragment sprites.
			int killNumOffset = ownNum;
			
			for(int i = 0;i < fragments.Length; ++i)
			{
				
				if(i < killNumOffset)
				{
					Util3D.SetItemVisible(fragments[i],false);
				}
				else
				{
					Util3D.SetItemVisible(fragments[i],true);
					// The sprite list is indexed by slot, so it needs at least one entry for every
					// slot that is shown.
					fragments[i].spriteName = data.Str_Fragment_SpriteName[i];
				}
			}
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
		// Any drag cancels the pending tap, so scrolling the list never flips a card.
		touchDown = false;
	}
	public void OnTouchDown()
	{
		touchDown = true;
		lastTouchDownTime = Time.time;
		// Every press first asks the controller to show the front of the cards, before any tap is
		// detected.
		cueGroupCtr.ShowItemFront();
	}
	public void OnTouchUp()
	{
		// A release counts as a quick tap only if no drag came in between and it follows the press
		// within 0.5 seconds of game time.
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
	
	
}
