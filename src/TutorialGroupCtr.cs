/*
 * Runs two tutorials. The mode tutorial lifts a mode card above a dimming background and points a
 * bouncing hand at it. The play tutorial walks through TutorialStep objects in the play scene.
 * EndTutorial marks the tutorial as finished in the settings and hides this group; it is reached
 * from EndModeTutorail and ExitTutorial.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialGroupCtr : MonoBehaviour {
	public TutorialStep[] steps;
	public TutorialStep curStep;
	public int curStepId;
	
	public bool tutorailing;
	
	public UISprite handle_UISprite;
	public GameObject bg_Obj;
	
	public Transform targetNode_NewParent;
	/// <summary>
	/// Where the target card was before it was lifted, so EndModeTutorail can put it back.
	/// </summary>
	public Transform targetNode_OldParent;
	public Transform target;
	
	public bool isTutorial3D = true;
	
	Tweener tweener;
	
	public void StartModeTutorail(Transform target)
	{
		
		tutorailing = true;
		this.target = target;
		
		// The card is lifted one second later, in ModeTutorialDelay.
		DOVirtual.DelayedCall(1, ModeTutorialDelay);
	}
	
	void MoveAnimation()
	{
		
		Vector3 pot = handle_UISprite.transform.localPosition;
		pot.y = -40;
		handle_UISprite.transform.localPosition = pot;
		
		if(tweener == null)
		{
			 // The hand bobs between a local y of -40 and -18 forever. The tween is created once,
			 // with auto-kill off, and reused with Restart.
			 tweener = handle_UISprite.transform.DOLocalMoveY(-18,0.8f,false)
			.SetLoops(-1)
			.SetAutoKill(false);
		}
		
		tweener.Restart(true);
	}
	
	void ModeTutorialDelay()
	{
		Util3D.SetItemVisible(bg_Obj,true);
		targetNode_OldParent = target.transform.parent;
		// Moves the card under the tutorial node so it draws above the background.
		target.transform.parent = targetNode_NewParent;
		
		
		target.transform.localPosition = new Vector3(-1000,0,0);
		target.gameObject.SetActiveRecursively(true);
		UIWidget[] widgets = target.gameObject.GetComponentsInChildren<UIWidget>();
		for(int i = 0; i < widgets.Length; ++i)
		{
			// Each widget is told its parent changed so it redraws under the new node.
			widgets[i].ParentHasChanged();
		}
		target.gameObject.GetComponent<UIWidget>().ParentHasChanged();
		target.gameObject.GetComponent<VsModeCardBtn>().Init();
		Util3D.SetItemVisible(handle_UISprite,true);
		
		// The hand is placed on the card and then offset by 80 right and 40 up in local space.
		handle_UISprite.transform.position = target.transform.position;
		Vector3 pot = handle_UISprite.transform.localPosition;
		pot.x += 80;
		pot.y += 40;
		handle_UISprite.transform.localPosition = pot;
		
		MoveAnimation();
	}
	
	public void EndModeTutorail()
	{
		
		tutorailing = false;
		
		// Puts the card back under its remembered parent, refreshes its widgets and reinitialises
		// it as a scroll item.
		target.transform.parent = targetNode_OldParent;
		target.gameObject.SetActiveRecursively(true);
		
		UIWidget[] widgets = target.gameObject.GetComponentsInChildren<UIWidget>();
		for(int i = 0; i < widgets.Length; ++i)
		{
			widgets[i].ParentHasChanged();
		}
		target.gameObject.GetComponent<UIWidget>().ParentHasChanged();
		
		target.gameObject.GetComponent<ScrollItem>().Init();
		
		Util3D.SetItemVisible(bg_Obj,false);
		
		EndTutorial();
	}
	
	public void StartPlayTutorail()
	{
		// The play tutorial has no lifted card, so the mode-tutorial references are cleared.
		targetNode_OldParent = null;
		target = null;
		tutorailing = true;
		isTutorial3D = true;
		
		
		Util3D.SetItemVisible(this,true,false);
		SetStep(0);
		Debug.Log(" ***********  start tutorail");
		GameMgr.Instance().M_PlaySceneCtr.OnSwitchView();
		GameMgr.Instance().M_PlaySceneCtr.poolCtr.OnTutorial_3DStart();
	}
	
	public void EndPlayTutorial()
	{
		curStep.Hide();
		GameMgr.Instance().M_PlaySceneCtr.OnTutorialPlayOver();
	}
	
	public void EndTutorial()
	{
		tutorailing = false;
		GameData.Instance().settingData.isTutorialOver = true;
		
		Util3D.SetItemVisible(this,false);
		
		if(tweener != null)
		{
			tweener.Pause();
		}
	}
	
	public void ExitTutorial()
	{
		EndTutorial();
		GameMgr.Instance().M_MenuSceneCtr.M_EnterShowBasePanel = true;
		GameMgr.Instance().M_PlaySceneCtr.OnBack2Menu();
	}
	
	public void SetStep(int stepId)
	{
		curStepId = stepId;
		// Unlike SetStep(TutorialStep), this overload does not hide the step that was shown
		// before.
		curStep = steps[stepId];
		curStep.Show();
	}
	
	public void SetStep(TutorialStep step)
	{
		
		// Hides the previous step before switching. Passing null only hides it and leaves
		// curStepId unchanged.
		if(curStep != null)
		{
			curStep.Hide();
		}
		
		
		curStep = step;
		
		if(curStep!= null)
		{
			curStepId = step.stepId;
		
			curStep.Show();
		}
	}
	
	public void OnNext()
	{
		curStep.OnNext();
	}
	
	public void OnBack()
	{
		curStep.OnBack();
		
	}
	
	public void OnUpdateUI()
	{
		if(curStep != null)
		{
			curStep.OnUpdateUI();
		}
		
	}
}
