// Replaces DOTween's Ease and RotateMode enums (DG.Tweening) and its ease functions: each maps the
// elapsed part of a loop (0..1) to the part of the change applied.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
        InCubic,
        OutCubic,
        Flash
    }

    public enum RotateMode
    {
        // Shortest way to the end rotation.
        Fast
    }

    internal static class EaseCurve
    {
        internal static float Evaluate(Ease ease, float t, float overshootOrAmplitude, float period)
        {
            switch (ease)
            {
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    t -= 1f;
                    return t * t * t + 1f;
                case Ease.Flash:
                    return Flash(t, overshootOrAmplitude, period);
                default:
                    return t;
            }
        }

        // `flashes` round trips of half a sine each: an even count ends on the start value, an odd
        // one on the end value. period in -1..1 sets how the strength goes with time: 0 even,
        // above 0 fading out, below 0 growing towards the end.
        static float Flash(float t, float flashes, float period)
        {
            float n = (float)Math.Round(flashes);
            if (n < 1f) n = 1f;
            double s = Math.Sin(Math.PI * n * t / 2);
            float strength = period >= 0f ? 1f - period * t : 1f + period * (1f - t);
            return (float)(s * s) * strength;
        }
    }
}
