// Replaces DOTween's DG.Tweening.Core namespace: TweenerCore (the tweener of a value of type T,
// read with a getter at its start and written with a setter each frame) and its DOGetter/DOSetter.
using System;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> m_Getter;
        readonly DOSetter<T> m_Setter;
        readonly Func<T, T, float, T> m_Lerp;
        readonly T m_EndValue;
        T m_StartValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            m_Lerp = lerp;
            this.duration = duration;
            TweenManager.Add(this);
        }

        internal override void Startup()
        {
            m_StartValue = m_Getter();
        }

        internal override void Apply(float loopPosition)
        {
            m_Setter(m_Lerp(m_StartValue, m_EndValue, EasedFraction(loopPosition)));
        }
    }
}
