// Replaces DOTween's Sequence (DG.Tweening.Sequence): a timeline of tweens. Append places a tween
// after everything before it, Join starts it with the last appended one; the sequence moves each
// tween to its own time as it plays, and a restart or a new loop puts them back to their starts.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> m_Children = new List<Tween>();
        readonly List<float> m_Starts = new List<float>();
        float m_LastAppendStart;

        internal Sequence()
        {
            easeType = Ease.Linear;
            TweenManager.Add(this);
        }

        internal void AppendPart(Tween t)
        {
            m_LastAppendStart = duration;
            Insert(m_LastAppendStart, t);
        }

        internal void JoinPart(Tween t)
        {
            Insert(m_LastAppendStart, t);
        }

        void Insert(float atPosition, Tween t)
        {
            t.isSequenced = true;
            if (t.loops < 0) t.loops = 1;
            m_Children.Add(t);
            m_Starts.Add(atPosition);
            float end = atPosition + t.FullDuration;
            if (end > duration) duration = end;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float loopPosition)
        {
            float t = duration * EasedFraction(loopPosition);
            for (int i = 0; i < m_Children.Count; i++)
                m_Children[i].Goto(t - m_Starts[i]);
        }

        // Later tweens first, so a value driven by several ends at the first one's start.
        internal override void Rewind()
        {
            for (int i = m_Children.Count - 1; i >= 0; i--)
            {
                Tween c = m_Children[i];
                c.Rewind();
                c.position = 0f;
                c.completedLoops = 0;
                c.isComplete = false;
            }
        }
    }
}
