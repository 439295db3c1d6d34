using UnityEngine;

/// <summary>
/// One step of the play tutorial, shown by TutorialGroupCtr: its prompt hides when a shot is
/// taken, a potted ball moves on to the next step (after the last one the tutorial ends) and a
/// miss shows this step again.
/// </summary>
public class TutorialStep : MonoBehaviour {

	public int stepId;

	TutorialGroupCtr GroupCtr
	{
		get { return UIMgr2D.Instance().infPanelCtr.tutorialGroupCtr; }
	}

	public virtual void Show()
	{
		Util3D.SetItemVisible(this,true);
	}

	public virtual void Hide()
	{
		Util3D.SetItemVisible(this,false);
	}

	public virtual void OnNext()
	{
		TutorialStep[] steps = GroupCtr.steps;
		if(stepId + 1 < steps.Length)
		{
			GroupCtr.SetStep(steps[stepId + 1]);
		}
		else
		{
			GroupCtr.EndPlayTutorial();
		}
	}

	public virtual void OnBack()
	{
		GroupCtr.SetStep(this);
	}

	// after a shot
	public virtual void OnUpdateUI()
	{
		Hide();
	}
}
