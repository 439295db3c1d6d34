// Replaces NGUI's UIPlayTween: plays, forward or back, the component tweens of one tweenGroup on
// its target object (its own object when none is set), and on the target's children with
// includeChildren. A target that is not active is not played.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy) return;
        foreach (UITweener tw in go.GetComponentsInChildren<UITweener>(true))
        {
            if (tw.tweenGroup != tweenGroup) continue;
            if (!includeChildren && tw.gameObject != go) continue;
            tw.Play(forward);
        }
    }
}
