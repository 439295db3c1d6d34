/*
 * Drives the flip of a cue card as a rotate value tweened with DOTween: 0 to 180 shows the back,
 * and 180 to 360 shows the front again. While a flip runs, further flip calls are ignored. The
 * card that is showing its back is registered on the CueGroupCtr until it turns back or is reset.
 */
using UnityEngine;
using DG.Tweening;

public class VCueItem : VItem {
	public float rotate;
	bool rotating;
	public bool showBacking;
	
	Tweener tweener;
	CueGroupCtr cueGroupCtr;
	
	public void SetCueGroupCtr(CueGroupCtr cueGroupCtr)
	{
		this.cueGroupCtr = cueGroupCtr;
	}
	
	
	public bool Rotating_ShowBack(float duration)
	{
		
		// Returns false when a flip is already running, so the caller knows the back was not
		// shown.
		if(rotating) return false;
		showBacking = true;
		rotating = true;
		rotate = 0;
		tweener = DOTween.To(()=>rotate,x=>rotate = x,180,duration)
			.OnComplete(Complete_ShowBack);
		// Registered as soon as the flip starts; cleared when the front flip completes or in
		// _Reset.
		cueGroupCtr.lastRotatingVCueItem = this;
		return true;
	}
	
	public void Rotating_ShowFront(float duration)
	{
		if(rotating) return;
		rotating = true;
		// Always starts from 180, so it assumes the back is showing.
		rotate = 180;
		tweener = DOTween.To(()=>rotate,x=>rotate = x,360,duration)
			.OnComplete(Complete_ShowFront);
	}
	
	void Complete_ShowBack()
	{
		rotating	 = false;
		tweener = null;
	}
	
	void Complete_ShowFront()
	{
		rotating	 = false;
		tweener = null;
		cueGroupCtr.lastRotatingVCueItem = null;
		showBacking = false;
	}
	
	public void _Reset()
	{
		
		// Clears the group's reference, stops any running tween and returns the card to its
		// unflipped front state.
		if(cueGroupCtr != null)
		{
			cueGroupCtr.lastRotatingVCueItem = null;
		}
		rotating = false;
		showBacking = false;
		rotate = 0;
		if(tweener != null){
			tweener.Kill();
			tweener = null;
		}
	}
}
