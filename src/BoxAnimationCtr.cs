using UnityEngine;
using DG.Tweening;

/// <summary>
/// Opens a cue box on the play scene: shows the box of the given id, plays its animation and,
/// after duration, hides it and calls callBack_AnimationOver once.
/// </summary>
public class BoxAnimationCtr : MonoBehaviour {

	public delegate void Callback();
	public Callback callBack_AnimationOver;

	// one per box id
	public GameObject[] boxes;
	public float duration = 3f;

	private int boxId;

	public void PlayBoxAnimation(int id)
	{
		boxId = id;
		Util3D.SetItemVisible(boxes[id],true);

		Animation animation = boxes[id].GetComponent<Animation>();
		if(animation != null)
		{
			animation.Play();
		}

		DOVirtual.DelayedCall(duration, OnAnimationOver);
	}

	void OnAnimationOver()
	{
		Util3D.SetItemVisible(boxes[boxId],false);

		if(callBack_AnimationOver != null)
		{
			callBack_AnimationOver();
			callBack_AnimationOver = null;
		}
	}
}
