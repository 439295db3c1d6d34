/*
 * Plays a scripted camera clip when the scene is entered, then returns control to the menu. Enter
 * switches to the animation camera, turns off the 2D and 3D cameras and four UI panels, and starts
 * the clip. Update counts elapsed time, and after five seconds EndPlayAnimation stops the clip,
 * turns the panels back on and enters the menu scene. poolCtr is notified both when the clip
 * starts and when it ends.
 */
using UnityEngine;

public class AnimationSceneCtr : SceneCtr {

	public Camera animationCam;
	
	public Camera camera2D;
	
	public Camera camera3D ;

	public PoolCtr poolCtr;
	
	private Animation camAnimation;
	
	public CameraWatchCtr cameraWatchCtr;
	
	private float t ;
	
	private bool playAnimation;

	void Awake() {

	}

	

	void Update() {
		UpdatePlayAnimation();
	}

	public override void Enter() {
		StartPlayAnimation();
		GameState.Instance().M_SceneState = SceneState.ANIMATION;
	}

	public override void Exit() {

	}

	private void StartPlayAnimation() {
		Util3D.SetItemVisible(animationCam.gameObject,true);
		UnityEngine.Debug.Log(" *** start Play animtion ***");
		camAnimation = animationCam.GetComponent<Animation>();

		animationCam.enabled = true;
		camera2D.enabled = false;
		camera3D.enabled = false;
		UIMgr2D.Instance().menuPanel.enabled = false;
		UIMgr2D.Instance().playPanel.enabled = false;
		UIMgr2D.Instance().fineAdjustClipPanel.enabled = false;
		UIMgr2D.Instance().forceClipPanel.enabled = false;
		poolCtr.StartPlayAnimation();
		// Rewinding to zero makes a second Enter replay the clip from the start instead of
		// resuming where it was stopped.
		camAnimation["cam_01"].time = 0;
		camAnimation.Play("cam_01");

		t = 0;
		playAnimation = true;
	}

	private void UpdatePlayAnimation() {
		if(playAnimation) {
			t += Time.deltaTime;
			// The five-second cutoff ends the sequence whatever the clip's length.
			// EndPlayAnimation clears playAnimation, so the cutoff fires once per Enter.
			if(t > 5) {
				EndPlayAnimation();
			}
		}
	}

	private void EndPlayAnimation() {
		camAnimation.Stop();
		UIMgr2D.Instance().menuPanel.enabled = true;
		UIMgr2D.Instance().playPanel.enabled = true;
		UIMgr2D.Instance().fineAdjustClipPanel.enabled = true;
		UIMgr2D.Instance().forceClipPanel.enabled = true;
		playAnimation = false;
		poolCtr.EndPlayAnimation();
		// The flag is set before EnterScene_Menu so the menu scene reads it when it is entered.
		GameMgr.Instance().M_MenuSceneCtr.M_EnterShowBasePanel = true;
		GameMgr.Instance().EnterScene_Menu();

	}
	
	/// <summary>
	/// EndPlayAnimation leaves animationCam enabled and does not turn the 2D and 3D cameras back
	/// on. This separate call turns the animation camera off.
	/// </summary>
	public void HideAnimationCam() {
		animationCam.enabled = false;
	}

}
