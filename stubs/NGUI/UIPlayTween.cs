// Replaces NGUI's UIPlayTween: plays, forward or back, the component tweens of one tweenGroup on
// its own object. An object that is not active is not played.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public int tweenGroup;

    public void Play(bool forward)
    {
        if (!gameObject.activeInHierarchy) return;
        foreach (UITweener tw in GetComponentsInChildren<UITweener>(true))
        {
            if (tw.tweenGroup != tweenGroup || tw.gameObject != gameObject) continue;
            tw.Play(forward);
        }
    }
}
