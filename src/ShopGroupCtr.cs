/*
 * Switches the shop between its cue, table and item tabs. Exactly one tab group is shown at a
 * time, and its tab button is highlighted. Outside refreshes, initialisation and invalidation are
 * passed on to the child group controllers.
 */
using UnityEngine;

public class ShopGroupCtr : MonoBehaviour {
	
	public CueGroupCtr cueGroupCtr;
	public TableGroupCtr tableGroupCtr;
	public ItemGroupCtr itemGroupCtr;
	
	public SimpleBtn cueBtn;
	public SimpleBtn tableBtn;
	public SimpleBtn itemBtn;
	public SimpleBtn scrollViewBtn;
	
	string lightOn = "Lightblue_BTN";
	string lightOff = "Lightgray_BTN";
	// Use this for initialization
	void Start () {
		// The tabs switch on touch down rather than on click.
		cueBtn.Callback_TouchDown = OnCue;
		tableBtn.Callback_TouchDown = OnTable;
		itemBtn.Callback_TouchDown = OnItem;
	}
	
	 public void Show()
	{
		gameObject.SetActiveRecursively(true);
		// Each time the shop opens it starts on the cue tab.
		OnCue();
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	
	// btn function
	public void OnCue()
	{
		cueGroupCtr.Show();
		tableGroupCtr.Hide();
		itemGroupCtr.Hide();
		LightBtn(0);
	}
	
	public void OnTable()
	{
		tableGroupCtr.Show();
		cueGroupCtr.Hide();
		itemGroupCtr.Hide();
		LightBtn(1);
	}
	public void OnItem()
	{
		itemGroupCtr.Show();
		cueGroupCtr.Hide();
		tableGroupCtr.Hide();
		LightBtn(2);
	}
	
	/// <summary>
	/// The id is the tab index, 0 cue, 1 table, 2 item. For example, LightBtn(1) lights the table
	/// button and greys out the other two.
	/// </summary>
	void LightBtn(int id)
	{
		cueBtn.bg_UISprite.spriteName = id == 0 ? lightOn : lightOff;
		tableBtn.bg_UISprite.spriteName = id == 1 ? lightOn : lightOff;
		itemBtn.bg_UISprite.spriteName = id == 2 ? lightOn : lightOff;
	}
	
	public void Init()
	{
		cueGroupCtr.Init(CueData.datas);
	}
	
	public void UpdateUI_Out()
	{
		// Each group decides for itself whether to redraw. The item and table groups do so only
		// while visible.
		itemGroupCtr.UpdateUI_Out();
		tableGroupCtr.UpdateUI_Out();
		cueGroupCtr.UpdateUI_Out();
	}
	
	public void ForceInvalid()
	{
		cueGroupCtr.ForceInvalide();
	}
}
