// Replaces DOTween's DOTween class (DG.Tweening.DOTween): creates sequences and generic tweens.
// A new tween plays at once (from the next tween update of the frame loop).
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f);
        }
    }
}
