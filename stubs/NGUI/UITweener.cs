// Replaces NGUI's UITweener: the base of the component tweens. While enabled it runs its value
// from `from` (factor 0) to `to` (factor 1) over `duration` seconds of unscaled time, forward or
// back, and switches itself off at the end. UIPlayTween plays the tweens of one tweenGroup.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public int tweenGroup;

    float mFactor;
    bool mForward = true;

    void Update()
    {
        float step = duration > 0f ? RealTime.deltaTime / duration : 1f;
        mFactor += mForward ? step : -step;
        if (mFactor >= 1f || mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor);
            enabled = false;
        }
        else
        {
            OnUpdate(mFactor);
        }
    }

    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        OnUpdate(mFactor);
    }

    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    protected abstract void OnUpdate(float factor);
}
