using UnityEngine;

/// <summary>
/// One step of the play tutorial, shown by TutorialGroupCtr with the power bar: its prompt hides
/// when a shot is taken, a potted ball moves on to the next step (the first pot ends the 3D part
/// and sets the table again for the 2D part; after the last step the tutorial ends) and a miss
/// shows this step again.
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
		UIMgr2D.Instance().playPanelCtr.forceCtr.ShowForTutorial();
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
			if(GroupCtr.isTutorial3D)
			{
				GroupCtr.isTutorial3D = false;
				GameMgr.Instance().M_PlaySceneCtr.poolCtr.OnTutorial_2DStart();
			}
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
