/*
 * Horizontal paging list of tables that steps one page at a time based on how far a touch travels.
 */
using UnityEngine;

public class TableScrollCtr : SimpleScrollDragPanel {
	
	
	public TableGroupCtr tableGroupCtr;
	
	Vector3 touchDownPos;
	Vector3 touchUpPos;
	
	public int selectId;
	public float span = 200;

	public override void _TouchDown ()
	{
		base._TouchDown ();
		touchDownPos = UICamera.currentTouch.pos;
		selectId = M_CurSelectedId;
	}
	
	public override void _TouchUp ()
	{
		touchUpPos = UICamera.currentTouch.pos;
		
		// This local value shadows the span field. It is the leftward travel, where a positive
		// number means the finger moved left.
		float span = touchDownPos.x-touchUpPos.x;
		
		// A swipe longer than span moves one page. With span 200, moving from x 600 to x 350 gives
		// 250 and goes to the next id; a swipe of 150 either way stays on the current page. The
		// new id passes through GoodId.
		if(span > this.span)
		{
			selectId = GoodId(++selectId);
		}
		else if (span < -this.span)
		{
			selectId = GoodId(--selectId);
		}
		
		
		Loc(selectId,true,12);
		tableGroupCtr.UpdateUI_Page();
		
	}
	
	public override void OnFinishedLoc ()
	{
		base.OnFinishedLoc ();
	}
}
