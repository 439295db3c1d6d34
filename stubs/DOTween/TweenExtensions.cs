// Replaces DOTween's TweenExtensions (DG.Tweening): control of a created tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // A killed tween cannot be restarted.
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t.isKilled) return;
            t.Reset(includeDelay);
            t.isPlaying = true;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static void Kill(this Tween t)
        {
            t.isKilled = true;
            t.isPlaying = false;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.isPlaying && !t.isKilled;
        }
    }
}
