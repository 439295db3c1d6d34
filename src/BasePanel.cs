/*
 * Base for UI panels. It holds the showing, visible and repeat-show flags and the show/hide
 * completion delegates, with virtual hooks for subclasses to override. By default IShow and IHide
 * do nothing and return true, and the back-navigation hooks call them with animation on.
 */
using UnityEngine;
using DG.Tweening;

public class BasePanel : MonoBehaviour ,IPanel{

	public delegate void BasePanelDelegate();
	public BasePanelDelegate Delegate_OnShowOver;
	public BasePanelDelegate Delegate_OnHideOver;


	protected bool m_Showing;
	protected bool m_IsVisible;
	protected bool m_CanShowingRepeated;//能否重复显示


	public virtual bool IOnBackHide()
	{
		IHide(true);
		return true;
	}

	public virtual void  IOnBackShow()
	{
		IShow(true);
	}
	
	public virtual bool IShow(bool animation)
	{
		return true;
	}
	
	public virtual bool IHide(bool animation)
	{
		return true;
	}


	public virtual bool IOnBackHide(BasePanel backPanel)
	{
		return true;
	}
	
	public virtual bool IOnBackShow(BasePanel forwardPanel)
	{
		return true;
	}



	public virtual bool CanNextPanelShow()
	{
		return true;
	}

	/// <summary>
	/// Returns false unless a subclass overrides it.
	/// </summary>
	public virtual bool CanHide()
	{
		return false;
	}

	public virtual void ForceHide()
	{
		// Deactivates the object at once without calling HideOver, so Delegate_OnHideOver is not
		// fired.
		gameObject.SetActiveRecursively(false);
		m_Showing=false;
		m_IsVisible=false;
	}

	public  bool M_Showing {
		get {
			return m_Showing;
		}
		set {
			m_Showing = value;
		}
	}

	public bool M_IsVisible {
		get {
			return m_IsVisible;
		}
		set {
			m_IsVisible = value;
		}
	}

	public bool M_CanShowingRepeated {
		get {
			return m_CanShowingRepeated;
		}
		set {
			m_CanShowingRepeated = value;
		}
	}

	public virtual void ShowOver()
	{
	
	}

	public virtual void HideOver()
	{
	}

	private void SetParent(Transform parent)
	{
		transform.parent=parent;
		transform.localPosition=Vector3.zero;
		transform.localScale=Vector3.one;
		transform.localRotation=Quaternion.identity;

		ScreenAdaptor adapter=GetComponent<ScreenAdaptor>();
		if( adapter!=null)
		{
			adapter.Adjust();
		}
	}
}
