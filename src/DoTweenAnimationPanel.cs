/*
 * Adds DOTween helpers to AnimationPanel. Each helper snaps the object to its start state and
 * returns a tween toward the end state, for subclasses to place in m_ShowInSequence or
 * m_HideOutSequence. In-helpers call _In first and out-helpers call _Out, giving subclasses a
 * hook. The fade helpers need a UIWidget on the same object.
 */
using UnityEngine;
using DG.Tweening;

public class DoTweenAnimationPanel : AnimationPanel {

	public float startAlpha=0;
	public Vector3 startPot=new Vector3(0,200f,0);
	public Vector3 endPot=new Vector3(0,280,0);
	public float endAlpha=1f;

	public delegate void Callback();
	public Callback callBack_HideOver;


	
	protected Sequence m_ShowInSequence;
	protected Sequence m_HideOutSequence;

	public Sequence M_ShowInSequence {
		get {
			return m_ShowInSequence;
		}
		set {
			m_ShowInSequence = value;
		}
	}

	public Sequence M_HideOutSequence {
		get {
			return m_HideOutSequence;
		}
		set {
			m_HideOutSequence = value;
		}
	}

	public virtual void _In()
	{
	}

	public virtual void _Out()
	{
	}
	public virtual Tween MoveIn(float duration)
	{
		_In();
		transform.localPosition=endPot;
		// MoveIn goes from endPot to startPot, and MoveOut goes the other way. With the defaults,
		// moving in goes from y 280 to y 200.
		return transform.DOLocalMove(startPot,duration);
	}

	public virtual Tween MoveOut(float duration)
	{
		_Out();
		transform.localPosition=startPot;
		return transform.DOLocalMove(endPot,duration);
	}

	public virtual Tween FadeIn(float duration)
	{
		_In();
		UIWidget widget=GetComponent<UIWidget>();
		widget.alpha=startAlpha;
		return DOTween.To( ()=>widget.alpha, x=>widget.alpha=x, endAlpha,duration);

	}

	public virtual Tween FadeOut(float duration)
	{
		_Out();
		UIWidget widget=GetComponent<UIWidget>();
		widget.alpha=endAlpha;
		return DG.Tweening.DOTween.To( ()=>widget.alpha, x=>widget.alpha=x, startAlpha,duration);
	}

	//duration 时间 setAlpha
	public virtual Tween FadeOut(float duration,bool setAlpha)
	{
		_Out();
		UIWidget widget=GetComponent<UIWidget>();
		// With setAlpha false the fade starts from the widget's current alpha, so an interrupted
		// fade-in can fade out without a jump.
		if(setAlpha)
		{
			widget.alpha=endAlpha;
		}
		return DG.Tweening.DOTween.To( ()=>widget.alpha, x=>widget.alpha=x, startAlpha,duration);
	}

	public virtual Tween ScaleIn(float duration,Vector3 start,Vector3 end)
	{
		_In();
		transform.localScale=start;
		// Only end.x is used, so the scale is uniform on all axes.
		return transform.DOScale(end.x,duration);
	}


	
	public virtual Tween ScaleOut(float duration,Vector3 start,Vector3 end)
	{
		_Out();
		transform.localScale=start;
		return transform.DOScale(end.x,duration);
	}

	


}
