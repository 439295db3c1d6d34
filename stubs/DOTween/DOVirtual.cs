// Replaces DOTween's DOVirtual (DG.Tweening.DOVirtual): DelayedCall, an empty sequence lasting the
// delay that calls back when it ends.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.duration = delay;
            s.onComplete = callback;
            s.ignoreTimeScale = ignoreTimeScale;
            return s;
        }
    }
}
