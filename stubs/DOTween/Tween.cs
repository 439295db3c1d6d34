// Replaces DOTween's Tween (DG.Tweening.Tween) and TweenCallback: the timing shared by tweeners and
// sequences. A tween waits its delay, then runs its loops of `duration` seconds each; at the end
// of the last loop it sets its end values, calls OnComplete and, with auto-kill on, is killed.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal Ease easeType = Ease.OutQuad;
        internal float easeOvershootOrAmplitude = 1.70158f;
        internal float easePeriod;
        internal bool autoKill = true;
        internal bool ignoreTimeScale;
        internal TweenCallback onComplete;

        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isKilled;
        internal bool isSequenced;
        internal bool startedUp;
        internal float delayElapsed;
        internal float position;
        internal int completedLoops;

        // Reads the start values, the first time the tween runs.
        internal abstract void Startup();

        // Sets the values for a time inside one loop (0..duration).
        internal abstract void Apply(float loopPosition);

        // Puts what the tween drives back to its start values.
        internal virtual void Rewind()
        {
            if (startedUp) Apply(0f);
        }

        internal float EasedFraction(float loopPosition)
        {
            if (duration <= 0f) return 1f;
            return EaseCurve.Evaluate(easeType, loopPosition / duration, easeOvershootOrAmplitude, easePeriod);
        }

        // Time it takes inside a sequence: delay and every loop.
        internal float FullDuration
        {
            get { return delay + duration * (loops < 0 ? 1 : loops); }
        }

        // Runs a playing tween (not in a sequence) on by dt seconds.
        internal void Advance(float dt)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (!startedUp)
            {
                startedUp = true;
                Startup();
            }
            position += dt;
            while (duration > 0f && position >= duration && (loops < 0 || completedLoops < loops - 1))
            {
                Apply(duration);
                completedLoops++;
                position -= duration;
                Rewind();
            }
            if (loops >= 0 && position >= duration)
            {
                position = duration;
                completedLoops = loops;
                Apply(duration);
                isComplete = true;
                isPlaying = false;
                if (onComplete != null) onComplete();
                if (autoKill && isComplete) isKilled = true;
            }
            else
            {
                Apply(position);
            }
        }

        // Moves a tween held by a sequence to `local` seconds after its place in the sequence.
        internal void Goto(float local)
        {
            float t = local - delay;
            if (t < 0f) return;
            if (!startedUp)
            {
                startedUp = true;
                Startup();
            }
            int n = loops < 1 ? 1 : loops;
            if (t >= duration * n)
            {
                if (isComplete) return;
                completedLoops = n;
                position = duration;
                Apply(duration);
                isComplete = true;
                if (onComplete != null) onComplete();
                return;
            }
            int k = duration > 0f ? (int)(t / duration) : 0;
            if (k > completedLoops)
            {
                completedLoops = k;
                Rewind();
            }
            position = t - k * duration;
            Apply(position);
        }

        // Back to the beginning (values at their start), ready to play again.
        internal void Reset(bool includeDelay)
        {
            Rewind();
            position = 0f;
            completedLoops = 0;
            isComplete = false;
            delayElapsed = includeDelay ? 0f : delay;
        }
    }
}
