/*
 * Dialog that builds a grid of eight avatar icon cells and animates its content in and out with
 * DOTween. Init must run first, because UpdateUI assumes m_Items is filled. Init instantiates each
 * cell from a prefab, gives it its index as id, parents and positions it, then deactivates it. The
 * show and hide sequences are built once, kept alive with SetAutoKill(false), and restarted on
 * later calls, so later durations are ignored.
 */
using UnityEngine;
using DG.Tweening;

public class AvatarIconItemDlgCtr : DoTweenAnimationPanel {



	
	/// <summary>
	/// Local position of the top-left cell; the other cells are offset from it by spanX and spanY.
	/// </summary>
	private Vector3 m_BaseStartPot=new Vector2(-224.0f,88.0f);
	
	public Transform itemsNodeTf;
	
	public GameObject content;
	private AvatarIconItem[] m_Items;
	
	public int spanX=150;
	public int spanY=152;


		
	public void Init()
	{
		int itemCount=8;
		m_Items=new AvatarIconItem[itemCount];

		GameObject prefab=ResourceMgr.Instance().M_ObjResourceMgr.m_AvatarIconItem_Prefab;
		for(int i=0;i<itemCount;i++)
		{
			
			GameObject itemObj= UnityEngine.Object.Instantiate(prefab) as GameObject;
			m_Items[i]=itemObj.GetComponent<AvatarIconItem>();
			m_Items[i].id=i;

			Util3D.SetParent(itemsNodeTf,itemObj.transform);
			
			LayoutItem(m_Items[i],i);
			
			itemObj.SetActiveRecursively(false);
			
		}
	}
	
	
	private  void LayoutItem(AvatarIconItem item,int locId)
	{
		
		Vector3 pot=m_BaseStartPot;
		// Cells form two rows of four. For example, locId 5 gives x = -224 + 1*150 = -74 and y =
		// 88 - 152 = -64.
		if(locId<4)
		{
			pot.x=m_BaseStartPot.x+locId*spanX;
		}else
		{
			pot.x=m_BaseStartPot.x+(locId-4)*spanX;
			pot.y=m_BaseStartPot.y-spanY;
		}
		
		item.transform.localPosition=pot;
		
	}
	

	
	public override bool IOnBackHide()
	{
		
		HideOut(0.5f);
		return true;
	}

	public void ShowIn(float duration)
	{
		content.transform.localScale=Vector3.one*0.5f;
		if(m_ShowInSequence==null)
		{
			m_ShowInSequence=DG.Tweening.DOTween.Sequence();
			
			m_ShowInSequence.Append( FadeIn(duration))
				.Join((content.transform.DOScale(1.1f,0.2f))).Append(content.transform.DOScale(1.0f,0.2f)).SetAutoKill(false)
					.OnComplete(ShowOver);
		}else
		{
			m_ShowInSequence.Restart(true);
		}
		
	
		Util3D.SetItemVisible(this,true);
		UpdateUI();
		m_IsVisible=true;
	}

	public  void HideOut(float duration)
	{
		if(m_HideOutSequence==null)
		{
			m_HideOutSequence=DG.Tweening.DOTween.Sequence();
		
			m_HideOutSequence.Append((content.transform.DOScale(1.1f,0.2f)))
				.Append(content.transform.DOScale(0.4f,0.5f))
					.Join(FadeOut(duration)).SetAutoKill(false)
						.OnComplete( HideOver);
		}else
		{
			m_HideOutSequence.Restart(true);
		}
	}

	public  override void HideOver()
	{
		Util3D.SetItemVisible(this,false);
		m_IsVisible=false;
		
		if(callBack_HideOver!=null)
		{
			callBack_HideOver();
			callBack_HideOver=null;
		}
	}
	
	
	public void OnClose()
	{
		OnBack();
		AudioManager.PlaySound_Btn();
	}
	
	public void OnBack()
	{
		GameMgr.Instance().M_CurSceneCtr.OnBack();
	}
	


	
	public  void UpdateUI()
	{
		for(int i=0;i<m_Items.Length;i++)
		{
			m_Items[i].UpdateUI();
		}
	}
	
	public  void UpdateUI_Out()
	{
		// m_IsVisible is set by ShowIn and cleared by HideOver, so refreshes from outside are
		// skipped while the dialog is hidden.
		if(m_IsVisible)
		{
			UpdateUI();
		}
	}
}
