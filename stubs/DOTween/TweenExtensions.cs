// Replaces DOTween's TweenExtensions (DG.Tweening): control of a created tween. As in DOTween,
// each call on a null tween (one never made) does nothing.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // A killed tween cannot be restarted.
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || t.isKilled) return;
            t.Reset(includeDelay);
            t.isPlaying = true;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t == null) return t;
            t.isPlaying = false;
            return t;
        }

        public static void Kill(this Tween t)
        {
            if (t == null) return;
            t.isKilled = true;
            t.isPlaying = false;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.isPlaying && !t.isKilled;
        }
    }
}
