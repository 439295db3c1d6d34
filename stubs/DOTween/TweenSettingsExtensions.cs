// Replaces DOTween's TweenSettingsExtensions (DG.Tweening): the chained settings of a tween and
// the building of a sequence.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// A null tween throws here, whereas DOTween's settings methods return it unchanged and
        /// ignore changes once the tween has started, which these still apply.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        // -1 loops for ever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot, float period) where T : Tween
        {
            t.easeType = ease;
            t.easeOvershootOrAmplitude = overshoot;
            t.easePeriod = period;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.AppendPart(t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.JoinPart(t);
            return s;
        }
    }
}
