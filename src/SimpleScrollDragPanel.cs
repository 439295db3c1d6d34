using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Horizontal carousel: the ScrollItems under containerTf stand itemSpace apart in id order,
/// dragging moves the container, and on release it springs to the item nearest the centre. Item
/// i is centred when the container sits at x = -i * itemSpace.
/// </summary>
public class SimpleScrollDragPanel : DragPanel {

	public Transform containerTf;
	public float itemSpace = 400f;

	// spring strength of the snap after a drag
	private const float SNAP_SPEED = 12f;

	private ScrollItem[] m_Items = new ScrollItem[0];
	private int m_CurSelectedId;

	private bool m_Locating;
	private float m_LocSpeed;
	private Vector3 m_LocPot;

	public int M_CurSelectedId {
		get {
			return m_CurSelectedId;
		}
	}

	/// <summary>
	/// Collects the items, hidden ones too, and lines them up along x.
	/// </summary>
	public void Init()
	{
		List<ScrollItem> items = new List<ScrollItem>(containerTf.GetComponentsInChildren<ScrollItem>(true));
		items.Sort((a, b) => a.id.CompareTo(b.id));
		m_Items = items.ToArray();

		for(int i = 0; i < m_Items.Length; i++)
		{
			Vector3 pot = m_Items[i].transform.localPosition;
			pot.x = i * itemSpace;
			m_Items[i].transform.localPosition = pot;
		}
	}

	/// <summary>
	/// Jumps to at most near items away from id, on the side the container is on, so a following
	/// animated Loc only runs that last stretch.
	/// </summary>
	public void Set2LocNear(int id, int near)
	{
		float target = -id * itemSpace;
		float max = near * itemSpace;
		Vector3 pot = containerTf.localPosition;
		if(pot.x - target > max)
		{
			pot.x = target + max;
		}
		else if(target - pot.x > max)
		{
			pot.x = target - max;
		}
		containerTf.localPosition = pot;
	}

	/// <summary>
	/// Selects item id and centres it, at once or springing there with the given strength;
	/// OnFinishedLoc follows when it is in place.
	/// </summary>
	public void Loc(int id, bool animation, float speed)
	{
		m_CurSelectedId = id;
		m_LocPot = containerTf.localPosition;
		m_LocPot.x = -id * itemSpace;

		if(animation)
		{
			m_LocSpeed = speed;
			m_Locating = true;
		}
		else
		{
			m_Locating = false;
			containerTf.localPosition = m_LocPot;
			OnFinishedLoc();
		}
	}

	public void ResetItems()
	{
		for(int i = 0; i < m_Items.Length; i++)
		{
			m_Items[i]._Reset();
		}
	}

	/// <summary>
	/// The scroll position: the container point now at the centre.
	/// </summary>
	public Vector3 GetOffset()
	{
		return -containerTf.localPosition;
	}

	public ScrollItem GetScrollItem(int id)
	{
		return m_Items[id];
	}

	public int GoodId(int id)
	{
		return Mathf.Clamp(id, 0, m_Items.Length - 1);
	}

	public virtual void OnFinishedLoc()
	{
	}

	public override void _TouchDown()
	{
		m_Locating = false;
	}

	public override void _Drag(Vector2 delta)
	{
		m_Locating = false;
		Vector3 pot = containerTf.localPosition;
		pot.x += delta.x;
		containerTf.localPosition = pot;
	}

	public override void _TouchUp()
	{
		int id = GoodId((int)Mathf.Round(GetOffset().x / itemSpace));
		Loc(id, true, SNAP_SPEED);
	}

	// LateUpdate, so DragPanel's own Update still runs.
	void LateUpdate()
	{
		if(!m_Locating)
		{
			return;
		}

		Vector3 pot = Vector3.Lerp(containerTf.localPosition, m_LocPot, Mathf.Clamp01(m_LocSpeed * Time.deltaTime));
		if((pot - m_LocPot).sqrMagnitude < 0.01f)
		{
			m_Locating = false;
			containerTf.localPosition = m_LocPot;
			OnFinishedLoc();
			return;
		}
		containerTf.localPosition = pot;
	}
}
