/*
 * Animated content of the operation response dialog. ShowIn scales from 0.2 to 1 while fading in,
 * and HideOut does the reverse. Each sequence is built on first use with auto-kill off and
 * replayed with Restart after that. The duration passed on the first call therefore fixes the
 * timing for all later calls.
 */
using UnityEngine;

/*
 *	操作响应界面的content
 */
using DG.Tweening;
using UnityEngine.SocialPlatforms;

public class OperaitonDlgContentCtr : DoTweenAnimationPanel
{
	public void ShowIn(float duration)
	{
		if (m_ShowInSequence == null)
		{
			m_ShowInSequence = DOTween.Sequence();
			m_ShowInSequence.Append(ScaleIn(duration, new Vector3(0.2f, 0.2f, 0.2f), Vector3.one)).Join(FadeIn(duration))
				.SetAutoKill(false).OnComplete(ShowOver);
		}
		else
		{
			m_ShowInSequence.Restart(true);
		}

		// Made visible right away so the restarted scale-in is seen from its first frame.
		Util3D.SetItemVisible(this, true);
	}
	
	public void HideOut(float duration)
	{
		if (m_HideOutSequence == null)
		{
			m_HideOutSequence = DOTween.Sequence();
			m_HideOutSequence.Append(ScaleOut(duration, Vector3.one, new Vector3(0.2f, 0.2f, 0.2f))).Join(FadeOut(duration))
				.SetAutoKill(false).OnComplete(HideOver);
		}
		else
		{
			m_HideOutSequence.Restart(true);
		}
	}
}
