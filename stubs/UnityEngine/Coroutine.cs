// Stand-in for Unity's UnityEngine.Coroutine and YieldInstruction: a routine run by the frame
// loop. Yielding null waits a frame, WaitForSeconds waits game time, an AsyncOperation waits
// until it is done, a Coroutine waits until it ends, and a yielded IEnumerator runs nested.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        int m_WaitFrame;
        float m_WaitUntil;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        internal bool Ready()
        {
            if (m_WaitFrame >= Time.frameCount) return false;
            if (m_Wait is WaitForSeconds) return Time.time >= m_WaitUntil;
            if (m_Wait is AsyncOperation op) return op.isDone;
            if (m_Wait is Coroutine co) return co.m_Done;
            return true;
        }

        // Runs the routine up to its next yield.
        internal void Advance()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) m_Done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = cur;
                m_WaitFrame = Time.frameCount;
                if (cur is WaitForSeconds w) m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // A background operation; the stand-in's operations (scene loads with no scenes) are done at
    // once.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }
    }
}
