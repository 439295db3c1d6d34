/*
 * Shows a cue's fragment sprites and animates one of them away. Awake records each sprite's
 * starting local position. UpdateUI uses those positions to reset position, rotation and scale
 * every time it runs. UpdateUI hides as many leading sprites as the stored fragment count, or
 * hides all of them when the cue is owned. PlayAnimation re-shows one of those hidden sprites and
 * tweens it, then OnAnimaitonOver hides it again and fires a one-shot callback.
 */
using UnityEngine;
using DG.Tweening;

public class FragmentsCtr : MonoBehaviour
{
	//动画结束之后的回调
	public Callback callBack_AnimationOver;
	//所有表示fragment的UISprite
	public UISprite[] fragments;
	public Vector3[] moveEndAnimation;
	
	//表示所有fragment的初始位置
	private Vector3[] initPos;
	//当前cue所缺少的fragment数量
	private int fragmentNum;
	//每次播放动画所对应的fragment的索引
	private int animationId;
	
	public float animationDuration = 1.5f;
	
	private void Awake()
	{
		// initPos is indexed in step with fragments, so a reset returns each sprite to the spot it
		// had in the scene.
		initPos = new Vector3[fragments.Length];
		for (int i = 0; i < fragments.Length; i++)
		{
			initPos[i] = fragments[i].transform.localPosition;
		}
	}
	
	//当前fragment动画需要的fragment数量
	public void UpdateUI(CueData data,bool owned)
	{
		//fragment的数量
		int fid = FragmentData.GetFragmentIdByCueId(data.m_Id);
		fragmentNum = GameData.Instance().assetData.GetFragmentNum(fid);
		int tmp = fragmentNum;
		
		Debug.Log(" fragmentId="+fid + " fragmentNum=" + fragmentNum);
		for (int i = 0; i < fragments.Length; i++)
		{
			if(owned)
			{
				Util3D.SetItemVisible(fragments[i], false);
			}
			else if (i < tmp)
			{
				Util3D.SetItemVisible(fragments[i], false);
			}
			else
			{
				Util3D.SetItemVisible(fragments[i], true);
			}
			
			// Str_Fragment_SpriteName is indexed with the same i, so it needs at least as many
			// entries as there are fragment sprites.
			fragments[i].spriteName = data.Str_Fragment_SpriteName[i];
			
			fragments[i].transform.localPosition = initPos[i];
			fragments[i].transform.rotation = Quaternion.identity;
			fragments[i].transform.localScale = Vector3.one;
		}
	}
	
	//播放动画
	public void PlayAnimation(CueData data)
	{
		UpdateUI(data,false);
		
		// Picks the last hidden sprite, clamped to 0..3. A count of 2 gives index 1, a count of 0
		// gives 0, and a count of 6 gives 3.
		animationId = Mathf.Clamp(fragmentNum - 1, 0, 3);
		Util3D.SetItemVisible(fragments[animationId], true);
		
		Sequence mSsequence=DOTween.Sequence();
		Tween moveTween = fragments[animationId].transform
			.DOLocalMove(moveEndAnimation[animationId], animationDuration, false);
		Tween rotateTween = fragments[animationId].transform.DORotate(new Vector3(0, 0, 90), animationDuration, RotateMode.Fast);
		Tween scaleTween = fragments[animationId].transform.DOScale(0.2f, animationDuration);
		// Move, 90-degree rotation and shrink to 0.2 run together over animationDuration, after a
		// 1-second delay. A new sequence is created on each call.
		mSsequence.Append(moveTween).Join(rotateTween).Join(scaleTween).SetDelay(1).SetAutoKill(false).OnComplete(OnAnimaitonOver);
		
		SoundManager.Instance().PlaySound2D(11, 1f);
	}
	
	//动画执行结束后，调用回调函数
	public void OnAnimaitonOver()
	{
		if (callBack_AnimationOver != null)
		{
			callBack_AnimationOver();
			callBack_AnimationOver = null;
		}
		
		// Hides the animated sprite after the callback, leaving it at its end position until the
		// next UpdateUI resets it.
		Util3D.SetItemVisible(fragments[animationId], false);
	}
	
	public delegate void Callback();
}
