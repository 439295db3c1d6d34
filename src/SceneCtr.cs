using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the scene controllers. GameMgr calls Enter and Exit when it switches scenes and
/// forwards back, resume and disconnect to the current scene. Each scene keeps a stack of the
/// panels it has opened, so back closes the last one first.
/// </summary>
public class SceneCtr : MonoBehaviour {

	// While this panel is visible the scene ignores back.
	public BasePanel hidePanel;

	private List<BasePanel> m_PanelArray = new List<BasePanel>();

	public virtual void Enter()
	{
	}

	public virtual void Exit()
	{
	}

	public virtual void OnBack()
	{
	}

	public virtual void OnResume()
	{
	}

	public virtual void OnDisConnect()
	{
	}

	public void AddPanel(BasePanel panel)
	{
		m_PanelArray.Add(panel);
	}

	/// <summary>
	/// Pops the top panel; null when the stack is empty.
	/// </summary>
	public BasePanel RemovePanel()
	{
		BasePanel panel = CurPanel();
		if(panel != null)
		{
			m_PanelArray.RemoveAt(m_PanelArray.Count - 1);
		}
		return panel;
	}

	/// <summary>
	/// The top panel without popping it; null when the stack is empty.
	/// </summary>
	public BasePanel CurPanel()
	{
		if(m_PanelArray.Count == 0)
		{
			return null;
		}
		return m_PanelArray[m_PanelArray.Count - 1];
	}

	public void ClearPanels()
	{
		m_PanelArray.Clear();
	}

	/// <summary>
	/// Hides every panel on the stack at once, without hide animations, and empties it.
	/// </summary>
	public void ClearAndHideAllPanel()
	{
		for(int i = 0; i < m_PanelArray.Count; i++)
		{
			m_PanelArray[i].ForceHide();
		}
		m_PanelArray.Clear();
	}

	/// <summary>
	/// Another panel may open only when the top panel allows it, e.g. not while it is still
	/// sliding in.
	/// </summary>
	public bool CanNextPanelShow()
	{
		BasePanel panel = CurPanel();
		if(panel == null)
		{
			return true;
		}
		return panel.CanNextPanelShow();
	}
}
