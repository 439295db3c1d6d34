/*
 * Shop tab for cue boxes. Show refreshes every box item and the description text, and Hide clears
 * the visibility flag.
 */
using UnityEngine;

public class ItemGroupCtr : MonoBehaviour {
	
	public CueBoxItem[] items;
	public UILabel dsp_UILabel;
	
	/// <summary>
	/// Set by Show and Hide, so an outside refresh redraws the items only while this tab is open.
	/// </summary>
	bool isVisible;
	
	public void UpdateUI () {
	
		
		for(int i = 0; i < items.Length; ++i)
		{
			items[i].UpdateUI();
		}
		
		dsp_UILabel.text = "Guarantees a [ffcc33]CUE PIECE[-]  in every CUE BOX ! Unlock all 4 pieces to collect a cue ";
	}
	
	public void UpdateUI_Out()
	{
		if(isVisible)
		{
			UpdateUI();
		}
	}
	
	public void Hide () {
		
		Util3D.SetItemVisible(this,false);
		isVisible = false;
	}
	
	public void Show()
	{
		Util3D.SetItemVisible(this);
		UpdateUI();
		
		isVisible = true;
		
		
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
