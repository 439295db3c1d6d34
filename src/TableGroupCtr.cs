/*
 * Table tab of the shop. It fills one TableItem per array index, then scrolls the paging list to
 * the selected table and updates the page dots. Show redraws and sets isVisible, and UpdateUI_Out
 * redraws only while the tab is visible.
 */
using UnityEngine;

public class TableGroupCtr : MonoBehaviour {
	
	public TableItem[] items;
	public UISprite[] page_UISprite;
	public TableScrollCtr tableScrollCtr;
	
	bool isVisible;
	public void UpdateUI()
	{
		for(int i = 0; i < items.Length; ++i)
		{
			// The array index is used as the table id, so items must be ordered by table id.
			items[i].UpdateUI(TableData.GetTableDataById(i));
		}
		UpdateUI_ScrollItem();
	}
	
	public void UpdateUI_ScrollItem()
	{
		tableScrollCtr.Init();
		// Keeps the selection from before the redraw, so refreshing does not move the list back to
		// the first page.
		int lastId = tableScrollCtr.selectId;
		tableScrollCtr.Set2LocNear(lastId, 1);
		tableScrollCtr.Loc(lastId,true,12);
		UpdateUI_Page();
	}
	public void UpdateUI_Page()
	{
		int selectId = tableScrollCtr.selectId;
		Debug.Log("select id=" + selectId);
		for(int i = 0; i < page_UISprite.Length; ++i)
		{
			// Marks the selected page dot as pressed and all the others as raised.
			page_UISprite[i].spriteName = (i == selectId ? "Page_down":"Page_up");
		}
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
